/*
 * Expands a mixed list of file and folder paths into a flat list of files, replacing each folder
 * with the .arxml files directly inside it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace torneTec.ZalmeRa.ARConverter
{
    public class FileHelper
    {
        #region Constants
        /// <summary>
        /// The directory file browser filter for AUTOSAR Files.
        /// </summary>
        private const string AR_FILE_FILTER = "*.arxml";
        #endregion

        #region Variables
        private static List<string> autosarFiles;
        #endregion

        #region Implementation
        internal static List<string> GetAllDirectoryFiles(IEnumerable<string> files)
        {
            // The static list is replaced on each call, so results from an earlier call are not
            // mixed in, and all recursion levels add to this one list.
            autosarFiles = new List<string>();
            return GetDirectoryFiles(files);
        }

        private static List<string> GetDirectoryFiles(IEnumerable<string> files)
        {
            FileInfo fileInfo;
            var isDirectory = false;
            foreach (var file in files)
            {
                fileInfo = new FileInfo(file);
                isDirectory = (fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory;

                if (isDirectory)
                {
                    var directory = new DirectoryInfo(fileInfo.FullName);
                    // The recursion receives files only, so it goes one level deep; subfolders are
                    // not searched, and plain file paths are kept whatever their extension.
                    GetDirectoryFiles(directory.GetFiles(AR_FILE_FILTER).Select(arFile => arFile.FullName).ToList());
                }
                else
                {
                    autosarFiles.Add(file);
                }
            }

            return autosarFiles;
        } 
        #endregion
    }
}
