/*
 * Shows a Windows Forms dialog and returns the chosen AUTOSAR file paths: either several files
 * picked directly, or every .arxml file in a chosen folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.ZalmeRa.ARConverter
{
    public class DialogHelper
    {
        #region Constants

        private const string AR_FILE_FILTER = "*.arxml";

        /// <summary>
        /// The windows file browser filter for AUTOSAR Files.
        /// </summary>
        private const string FILE_BROWSER_FILTER = "AUTOSAR Files|*.arxml";

        #endregion
        #region Implementation

        /// <summary>
        /// folder selects the folder dialog; cancelling either dialog returns an empty list, never
        /// null.
        /// </summary>
        internal static List<string> BrowseFiles(bool folder = false)
        {
            if (folder)
            {
                var folderDialog = new FolderBrowserDialog();
                folderDialog.SelectedPath = @"e:\temp";
                folderDialog.ShowNewFolderButton = false;
                var result = folderDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    var directory = new DirectoryInfo(folderDialog.SelectedPath);
                    // GetFiles with a pattern searches only the top folder, so .arxml files in
                    // subfolders are not returned.
                    return directory.GetFiles(AR_FILE_FILTER).Select(file => file.FullName).ToList();
                }
            }
            else
            {
                var openDialog = new OpenFileDialog();
                openDialog.InitialDirectory = @"e:\temp";
                // Multiselect lets FileNames hold every picked path, and all of them are returned.
                openDialog.Multiselect = true;
                openDialog.Filter = FILE_BROWSER_FILTER;
                var result = openDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    return openDialog.FileNames.ToList();
                }
            }
            return new List<string>();
        }

        #endregion
    }
}
