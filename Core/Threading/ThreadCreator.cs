using DalveTra.Core.Diagnostics;
using System;
using System.Threading;

namespace DalveTra.Core.Threading
{
    /// <summary>
    /// Runs an action on a named background thread. An exception that escapes the action is
    /// written to the trace log instead of ending the program.
    /// </summary>
    public class ThreadCreator
    {
        private readonly Thread thread;

        public ThreadCreator(Action action, string name)
        {
            this.thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    TraceLog.Error($"Exception in thread {name}: {ex}");
                }
            })
            {
                Name = name,
                IsBackground = true,
            };
        }

        public void Start()
        {
            this.thread.Start();
        }
    }
}
