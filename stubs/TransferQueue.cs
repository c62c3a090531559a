// Stand-in for the application server's transfer queue, which can't be had here. It does the
// import for real: adding an item copies the source file into its clip, a folder under the
// storage folder, and records the transfer as done, or as failed with the error's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace GrassValley.Mseries.TransferQueue
{
    public interface IXfrQueue
    {
    }

    public interface IXfrQueue2 : IXfrQueue
    {
        void AddXfrItemEx2(string src, string dest, string name, string user, string password, string domain, out int xferId);
        void GetXfrItemProperty(int xferId, string property, out object value);
    }

    public class FolderXfrQueue : IXfrQueue2
    {
        public FolderXfrQueue(string storageFolder)
        {
            m_storageFolder = storageFolder;
        }

        // src is "localhost/AS02File/<path>", dest is "localhost/explodedFile/<bin>/<clip>"
        public void AddXfrItemEx2(string src, string dest, string name, string user, string password, string domain, out int xferId)
        {
            xferId = m_items.Count + 1;
            string file = src.Substring(SourcePrefix.Length);
            string clip = Path.Combine(m_storageFolder, dest.Substring(DestPrefix.Length));
            try
            {
                if (Directory.Exists(clip))
                {
                    throw new IOException(string.Format("The clip {0} already exists.", clip));
                }
                Directory.CreateDirectory(clip);
                File.Copy(file, Path.Combine(clip, Path.GetFileName(file)));
                m_items[xferId] = new int[] { DoneState, 0 };
            }
            catch (Exception e)
            {
                m_items[xferId] = new int[] { ErrorState, e.HResult };
            }
        }

        // Answers "state" and "errorcode" as boxed ints
        public void GetXfrItemProperty(int xferId, string property, out object value)
        {
            int[] item = m_items[xferId];
            value = property == "state" ? item[0] : property == "errorcode" ? item[1] : throw new ArgumentException(property);
        }

        // The states in the order of the queue's integer states
        private const int DoneState = 2;
        private const int ErrorState = 3;
        private const string SourcePrefix = "localhost/AS02File/";
        private const string DestPrefix = "localhost/explodedFile/";
        private string m_storageFolder;
        private Dictionary<int, int[]> m_items = new Dictionary<int, int[]>();
    }
}
