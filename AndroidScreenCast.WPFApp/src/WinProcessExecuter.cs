/*
 * Runs an external process and returns its collected output as text. With redirect on, it turns
 * off shell execution, hides the window, redirects both streams and decodes output as UTF-8. Lines
 * from one stream are gathered into a buffer. Completion comes through a TaskCompletionSource set
 * from the Exited event, so the caller awaits exit without blocking a thread. With redirect off,
 * no stream is read and the returned text is empty.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace AndroidScreenCast.WPFApp
{
    public class WinProcessExecuter : IProcessExecuter
    {
        public async Task<string> ExecuteProcess(ProcessStartInfo startInfo, bool redirect = true)
        {
            bool useError = false;

            using (Process process = new Process())
            {
                // These settings are written onto the caller's ProcessStartInfo instance itself,
                // so they remain on it after the call.
                if(redirect) startInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;
                process.StartInfo = startInfo;

                if (redirect)
                {
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                }

                // Without this, Exited never fires and the await below would never complete.
                process.EnableRaisingEvents = true;

                if (AppSetting.LOG_PROCESSINFO) Debug.WriteLine("WinProcessExecuter.ExecuteProcess() setup: \r\n" + process.StartInfo.FileName + " " + process.StartInfo.Arguments);

                StringBuilder output = new StringBuilder();
                TaskCompletionSource<string> tcs = new TaskCompletionSource<string>();

                // Only one stream goes into the result: standard output while useError is false,
                // standard error otherwise.
                if (!useError)
                {
                    process.OutputDataReceived += (sender, e) =>
                    {
                        // A null Data marks the end of the stream, so it is skipped rather than
                        // appended.
                        if (e.Data != null)
                        {
                            if (AppSetting.LOG_PROCESSINFO_SINGLEOUTPUTDATA) Debug.WriteLine("WinProcessExecuter.ExecuteProcess(): process.OutputDataReceived=\r\n" + e.Data);
                            output.AppendLine(e.Data);
                        }
                    };
                }
                else
                {
                    process.ErrorDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {
                            if (AppSetting.LOG_PROCESSINFO_SINGLEOUTPUTDATA) Debug.WriteLine("WinProcessExecuter.ExecuteProcess(): process.OutputDataReceived=\r\n" + e.Data);
                            output.AppendLine(e.Data);
                        }
                    };
                }

                // The result is set from the Exited event; if this method is called again on the
                // same task source, SetResult would throw. Exited can fire before the last
                // asynchronous output lines arrive; WaitForExit() waits until they are all in the buffer.
                process.Exited += (sender, e) => { process.WaitForExit(); tcs.SetResult(output.ToString()); };

                process.Start();

                if (redirect)
                {
                    // Asynchronous reading may start only after Start. Standard error is drained
                    // too, even when it is not kept, so neither pipe fills and stalls the child.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                }

                if (AppSetting.LOG_PROCESSINFO) Debug.WriteLine("WinProcessExecuter.ExecuteProcess() process started.");

                // Suspends until the Exited handler supplies the text.
                await tcs.Task;

                if (AppSetting.LOG_PROCESSINFO)
                {
                    Console.WriteLine("WinProcessExecuter.ExecuteProcess() Final result=\r\n" + output.ToString());
                    Debug.WriteLine("WinProcessExecuter.ExecuteProcess() finish.");
                }

                return output.ToString();
            }
        }
    }
}
