/*
 * Contract for a connection job that runs asynchronously and stops when its token is cancelled.
 */
using System.Threading;
using System.Threading.Tasks;

namespace AndroidScreenCast
{
    public interface IConnectionProcess
    {
        Task StartProcess(CancellationToken token);
    }
}
