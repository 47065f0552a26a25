using System.Diagnostics;
using System.Threading.Tasks;

namespace AndroidScreenCast
{
    /// <summary>
    /// Every adb and scrcpy call goes through the executer set here, so it has to be set before
    /// the first call.
    /// </summary>
    public static class ProcessExecution
    {
        private static IProcessExecuter executer;

        public static void SetExecuter(IProcessExecuter _executer)
        {
            executer = _executer;
        }

        public static Task<string> ExecuteProcess(ProcessStartInfo startInfo, bool redirect = true)
        {
            return executer.ExecuteProcess(startInfo, redirect);
        }
    }
}
