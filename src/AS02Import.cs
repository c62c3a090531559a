/*
 * Polls a configured source folder on a background thread for bundle subfolders holding .mxf
 * files. Each file it can open exclusively is imported by queueing a transfer and polling that
 * transfer until it ends. The constructor reads registry settings, checks a license, and sets up
 * the log, media manager and credentials before it starts the poll thread, so everything the
 * thread reads is set before it runs. A file whose import fails is renamed with a .failed suffix,
 * which keeps its bundle folder on later polls. StopImportMonitor sets a flag that both the poll
 * loop and the transfer wait loop check.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;
using System.Text.RegularExpressions;

using GrassValley.Mseries.AppServer;
using GrassValley.Mseries.MediaMgr;
using GrassValley.Mseries.TransferQueue;
using GrassValley.Mseries.Security;
using GrassValley.Mseries.AppServerLog;

namespace AS02Import
{
    /// <summary>
    /// Each instance runs its own monitor thread, started by the constructor and ended only through
    /// StopImportMonitor or the end of the process.
    /// </summary>
    public class AS02Import
    {
        /// <summary>
        /// Throws if the license check fails, if the Enable value exists and converts to false, if
        /// SrcBin, DstBin, DelInterval or PollInterval is empty or zero, if the source folder can't
        /// be made, or if the thread can't start.
        /// </summary>
        public AS02Import(IAppServer iAppServer, IXfrQueue iXfrQueue)
        {
            // Check if it is lisenced
            if (!IsLicensed())
            {
                throw new Exception("GrassValley AS02 Import is not licensed");
            }

            // Get the parameters from registry
            string regKey = "HKEY_LOCAL_MACHINE\\Software\\Grass Valley Group\\AS02Import";
            // Registry.GetValue gives the null default here when the value is absent, so only an
            // explicit false value turns the import off.
            object val = Registry.GetValue(regKey, "Enable", null);
            if (val != null && Convert.ToBoolean(val) == false)
            {
                throw new Exception("AS02Import is not enabled");
            }

            m_sourceBin = (string)Registry.GetValue(regKey, "SrcBin", "");
            m_destBin = (string)Registry.GetValue(regKey, "DstBin", "");
            // DelInterval is read in days and PollInterval in seconds; both are scaled just below,
            // after the zero check.
            m_fileDelIntvl = Convert.ToInt32(Registry.GetValue(regKey, "DelInterval", 0));
            m_newFileIntvl = Convert.ToInt32(Registry.GetValue(regKey, "PollInterval", 0));
            // A missing value converts from 0 to false, so by default a name clash with an
            // existing asset is not renamed.
            m_incrementMovieName = Convert.ToBoolean(Registry.GetValue(regKey, "IncrementNameIfExists", 0));

            // Check for the validity of the values
            if ((m_sourceBin == "") || (m_destBin == "") || (m_fileDelIntvl == 0) || (m_newFileIntvl == 0))
            {
                // This throws, so the scaling and setup below run only with nonempty bins and
                // nonzero intervals.
                LogMessageAndThrowException("GrassValley AS02 Import failed to start because it has not been configured correctly.");
            }

            // For example, a DelInterval of 2 becomes 172800 seconds.
            m_fileDelIntvl *= 86400; // The fileDelIntvl is in unit of secs of one day.
            // For example, a PollInterval of 30 becomes 30000, the value the poll loop hands to
            // Thread.Sleep.
            m_newFileIntvl *= 1000; // newFileIntvl is in unit of milliseconds;

            // Get the user name, password and domain
            string userName = (string)Registry.GetValue(regKey, "Username", "");
            string pwd = (string)Registry.GetValue(regKey, "Pwd", "");
            string domain = (string)Registry.GetValue(regKey, "Domain", "");
            // All three values must be nonempty; if any one is missing, the local account below is
            // used instead.
            if ((userName.Length > 0) && (pwd.Length > 0) && (domain.Length > 0))
            {
                m_uc = new UserCredentials2(userName, pwd, domain, true);
            }
            else
            {
                // This is the root privilege account
                m_uc = new UserCredentials2("movie", "PASSWORD_PLACEHOLDER", ".", false);
            }

            // ProcessClip queues and polls every transfer through this typed reference.
            m_iXfrQueue = (IXfrQueue2)iXfrQueue;

            // Create logger
            m_logger = iAppServer.CreateLog("AS02Import");
            // A null logger does not stop construction: LogMessage then writes to the Windows
            // event log under the AS02Import source.
            if (m_logger == null)
            {
                LogMessage(EntryPtMsgType.eEntryPtError, "Failed to create log for GrassValley AS02 Import.");
            }

            // Create the MAM client
            m_iMediaMgr = iAppServer.CreateMediaMgr("AS02Import");
            // A null media manager is only logged, and construction goes on.
            if (m_iMediaMgr == null)
            {
                LogMessage(EntryPtMsgType.eEntryPtError, "Failed to create Media Manager for GrassValley AS02 Movie Import.");
            }

            // Check the existence of the source directory
            try
            {
                if (Directory.Exists(m_sourceBin) == false)
                {
                    // CreateDirectory also makes any missing parent folders of the source path.
                    Directory.CreateDirectory(m_sourceBin);
                }
            }
            catch (Exception e)
            {
                string errMsg = string.Format("Unable to open the source directory. Ex: {0}", e.Message);
                // Ends construction through the same logged, throwing path used for bad
                // configuration.
                LogMessageAndThrowException(errMsg);
            }
            LogMessage(EntryPtMsgType.eEntryPtDebug, string.Format("The source directory for AS02 bundles is {0}", m_sourceBin));

            // Start the ingest monitor
            Thread workThread;
            try
            {
                ThreadStart threadStarter = new ThreadStart(this.AS02ImportMonitor);
                workThread = new Thread(threadStarter);
                // A background thread does not keep the process alive, so the monitor ends with
                // the host process even without StopImportMonitor.
                workThread.IsBackground = true;
                workThread.Start();
            }
            catch (Exception e)
            {
                string errMsg = string.Format("Failed to start new thread for AS02ImportMonitor. Ex: {0}", e.Message);
                LogMessageAndThrowException(errMsg);
            }
        }

        /// <summary>
        /// Only sets the flag. The poll loop sees it after its current sleep and pass, and a clip
        /// wait loop sees it within one 5-second step, so stopping is not immediate.
        /// </summary>
        public void StopImportMonitor()
        {
            LogMessage(EntryPtMsgType.eEntryPtInfo, "StopImportMonitor is called");
            m_stopImportMonitorFlag = true;
        }

        // Check if it is licensed for K2-ExtendedFileServices
        private bool IsLicensed()
        {
            Interop.LicenseServer.ILicenseHandler lic_handler = new Interop.LicenseServer.LicenseHandlerClass();

            // A return of zero counts as not licensed; any other value counts as licensed.
            uint lic = lic_handler.LcFindLicense("K2-ExtendedFileServices", 0);
            if (lic <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes to the app server log when one exists. Otherwise it maps error and warning types
        /// to event log entries of the same kind, and writes every other type, debug included, as
        /// an information entry.
        /// </summary>
        private void LogMessage(EntryPtMsgType msgType, string errMsg)
        {
            if (m_logger != null)
            {
                m_logger.LogMsg(msgType, 0, errMsg);
            }
            else
            {
                if (msgType == EntryPtMsgType.eEntryPtError)
                {
                    EventLog.WriteEntry("AS02Import", errMsg, EventLogEntryType.Error);
                }
                else if (msgType == EntryPtMsgType.eEntryPtWarning)
                {
                    EventLog.WriteEntry("AS02Import", errMsg, EventLogEntryType.Warning);
                }
                else
                {
                    EventLog.WriteEntry("AS02Import", errMsg);
                }
            }
        }

        // Process the source messages directory:
        //  every m_newFileIntvl(milliseconds)
        // Monitor the source messages directory and import the new files to
        // the destination directory.
        private void AS02ImportMonitor()
        {
            // The outer catch is reached only by exceptions outside the per-pass catch, such as
            // from Thread.Sleep. Failures inside a pass are logged at debug level, and the loop
            // goes on.
            try
            {
                while (m_stopImportMonitorFlag == false)
                {
                    // Sleeps first, so the first scan happens one poll interval after start.
                    Thread.Sleep(m_newFileIntvl);
                    try
                    {
                        FindNewAS02Bundle();
                    }
                    catch (Exception e)
                    {
                        string errMsg = string.Format("FindNewAS02Bundle throws exception. Ex: {0}", e.Message);
                        LogMessage(EntryPtMsgType.eEntryPtDebug, errMsg);
                    }
                }
            }
            catch (Exception e)
            {
                LogMessage(EntryPtMsgType.eEntryPtError, string.Format("AS02ImportMonitor has stopped unexpectedly. No more files will be imported. Ex: {0}", e.Message));
            }
        }

        // Read each AS02 bundle
        public void FindNewAS02Bundle()
        {
            if (!Directory.Exists(m_sourceBin))
            {
                return; // the source directory does not exist anymore. It is removed after the import.
            }

            // get each bundle directory
            String[] bundleDirs = Directory.GetDirectories(m_sourceBin);
            // Only immediate subfolders are bundles. Files placed directly in the source folder
            // are never imported, and GetFiles below looks only at the top level of each bundle.
            foreach (string bundleDir in bundleDirs)
            {
                // Starts true and is cleared by any .failed file, any file still in use, or any
                // failed or throwing import; only a true value lets the bundle folder be deleted.
                bool allDeleted = true;
                string[] mxfFiles = Directory.GetFiles(bundleDir);
                int countMXF = 0;
                foreach(string mxfFile in mxfFiles)
                {
                    // The match ignores case, so .mxf and .MXF both count; a name ending
                    // .mxf.failed does not end with .MXF and falls to the next test.
                    if(mxfFile.ToUpper().EndsWith(".MXF"))
                    {
                        countMXF++;
                    }
                    else if (mxfFile.ToUpper().EndsWith(".MXF.FAILED")) // failed on an earlier poll: keep its bundle
                    {
                        allDeleted = false;
                    }
                }

                // A bundle with no .MXF files is left in place untouched, even when it holds only
                // .failed files or other files.
                if (countMXF == 0)  // no version file to process
                {
                    continue;
                }

                // Counts only files that passed the availability check, so indexes stay
                // consecutive among the files taken in this pass; a file skipped now may get a
                // different index later.
                int versionFileToAppend = 0;
                foreach (string versionFile in mxfFiles)
                {
                    if (!versionFile.ToUpper().EndsWith(".MXF"))
                    {
                        continue;
                    }

                    // check if the versoin file is available
                    try
                    {
                        // Opening for exclusive write access fails while another process still
                        // holds the file, for example while it is still being copied in. A skipped
                        // file keeps its bundle folder for a later poll.
                        FileStream fs = File.Open(versionFile, FileMode.Open, FileAccess.Write, FileShare.None);
                        fs.Close();
                    }
                    catch (Exception)
                    {
                        LogMessage(EntryPtMsgType.eEntryPtInfo, string.Format("The version file {0} is not available. Will wait and try again later.", versionFile));
                        allDeleted = false;
                        continue;
                    }

                    try // to import this clip
                    {
                        // Example: with a.mxf and b.mxf both free they become a_0 and b_1; if
                        // a.mxf is busy, b.mxf becomes b_0, and on a later pass a.mxf, now alone,
                        // keeps the name a.
                        int fileIndex = versionFileToAppend++;
                        // With exactly one MXF the clip keeps the bundle name. With several, each
                        // clip gets "_<index>" appended: _0, _1, ... in the order they are taken.
                        if (countMXF == 1) fileIndex = -1; // just one file, use the original name for the clip

                        // ProcessClip blocks until its transfer ends or a stop is requested, so
                        // files and bundles are imported one at a time.
                        if (!ProcessClip(versionFile, fileIndex)) // failed to import this clip
                        {
                            allDeleted = false;
                        }
                        else
                        {
                            //
                            // We imported it successfully. Now delete it
                            //
                            try
                            {
                                // A file that imported but could not be deleted leaves allDeleted
                                // true, so the recursive folder delete below still tries to remove
                                // it.
                                File.Delete(versionFile);
                                LogMessage(EntryPtMsgType.eEntryPtInfo, string.Format("The version file {0} has been deleted successfully after import.", versionFile));
                            }
                            catch (Exception e)
                            {
                                LogMessage(EntryPtMsgType.eEntryPtError, string.Format("Failed to delete version file '{0}' after import succeeded. Error {1}.", versionFile, e.Message));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        allDeleted = false;
                        LogMessage(EntryPtMsgType.eEntryPtError, string.Format("Failed to import AS02 version file '{0}'. Error {1}.", versionFile, e.Message));
                    }
                }
                //
                // We delete the folder only if all the version files are available and imported successfully
                //
                if (allDeleted == true)
                {
                    try
                    {
                        // The recursive delete also removes any non-MXF files and nested folders
                        // left in the bundle.
                        Directory.Delete(bundleDir, true);
                        LogMessage(EntryPtMsgType.eEntryPtInfo, string.Format("The bundle {0} has been deleted successfully after import.", bundleDir));
                    }
                    catch (Exception e)
                    {
                        LogMessage(EntryPtMsgType.eEntryPtError, string.Format("Failed to delete the AS02 bundle {0} after import succeeded. Error {1}.", bundleDir, e.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the queued transfer reaches the done state. Every failure path
        /// except a stop request first renames the file to .failed, which keeps its bundle folder
        /// and keeps the file out of later passes.
        /// </summary>
        private bool ProcessClip(string versionFile, int fileIndex)
        {
            string src = "";
            string dest = "";
            try
            {
                LogMessage(EntryPtMsgType.eEntryPtInfo, string.Format("Processing AS02 version file {0}.", versionFile));

                // For a path ending in \bundle1\clip.mxf this gives clip, and a fileIndex of 2
                // then gives clip_2.
                string clipName = GetBundleName(versionFile);

                string newClipName = clipName;
                if(fileIndex >= 0)
                {
                    newClipName = string.Format("{0}_{1}", clipName, fileIndex);
                }

                // For a DstBin of V:\default this gives V:/default, so the bin fits the
                // slash-separated transfer and asset paths.
                string movieBin = m_destBin.Replace('\\', '/');

                // The full local path of the version file follows the AS02File prefix unchanged.
                src = string.Format("localhost/AS02File/{0}", versionFile);
                dest = string.Format("localhost/explodedFile/{0}/{1}", movieBin, newClipName);

                // With that bin and clip_2 this is edl/cmf//local/V:/default/clip_2, the form
                // GenerateUniqueName takes apart.
                string assetUri = "edl/cmf//local/" + movieBin + "/" + newClipName;

                // Checked only when IncrementNameIfExists is set; otherwise the transfer is queued
                // with the name as built.
                if (m_incrementMovieName && m_iMediaMgr.AssetExists(assetUri))
                {
                    string newName = string.Empty;
                    // Only the name after the last '/' comes back, so dest is rebuilt with the
                    // same bin.
                    GenerateUniqueName(assetUri, out newName);
                    dest = string.Format("localhost/explodedFile/{0}/{1}", movieBin, newName);
                    LogMessage(EntryPtMsgType.eEntryPtInfo, string.Format("AS02Import: Clip {0}/{1} already exists. Rename to: {2}/{3}.", movieBin, newClipName, movieBin, newName));
                }

                // A stop request that ends the wait loop before the transfer is done leaves done
                // false: the clip does not count as imported and the file stays for the next start.
                int XferId;
                // Needs a starting value because the wait loop does not run at all when a stop is
                // already requested.
                object xferItemState = TransferState.PENDING_STATE;

                try
                {
                    // The constructor's credentials go with every request; a queueing failure
                    // marks the file .failed at once.
                    m_iXfrQueue.AddXfrItemEx2(src, dest, "Import File", m_uc.Name,
                            m_uc.ClearPassword, m_uc.ClearDomain, out XferId);
                }
                catch (Exception e)
                {
                    LogMessage(EntryPtMsgType.eEntryPtError, string.Format("Failed to queue import file request: {0} to {1}. Ex: {2}", src, dest, e.Message));
                    RenameToFailed(versionFile, versionFile + ".failed");
                    return false;
                }

                string msg = string.Format("Import request from {0} to {1} is queued", src, dest);
                LogMessage(EntryPtMsgType.eEntryPtInfo, msg);

                bool done = false;
                int errCount = 0;
                bool transferringLogged = false;
                // Polls every 5 seconds with no overall time limit. It ends on done, error or
                // aborted, on a stop request, or after 10 failed status reads in a row.
                while (done == false && m_stopImportMonitorFlag == false)
                {
                    Thread.Sleep(5000);

                    try
                    {
                        m_iXfrQueue.GetXfrItemProperty(XferId, "state", out xferItemState);
                    }
                    catch (Exception)
                    {
                        errCount++;
                        // The count resets on each good read, so only 10 failures in a row, about
                        // 50 seconds, give up; nothing here cancels the queued transfer.
                        if (errCount == 10)
                        {
                            LogMessage(EntryPtMsgType.eEntryPtError, "QueueImportRequest() failure. Can't get transfer status. Tried 10 times and giving up.");
                            RenameToFailed(versionFile, versionFile + ".failed");
                            return false;
                        }
                        continue;
                    }

                    errCount = 0; // clear the error count since the iXfrQueue is available now

                    // The cast maps the returned value onto this file's enum by number, 0 for
                    // pending up to 4 for aborted; any other value matches no case and the loop
                    // keeps polling.
                    switch ((TransferState)xferItemState)
                    {
                        case TransferState.PENDING_STATE:
                            LogMessage(EntryPtMsgType.eEntryPtDebug, "QueueImportRequest(): xfr is pending.");
                            break;

                        case TransferState.TRANSFERRING_STATE:
                            // Logged once per clip, since the loop may see this state on many
                            // 5-second steps.
                            if (transferringLogged == false)
                            {
                                LogMessage(EntryPtMsgType.eEntryPtDebug, "QueueImportRequest(): xfr is transferring.");
                                transferringLogged = true;
                            }
                            break;

                        case TransferState.DONE_STATE:
                            LogMessage(EntryPtMsgType.eEntryPtDebug, "QueueImportRequest(): xfr is done.");
                            done = true;
                            break;

                        case TransferState.ERROR_STATE:
                            object err = 0;
                            try
                            {
                                m_iXfrQueue.GetXfrItemProperty(XferId, "errorcode", out err);
                                // The (int) unbox needs err to hold a boxed int; any other type
                                // throws and is caught below.
                                LogMessage(EntryPtMsgType.eEntryPtError, string.Format("QueueImportRequest(): xfr failed with error code {0}.", ((int)err).ToString()));
                            }
                            catch (Exception e1)
                            {
                                LogMessage(EntryPtMsgType.eEntryPtError, string.Format("QueueImportRequest(): xfr failed. And getting error code failed with exception. Ex: {0}.", e1.Message));
                            }
                            // Error and aborted also end the wait; the state check after the loop
                            // tells them apart from success.
                            done = true;
                            break;

                        case TransferState.ABORTED_STATE:
                            LogMessage(EntryPtMsgType.eEntryPtDebug, "QueueImportRequest(): xfr is aborted.");
                            done = true;
                            break;
                    }
                }

                // Reached only on a stop request: no .failed rename, so the file stays .mxf and is
                // tried again on a later run.
                if (done == false)
                {
                    return false;
                }

                if ((TransferState)xferItemState == TransferState.ERROR_STATE ||
                    (TransferState)xferItemState == TransferState.ABORTED_STATE)
                {
                    LogMessage(EntryPtMsgType.eEntryPtError, string.Format("Transfer from {0} to {1} failed.", src, dest));
                    RenameToFailed(versionFile, versionFile + ".failed");
                    return false;
                }
            }
            catch (Exception e)
            {
                // Catches any other failure, such as from GetBundleName or the media manager, and
                // marks the file .failed.
                LogMessage(EntryPtMsgType.eEntryPtError, string.Format("Transfer from {0} to {1} failed. Ex: {2}", src, dest, e.Message));
                RenameToFailed(versionFile, versionFile + ".failed");
                return false;
            }

            return true;
        }

        private string GetBundleName(string versionFile)
        {
            // Works when the path has no directory separator, because pos is then -1. A name with
            // no '.' makes Substring throw. Callers only pass names ending in ".MXF".
            int pos = versionFile.LastIndexOf(Path.DirectorySeparatorChar);
            // For ...\b1\clip.v2.mxf this takes clip.v2.mxf, and cutting at the last '.' below
            // gives clip.v2.
            string baseName = versionFile.Substring(pos + 1); // remove dir name

            pos = baseName.LastIndexOf('.');
            string newName = baseName.Substring(0, pos); // remove the file extension

            return newName;
        }

        /// <summary>
        /// Logs at fatal level, or as an event log error when there is no logger, and always
        /// throws, so the constructor never continues past a call to it.
        /// </summary>
        private void LogMessageAndThrowException(string errMsg)
        {
            if (m_logger != null)
            {
                m_logger.LogMsg(EntryPtMsgType.eEntryPtFatal, 0, errMsg);
            }
            else
            {
                EventLog.WriteEntry("AS02Import", errMsg, EventLogEntryType.Error);
            }

            throw new Exception(errMsg);
        }

        private void RenameToFailed(string oldpath, string newpath)
        {
            try
            {
                // File.Move throws if the .failed name already exists, and that case lands in the
                // same catch.
                File.Move(oldpath, newpath);
            }
            catch (Exception e)
            {
                // A rename failure is only logged; the file then keeps its .mxf name and is picked
                // up again on the next pass.
                LogMessage(EntryPtMsgType.eEntryPtError, string.Format("Failed to rename {0} to {1} after the import failed. {2}", oldpath, newpath, e.Message));
            }
        }

        // uri is the asset path
        // the original name is abc, and there's already an asset with the name in asset browser
        // abc already exists in AB, then newName is abc_1
        // if abc_1 also already exists, then newfile name is abc_2 etc.
        // Returns number of checks to find a non-existent name
        private int GenerateUniqueName(string uri, out string newName)
        {
            // Only trailing spaces are trimmed; the rest of the asset path is kept as is.
            uri = uri.TrimEnd(" ".ToCharArray());
            string baseName = "";
            long number = 0;

            // This first pass looks for a hyphen. It is accepted only if everything after the
            // hyphen parses as a long.
            int separatorPos = uri.LastIndexOf('-');
            // Example: for .../clip-7 the tail 7 parses, so baseName is .../clip- with number 7,
            // and the first candidate is clip-8.
            if (separatorPos > 0 && long.TryParse(uri.Substring(separatorPos + 1, uri.Length - separatorPos - 1), out number))
            {
                baseName = uri.Substring(0, separatorPos + 1); // abc-
            }
            if (baseName.Length == 0)
            {
                // Example: for .../clip_2 this gives .../clip_ with number 2, so the first
                // candidate is clip_3.
                separatorPos = uri.LastIndexOf('_');
                if (separatorPos > 0 && long.TryParse(uri.Substring(separatorPos + 1, uri.Length - separatorPos - 1), out number))
                {
                    baseName = uri.Substring(0, separatorPos + 1); // abc_
                }
            }

            // Example: for .../clip the base becomes .../clip_ and the first candidate is clip_1.
            if (baseName.Length == 0)  // This means the file does not end with number or the number not found
            {
                baseName = uri + "_"; // abc_ and will be appended with a number
                number = 0;
            }

            newName = "";
            int maxTriesToGenerateNewName = 1000;
            int numberOfAttempts = 0;
            // Tries number + 1 up to number + 1000 in order, asking AssetExists for each full
            // asset path.
            for (int i = 1; i <= maxTriesToGenerateNewName; ++i)
            {
                numberOfAttempts++;
                string newAsset = string.Format("{0}{1}", baseName, number + i);
                if (!m_iMediaMgr.AssetExists(newAsset))
                {
                    int pos = newAsset.LastIndexOf('/');
                    // Keeps only the last path segment, the clip name, since the caller rebuilds
                    // the transfer path from the bin.
                    newName = newAsset.Substring(pos + 1, newAsset.Length - pos - 1);
                    break;
                }
            }
            // The count is 1000 when no free name was found, and in that case newName is still
            // empty.
            return numberOfAttempts;
        }

        /// <summary>
        /// Holds seconds after the constructor scales the registry value in days.
        /// </summary>
        private int m_fileDelIntvl;
        private string m_sourceBin = string.Empty;
        /// <summary>
        /// Holds milliseconds after scaling; it is the poll loop's sleep between passes.
        /// </summary>
        private int m_newFileIntvl;
        private string m_destBin = string.Empty;
        /// <summary>
        /// Written by StopImportMonitor on the caller's thread and read by both loops on the
        /// monitor thread.
        /// </summary>
        private bool m_stopImportMonitorFlag;
        private bool m_incrementMovieName;
        /// <summary>
        /// The registry account or the local fallback, passed with every queued transfer.
        /// </summary>
        private UserCredentials2 m_uc;
        private IMediaMgr m_iMediaMgr;
        private IXfrQueue2 m_iXfrQueue;
        private IAppServerLog m_logger;
    }

    /// <summary>
    /// Compared by number with the state value the transfer queue returns, so the order of members
    /// matters.
    /// </summary>
    public enum TransferState
    {
        PENDING_STATE,
        TRANSFERRING_STATE,
        DONE_STATE,
        ERROR_STATE,
        ABORTED_STATE
    }
}
