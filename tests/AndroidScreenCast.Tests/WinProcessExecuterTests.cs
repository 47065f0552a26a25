/*
 * Runs real shell commands through WinProcessExecuter to check that it returns only standard
 * output, with each line ending in Environment.NewLine.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using AndroidScreenCast.WPFApp;
using Xunit;

namespace AndroidScreenCast.Tests
{
    public class WinProcessExecuterTests
    {
        [Fact]
        public async Task ExecuteProcess_ReturnsStandardOutput_AndDropsStandardError()
        {
            // The line written to standard error must not appear in the result.
            var output = await new WinProcessExecuter().ExecuteProcess(new ProcessStartInfo("sh", "-c \"echo out1; echo err >&2; echo out2\""));

            Assert.Equal("out1" + Environment.NewLine + "out2" + Environment.NewLine, output);
        }

        [Fact]
        public async Task ExecuteProcess_ReturnsOutput_ThatArrivesAfterTheExit()
        {
            // The background echo writes after the shell has exited, so the result must wait for
            // the output stream to close, not only for the process to exit.
            var output = await new WinProcessExecuter().ExecuteProcess(new ProcessStartInfo("sh", "-c \"(sleep 0.2; echo late) & echo early\""));

            Assert.Equal("early" + Environment.NewLine + "late" + Environment.NewLine, output);
        }
    }
}
