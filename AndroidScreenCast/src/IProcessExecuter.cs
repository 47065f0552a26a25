using System.Diagnostics;
using System.Threading.Tasks;

namespace AndroidScreenCast
{
    /// <summary>
    /// Runs a process and returns its standard output; the program hands in the one for its platform.
    /// </summary>
    public interface IProcessExecuter
    {
        Task<string> ExecuteProcess(ProcessStartInfo startInfo, bool redirect = true);
    }
}
