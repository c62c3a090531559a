using System.IO;
using Xunit;

using GrassValley.Mseries.TransferQueue;

namespace AS02Import.Tests
{
    public class UniqueNameTests
    {
        [Fact]
        public void ATakenClipNameGetsTheNextFreeNumber()
        {
            string storage = Plugin.NewStorage();
            Plugin.AddBundle(storage, "b1", "clip.mxf");
            Plugin.AddBundle(storage, "b2", "clip.mxf");
            Plugin.AddBundle(storage, "b3", "take-3.mxf");
            Directory.CreateDirectory(Plugin.Clip(storage, "clip"));
            Directory.CreateDirectory(Plugin.Clip(storage, "take-3"));

            Plugin.Create(storage, new FolderXfrQueue(storage), true, 0).FindNewAS02Bundle();

            Assert.True(Directory.Exists(Plugin.Clip(storage, "clip_1")));
            Assert.True(Directory.Exists(Plugin.Clip(storage, "clip_2")));
            Assert.True(Directory.Exists(Plugin.Clip(storage, "take-4")));
        }
    }
}
