// Stand-in for the application server's log, which can't be had here: it writes each message
// with its type to standard output.
using System;

namespace GrassValley.Mseries.AppServerLog
{
    public enum EntryPtMsgType
    {
        eEntryPtFatal,
        eEntryPtError,
        eEntryPtWarning,
        eEntryPtInfo,
        eEntryPtDebug
    }

    public interface IAppServerLog
    {
        void LogMsg(EntryPtMsgType msgType, int msgId, string msg);
    }

    public class ConsoleLog : IAppServerLog
    {
        public void LogMsg(EntryPtMsgType msgType, int msgId, string msg)
        {
            Console.WriteLine(string.Format("{0}: {1}", msgType, msg));
        }
    }
}
