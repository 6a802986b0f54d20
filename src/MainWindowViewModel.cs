/*
 * View model behind the main window. It holds the list of conversion items and the current
 * selection, exposes commands that add, remove, clear, convert and validate items, and owns the
 * log text. Commands are created on first access and cached in their fields. Conversion and
 * validation run through manager objects, created per command, that call back into SelectedItem
 * and AppendLogEntry from background tasks. That is why log appends are serialized with a lock.
 * Exit is only signalled through RequestExit, and the window reacts by closing itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace torneTec.ZalmeRa.ARConverter
{
	public class MainWindowViewModel : PropertyChangedBase
    {
        #region private members

        /// <summary>
        /// Guards the read-modify-write of LogText in AppendLogEntry, because background tasks may
        /// append at the same time.
        /// </summary>
        private readonly object lockObject = new object();        
        /// <summary>
        /// The same collection instance is kept for the view model's lifetime; items are only
        /// added, removed or cleared.
        /// </summary>
        private readonly ObservableCollection<AutosarConverterData> converterItems;
        private AutosarConverterData selectedItem;
        private RelayCommand commandExit;
        private RelayCommand commandAbout;

        private RelayCommand commandAddFile;
        private RelayCommand commandAddFolder;
        private RelayCommand commandRemove;
        private RelayCommand commandStart;
        private RelayCommand commandClear;

        private RelayCommand commandValidateSource;
        private RelayCommand commandValidateTarget;
        private RelayCommand commandValidateAR403;

        private string listStatus;
        private string logText;

        #endregion

        #region ctor

        public MainWindowViewModel()
		{
            this.converterItems = new ObservableCollection<AutosarConverterData>();
            RefreshListStatus();
        }

        #endregion

        #region events

        /// <summary>
        /// Starts with an empty handler, so ExitApp can raise the event without a null check.
        /// </summary>
        public event EventHandler RequestExit = (s, e) => { };

        #endregion

        #region properties

        public ObservableCollection<AutosarConverterData> ConverterItems
        {
            get { return this.converterItems; }
        }

        public AutosarConverterData SelectedItem
        {
            get { 
                return this.selectedItem; 
            }
            set 
            { 
                this.selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        public bool CanStartConversion
        {
            get
            {
                if (ConverterItems.Count > 0)
                {
                    // An empty list gives false. Otherwise the result is true as soon as any item
                    // is not busy.
                    return ConverterItems.Any(item => !item.IsBusy);
                }
                return false;
            }
        }

        public bool CanValidate
        {
            get
            {
                // Validation is available when at least one of the two validators finds its schema
                // file.
                return CanValidateAR32 || CanValidateAR40;
            }
        }
        public bool CanValidateAR32
        {
            get
            {
                return ARDomainClassConverter.AR32Validator.ExistsSchemaFile;
            }
        }

        public bool CanValidateAR40
        {
            get
            {
                return ARDomainClassConverter.AR40Validator.ExistsSchemaFile;
            }
        }

        public string ListStatus
        {
            get { return this.listStatus; }
            set 
            {
                this.listStatus = value;
                OnPropertyChanged("ListStatus");
            }
        }

        public string LogText
        {
            get { return logText; }
            set 
            { 
                this.logText = value;
                OnPropertyChanged("LogText");
            }
        }

        #endregion

        #region commands

        public ICommand CommandStart
        {
            get
            {
                if (commandStart == null)
                    commandStart = new RelayCommand(
                       param => StartConversion(),
                       param => CanStartConversion
                   );
                return commandStart;
            }
        }
        private void StartConversion()
        {
            // The log is cleared before each conversion run. Raising CanStartConversion makes
            // bindings re-read it.
            LogText = string.Empty;
            OnPropertyChanged("CanStartConversion");
            var manager = ARConverterManager.Create(this);
            manager.StartConversion();
        }

        public ICommand CommandAddFile
        {
            get
            {
                return commandAddFile ?? (commandAddFile = new RelayCommand(param => AddFiles()));
            }
        }

        public ICommand CommandAddFolder
        {
            get
            {
                return commandAddFolder ?? (commandAddFolder = new RelayCommand(param => AddFiles(true)));
            }
        }

        private void AddFiles(Boolean folder = false)
        {
            var files = DialogHelper.BrowseFiles(folder);
            CreateAddConvertItems(files);
        }

        internal void CreateAddConvertItems(IEnumerable<String> files)
        {
            // New items are numbered from the current count. Example: with 2 items listed, 3 new
            // files get indices 2, 3 and 4, since the lazy Select increments index once per file
            // in foreach order.
            var index = this.converterItems.Count;

            // Expands folder entries into the files they contain before items are created.
            files = FileHelper.GetAllDirectoryFiles(files);

            foreach (var item in files.Select(file => AutosarConverterData.Create(index++, file)))
            {
                this.ConverterItems.Add(item);
            }
            
            RefreshListStatus();
        }

        public ICommand CommandRemove
        {
            get
            {
                if (commandRemove == null)
                    commandRemove = new RelayCommand(
                        param => RemoveFile(),
                        param => this.selectedItem != null
                    );
                return commandRemove;
            }
        }

        private void RemoveFile()
        {
            // CanExecute only enables this command when selectedItem is not null.
            this.converterItems.Remove(selectedItem);
            RefreshListStatus();
            // An empty property name tells WPF bindings that every property changed, so the
            // command states and CanStartConversion are re-read.
            OnPropertyChanged(string.Empty);
        }

        public ICommand CommandClear
        {
            get
            {
                // Clear shares the conversion rule, so it is disabled for an empty list or when
                // every item is busy.
                if (commandClear == null)
                    commandClear = new RelayCommand(
                       param => ClearList(),
                       param => CanStartConversion
                   );
                return commandClear;
            }
        }

        private void ClearList()
        {
            this.converterItems.Clear();
            RefreshListStatus();
            OnPropertyChanged(string.Empty);
        }

        public ICommand CommandExit
        {
            get
            {
                return commandExit ?? (commandExit = new RelayCommand(param => ExitApp()));
            }
        }

        public void ExitApp()
        {
            // MainWindow's handler closes the window in response.
            RequestExit(this, EventArgs.Empty);
        }

        public ICommand CommandAbout
        {
            get
            {
                return commandAbout ?? (commandAbout = new RelayCommand(param => ShowAboutBox()));
            }
        }

        public void ShowAboutBox()
        {
            var aboutBox = new AboutBoxDialog();
            // Shown modally; this call returns only after the dialog is closed.
            aboutBox.ShowDialog();
        }

        public ICommand CommandValidateSource
        {
            get
            {
                // All three validation commands need a selected item, because ARValidationManager
                // reads SelectedItem without checking it.
                if (commandValidateSource == null)
                    commandValidateSource = new RelayCommand(
                       param => ValidateSource(),
                       param => this.selectedItem != null
                   );
                return commandValidateSource;
            }
        }

        private void ValidateSource()
        {
            var manager = ARValidationManager.Create(this);
            manager.StartValidationSource();
        }

        public ICommand CommandValidateTarget
        {
            get
            {
                if (commandValidateTarget == null)
                    commandValidateTarget = new RelayCommand(
                       param => ValidateTarget(),
                       param => this.selectedItem != null
                   );
                return commandValidateTarget;
            }
        }

        private void ValidateTarget()
        {
            var manager = ARValidationManager.Create(this);
            manager.StartValidationTarget();
        }
        
        public ICommand CommandValidateAR403
        {
            get
            {
                if (commandValidateAR403 == null)
                    commandValidateAR403 = new RelayCommand(
                       param => ValidateAR403(),
                       param => this.selectedItem != null
                   );
                return commandValidateAR403;
            }
        }

        private void ValidateAR403()
        {
            var manager = ARValidationManager.Create(this);
            manager.StartValidationAR403();
        }
        
        #endregion

        #region helper methods

        private void RefreshListStatus()
        {
            // Examples: 0 gives "0 file added.", 1 gives "1 file added.", and 3 gives "3 files
            // added.", because only counts above 1 get the plural.
            this.ListStatus = this.converterItems.Count + (this.converterItems.Count>1?" files":" file") + " added.";
        }

        /// <summary>
        /// A null or empty entry appends just a line break, which is how callers write blank
        /// separator lines. Called from background tasks as well as the UI thread.
        /// </summary>
        internal void AppendLogEntry(string entry = null)
        {
            lock (lockObject)
            {
                if (String.IsNullOrEmpty(entry))
                {
                    // The line break is appended even when the log is empty, so a blank line can
                    // lead the log.
                    LogText = logText + Environment.NewLine;
                    return;
                }

                // The first real entry is stored without a leading line break; later entries are
                // joined with one.
                if (string.IsNullOrEmpty(logText))
                {
                    LogText = entry;
                }
                else
                {
                    LogText = LogText + Environment.NewLine + entry; 
                }
            }
        }

        #endregion
    }
}
