using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

using GrassValley.Mseries.AppServer;
using GrassValley.Mseries.Security;
using GrassValley.Mseries.TransferQueue;

namespace AS02Import.Tests
{
    // Makes the plug-in behind its licence check: the fields that the constructor sets are set
    // from the stand-ins over a new storage folder, whose source bin is "in" and whose
    // destination bin is "bin\news".
    internal static class Plugin
    {
        public static AS02Import Create(string storage, IXfrQueue2 xfrQueue, bool incrementMovieName, int newFileIntvl)
        {
            AS02Import import = (AS02Import)FormatterServices.GetUninitializedObject(typeof(AS02Import));
            FolderAppServer appServer = new FolderAppServer(storage);
            Set(import, "m_sourceBin", Path.Combine(storage, "in"));
            Set(import, "m_destBin", "bin\\news");
            Set(import, "m_incrementMovieName", incrementMovieName);
            Set(import, "m_uc", new UserCredentials2("movie", "PASSWORD_PLACEHOLDER", ".", false));
            Set(import, "m_iMediaMgr", appServer.CreateMediaMgr("AS02Import"));
            Set(import, "m_iXfrQueue", xfrQueue);
            Set(import, "m_logger", appServer.CreateLog("AS02Import"));
            Set(import, "m_newFileIntvl", newFileIntvl);
            return import;
        }

        public static string NewStorage()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        // Writes the bundle's version files into the source bin
        public static void AddBundle(string storage, string bundle, params string[] files)
        {
            Directory.CreateDirectory(Path.Combine(storage, "in", bundle));
            foreach (string file in files)
            {
                File.WriteAllText(Path.Combine(storage, "in", bundle, file), file);
            }
        }

        public static string Clip(string storage, string clip)
        {
            return Path.Combine(storage, "bin", "news", clip);
        }

        private static void Set(AS02Import import, string field, object value)
        {
            typeof(AS02Import).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, value);
        }
    }
}
