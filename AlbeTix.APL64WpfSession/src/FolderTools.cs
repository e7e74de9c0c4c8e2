/*
 * Collects the full paths of every file under a directory tree into a caller-supplied list,
 * recursing depth-first. Each directory's own files are added before its subdirectories are
 * visited, and the first exception stops the walk and is reported through errMsg.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AlbeTix.APL64WpfSession
{
    class FolderTools
    {
        internal static bool RecurseDirForFileNames(string sDir, ref List<string> fileNames, out string errMsg)
        {
            errMsg = string.Empty;

            try
            {
                string[] fns = System.IO.Directory.GetFiles(sDir);
                foreach (string fn in fns)
                {
                    fileNames.Add(fn);
                }
                string[] dirs = System.IO.Directory.GetDirectories(sDir);
                foreach (string dir in dirs)
                {
                    // A failure deep in the tree returns false at once up every level; names added
                    // before the failure stay in the list.
                    if (!RecurseDirForFileNames(dir, ref fileNames, out errMsg)) return false;
                }
                return true;
            }
            catch (Exception e) { errMsg = e.Message; return false; }
        }
    }
}
