using System;
using System.IO;
using Xunit;

using GrassValley.Mseries.AppServer;
using GrassValley.Mseries.TransferQueue;

namespace AS02Import.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartIsRefusedByTheLicenceCheck()
        {
            string storage = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Exception e = Assert.Throws<Exception>(() => new AS02Import(new FolderAppServer(storage), new FolderXfrQueue(storage)));
            Assert.EndsWith("is not licensed", e.Message);
        }
    }
}
