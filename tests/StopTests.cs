using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

using GrassValley.Mseries.TransferQueue;

namespace AS02Import.Tests
{
    public class StopTests
    {
        [Fact]
        public void StopEndsTheMonitorAndKeepsAFileWhoseTransferIsPending()
        {
            string storage = Plugin.NewStorage();
            Plugin.AddBundle(storage, "b1", "clip.mxf");
            PendingXfrQueue xfrQueue = new PendingXfrQueue();
            AS02Import import = Plugin.Create(storage, xfrQueue, false, 100);
            MethodInfo monitor = typeof(AS02Import).GetMethod("AS02ImportMonitor", BindingFlags.NonPublic | BindingFlags.Instance);
            Thread workThread = new Thread(() => monitor.Invoke(import, null));
            workThread.IsBackground = true;
            workThread.Start();

            Assert.True(xfrQueue.Queued.WaitOne(10000));
            import.StopImportMonitor();

            Assert.True(workThread.Join(15000));
            Assert.True(File.Exists(Path.Combine(storage, "in", "b1", "clip.mxf")));
        }

        // The test's own transfer queue, whose transfers stay pending
        private class PendingXfrQueue : IXfrQueue2
        {
            public readonly ManualResetEvent Queued = new ManualResetEvent(false);

            public void AddXfrItemEx2(string src, string dest, string name, string user, string password, string domain, out int xferId)
            {
                xferId = 1;
                Queued.Set();
            }

            public void GetXfrItemProperty(int xferId, string property, out object value)
            {
                value = 0;
            }
        }
    }
}
