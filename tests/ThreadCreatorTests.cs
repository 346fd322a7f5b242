/*
 * Starts a thread that throws a unique marker and waits for that marker to appear in the shared
 * trace log.
 */
using DalveTra.Core.Diagnostics;
using DalveTra.Core.Threading;
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace DalveTra.Core.Tests
{
    public class ThreadCreatorTests
    {
        [Fact]
        public void EscapingExceptionIsLoggedAndDoesNotEndTheProgram()
        {
            var marker = Guid.NewGuid().ToString();

            new ThreadCreator(() => throw new InvalidOperationException(marker), "test").Start();

            // An exception that escaped the thread would end the test run here.
            for (var wait = 0; wait < 50 && !(File.Exists(TraceLog.FilePath) && File.ReadAllText(TraceLog.FilePath).Contains(marker)); wait++)
            {
                // Polls up to 50 times, 100 ms apart, which gives the log about five seconds.
                Thread.Sleep(100);
            }

            Assert.Contains(marker, File.ReadAllText(TraceLog.FilePath));
        }
    }
}
