using System.IO;
using torneTec.ZalmeRa.ARDomainClassConverter;

namespace torneTec.ZalmeRa.ARConverter
{
    /// <summary>
    /// Per-file conversion state bound to the UI; the setters notify on every assignment, even when
    /// the value is unchanged.
    /// </summary>
    public class AutosarConverterData : PropertyChangedBase,IAutosarConverterSettings
    {

        #region Private members

        private bool isBusy;
        private bool isFinished;
        private bool isSuccessfully;
        private string sourceFilename;
        private string targetFilename;

        #endregion

        #region Properties

        /// <summary>
        /// Caller-chosen number shown in log lines as "[Id]"; uniqueness is not enforced here.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Gets or sets the Is busy flag.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Gets or sets the is finished flag.
        /// </summary>
        public bool IsFinished
        {
            get { return isFinished; }
            set
            {
                isFinished = value;
                OnPropertyChanged("IsFinished");
            }
        }

        /// <summary>
        /// Gets or sets the is successful flag.
        /// </summary>
        public bool IsSuccessfull
        {
            get { return isSuccessfully; }
            set
            {
                isSuccessfully = value;
                OnPropertyChanged("IsSuccessfull");
                // IsFailed is derived from this flag, so its change is announced here too.
                OnPropertyChanged("IsFailed");
            }
        }

        /// <summary>
        /// Gets the is failed flag.
        /// </summary>
        public bool IsFailed { get { return !isSuccessfully && isFinished; } }

        /// <summary>
        /// Gets or sets the source filename.
        /// </summary>
        public string SourceFilename
        {
            get { return sourceFilename; }
            set
            {
                sourceFilename = value;
                OnPropertyChanged("SourceFilename");
            }
        }

        /// <summary>
        /// Gets or sets the target filename.
        /// </summary>
        public string TargetFilename
        {
            get
            {
                // An empty or null stored name falls back to the default derived from the source
                // name.
                return string.IsNullOrEmpty(targetFilename) ? DefaultTargetFilename : targetFilename;
            }
            set
            {
                targetFilename = value;
                OnPropertyChanged("TargetFilename");
            }
        }

        /// <summary>
        /// Gets the default target filename.
        /// </summary>
        public string DefaultTargetFilename
        {
            // "C:\a\b.arxml" yields "C:\a\b_ARConverter.arxml"; returns null when no source name
            // is set.
            get
            {
                if (!string.IsNullOrEmpty(SourceFilename))
                {
                    var fileInfo = new FileInfo(SourceFilename);
                    // Only the trailing extension is removed; a name without one is kept whole.
                    var filename = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    return Path.Combine(fileInfo.DirectoryName, filename + "_ARConverter" + fileInfo.Extension);
                }

                return null;
            }
        }
        /// <summary>
        /// Gets or sets the schema to schema types.
        /// </summary>
        public AutosarConverterFactory.SchemaToSchemaTypes SchemaToSchemaTypes { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AUTOSAR converter data class.
        /// </summary>
        /// <param name="id">The AUTOSAR converter data id.</param>
        /// <param name="sourceFilename">The AUTOSAR source filename</param>
        public AutosarConverterData(int id, string sourceFilename)
        {
            Id = id;
            SourceFilename = sourceFilename;
        }

        #endregion

        #region Method

        /// <summary>
        /// Determines the AUTOSAR converter has been started.
        /// </summary>
        internal void Started()
        {
            // Order matters for bindings: busy is raised before finished is cleared.
            IsBusy = true;
            IsFinished = false;
        }

        /// <summary>
        /// Marks the item done; IsFailed is computed from IsFinished but no notification for it is
        /// raised here.
        /// </summary>
        internal void Finished()
        {
            IsBusy = false;
            IsFinished = true;
        }

        /// <summary>
        /// Creates a new AUTOSAR converter data object from the given source filename and id.
        /// </summary>
        /// <param name="id">The AUTOSAR converter data id.</param>
        /// <param name="sourceFilename">The AUTOSAR source filename</param>
        public static AutosarConverterData Create(int id, string sourceFilename)
        {
            return new AutosarConverterData(id, sourceFilename);
        }
        #endregion
    }
}
