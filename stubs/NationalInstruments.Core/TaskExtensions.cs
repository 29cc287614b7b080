// Stand-in for the platform's task extension that the library calls.
using System.Threading.Tasks;

namespace NationalInstruments.Core
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets the task run on without awaiting it; a fault is observed so that it is not rethrown
        /// later as an unobserved task exception.
        /// </summary>
        public static void IgnoreAwait(this Task task)
        {
            task.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
