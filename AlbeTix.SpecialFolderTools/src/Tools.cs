/*
 * Resolves a per-user file location under the local application data folder and can make sure its
 * folder and file exist. Failures come back as false or an empty path instead of exceptions.
 * GetAppFilePath builds the path and hands it to CheckFilePath, which creates the folder first,
 * then the file, then optionally writes UTF-8 text into it. When createIfNotPresent is false, the
 * checks report success without touching the disk.
 */
using System;
using System.IO;
using System.Text;

namespace AlbeTix.SpecialFolderTools
{
    public class Tools
    {
        public static string GetAppFilePath(string companyName, string applicationName, string appFileName, bool createIfNotPresent)
        {
            // The path is LocalApplicationData, then companyName, applicationName and appFileName;
            // an empty return means the folder or file could not be created.
            string appFilePath = Path.Combine(GetSpecialFolderLocalApplicationDataPath(), companyName, applicationName, appFileName);
            if (CheckFilePath(appFilePath, createIfNotPresent))
            {
                return appFilePath;
            }
            return "";
        }

        public static string GetSpecialFolderLocalApplicationDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        public static bool CheckFilePath(string filePath, bool createIfNotPresent, string textData = null)
        {
            if (!CheckFolderPath(Path.GetDirectoryName(filePath), createIfNotPresent))
            {
                return false;
            }
            if ((createIfNotPresent) && (!CreateFileIfNecessary(filePath, textData)))
            {
                return false;
            }
            return true;
        }

        public static bool CheckFolderPath(string folderPath, bool createIfNotPresent)
        {
            if (createIfNotPresent)
            {
                if (!CreatePathIfNecessary(folderPath))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CreatePathIfNecessary(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                return true;
            }
            try
            {
                // CreateDirectory also builds any missing parent folders, and any exception it
                // throws becomes false.
                Directory.CreateDirectory(folderPath);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static bool CreateFileIfNecessary(string filePath, string textData = null)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    // Closing releases the handle from File.Create so that WriteTextData can
                    // reopen the file.
                    File.Create(filePath).Close();
                }
                bool bSuccess = true;
                if (textData != null)
                {
                    bSuccess = WriteTextData(filePath, textData);
                }
                return bSuccess;
            }
            catch
            {
                return false;
            }
        }

        public static bool WriteTextData(string filePath, string textData)
        {
            try
            {
                FileStream fileStream = File.OpenWrite(filePath);
                // OpenWrite does not truncate, so without this, writing "xy" over "abcdef" would
                // leave "xycdef".
                fileStream.SetLength(0);
                Encoding encoding = Encoding.UTF8;
                // GetBytes writes no byte order mark, so the file holds only the encoded text.
                fileStream.Write(encoding.GetBytes(textData), 0, encoding.GetByteCount(textData));
                fileStream.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
