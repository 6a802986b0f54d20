using System.IO;
using System.Windows.Forms;

namespace torneTec.ZalmeRa.ARConverter
{
    /// <summary>
    /// Static path helpers rooted at the running executable; every folder below derives from the
    /// directory of that executable.
    /// </summary>
    public static class ApplicationEnvironment
    {
        /// <summary>
        /// Gets the path name of the executable file that started the application.
        /// </summary>
        public static string ExecutablePath { get { return Application.ExecutablePath; } }

        /// <summary>
        /// Gets the application root folder
        /// </summary>
        public static string ApplicationRoot { get {
            // Returns null when the executable path is unknown, so SchemaFolder and ExamplesFolder
            // then pass null to Path.Combine.
            return string.IsNullOrEmpty(ExecutablePath) ? null : new FileInfo(ExecutablePath).DirectoryName;
        } }

        /// <summary>
        /// Gets the application schema folder
        /// </summary>
        public static string SchemaFolder { get { return Path.Combine(ApplicationRoot, "Schemas"); } }

        /// <summary>
        /// Gets the application examples folder
        /// </summary>
        public static string ExamplesFolder { get { return Path.Combine(ApplicationRoot, "Examples"); } }
    }
}
