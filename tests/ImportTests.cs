using System.IO;
using System.Linq;
using Xunit;

using GrassValley.Mseries.TransferQueue;

namespace AS02Import.Tests
{
    public class ImportTests
    {
        [Fact]
        public void EachVersionFileBecomesAClipAndTheBundlesGo()
        {
            string storage = Plugin.NewStorage();
            Plugin.AddBundle(storage, "b1", "clip.mxf");
            Plugin.AddBundle(storage, "b2", "a.MXF", "b.mxf");

            Plugin.Create(storage, new FolderXfrQueue(storage), false, 0).FindNewAS02Bundle();

            string[] clips = Directory.GetDirectories(Plugin.Clip(storage, "")).Select(Path.GetFileName).ToArray();
            Assert.Equal(3, clips.Length);
            Assert.True(File.Exists(Path.Combine(Plugin.Clip(storage, "clip"), "clip.mxf")));
            Assert.Contains(clips, clip => clip.EndsWith("_0"));
            Assert.Contains(clips, clip => clip.EndsWith("_1"));
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(storage, "in")));
        }

        [Fact]
        public void AFailedTransferRenamesTheFileAndKeepsItsBundle()
        {
            string storage = Plugin.NewStorage();
            Plugin.AddBundle(storage, "b1", "clip.mxf");
            Directory.CreateDirectory(Plugin.Clip(storage, "clip"));

            AS02Import import = Plugin.Create(storage, new FolderXfrQueue(storage), false, 0);
            import.FindNewAS02Bundle();

            Assert.True(File.Exists(Path.Combine(storage, "in", "b1", "clip.mxf.failed")));
            Assert.False(File.Exists(Path.Combine(storage, "in", "b1", "clip.mxf")));

            // A version file that imports on a later poll leaves the failed one in its bundle
            Plugin.AddBundle(storage, "b1", "late.mxf");
            import.FindNewAS02Bundle();

            Assert.True(File.Exists(Path.Combine(storage, "in", "b1", "clip.mxf.failed")));
        }

        [Fact]
        public void AFileStillBeingWrittenIsNotQueuedAndKeepsItsBundle()
        {
            string storage = Plugin.NewStorage();
            Plugin.AddBundle(storage, "b1", "clip.mxf");
            string versionFile = Path.Combine(storage, "in", "b1", "clip.mxf");

            using (FileStream writer = File.Open(versionFile, FileMode.Open, FileAccess.Write, FileShare.None))
            {
                Plugin.Create(storage, new FolderXfrQueue(storage), false, 0).FindNewAS02Bundle();
            }

            Assert.True(File.Exists(versionFile));
            Assert.False(Directory.Exists(Plugin.Clip(storage, "clip")));
        }
    }
}
