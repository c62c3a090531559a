// Stand-in for the application server's media manager, which can't be had here: an asset is a
// clip folder under the storage folder.
using System.IO;

namespace GrassValley.Mseries.MediaMgr
{
    public interface IMediaMgr
    {
        bool AssetExists(string uri);
    }

    public class FolderMediaMgr : IMediaMgr
    {
        public FolderMediaMgr(string storageFolder)
        {
            m_storageFolder = storageFolder;
        }

        // uri is "edl/cmf//local/<bin>/<clip>"
        public bool AssetExists(string uri)
        {
            return Directory.Exists(Path.Combine(m_storageFolder, uri.Substring(AssetPrefix.Length)));
        }

        private const string AssetPrefix = "edl/cmf//local/";
        private string m_storageFolder;
    }
}
