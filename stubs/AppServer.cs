// Stand-in for the media server's application server, which loads the plug-in and can't be had
// here: it hands a log on standard output and a media manager on a storage folder.
using GrassValley.Mseries.AppServerLog;
using GrassValley.Mseries.MediaMgr;

namespace GrassValley.Mseries.AppServer
{
    public interface IAppServer
    {
        IAppServerLog CreateLog(string name);
        IMediaMgr CreateMediaMgr(string name);
    }

    public class FolderAppServer : IAppServer
    {
        public FolderAppServer(string storageFolder)
        {
            m_storageFolder = storageFolder;
        }

        public IAppServerLog CreateLog(string name)
        {
            return new ConsoleLog();
        }

        public IMediaMgr CreateMediaMgr(string name)
        {
            return new FolderMediaMgr(m_storageFolder);
        }

        private string m_storageFolder;
    }
}
