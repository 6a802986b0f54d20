/*
 * Runs the conversion of every item in the view model's ConverterItems on a background task and
 * reports progress to the view model's log. StartConversion launches ConvertItems, which converts
 * the items one after another through ProcessConvert. It also starts a second task that waits for
 * the first to complete and then logs a summary built from the failure and success counters. Both
 * tasks share the counters and the task field, and the task field must be set before the waiting
 * task reads it.
 */
using System.Threading.Tasks;
using torneTec.ZalmeRa.ARDomainClassConverter;

namespace torneTec.ZalmeRa.ARConverter
{
    internal class ARConverterManager
    {
        #region Variables

        /// <summary>
        /// The consumer task
        /// </summary>
        private Task task;

        #endregion

        #region Readonly & Static Fields

        private readonly MainWindowViewModel dataContext;

        /// <summary>
        /// Incremented by ProcessConvert when a converter reports failure or an exception is
        /// caught, and read only by the summary.
        /// </summary>
        private int countFailed;

        private int countSuccessfull;

        #endregion

        #region Constructor

        public ARConverterManager(MainWindowViewModel dataContext)
        {
            this.dataContext = dataContext;
        }
        #endregion
        #region Implementation

        /// <summary>
        /// Starts the conversion tasks.
        /// </summary>
        public void StartConversion()
        {
            if (dataContext == null)
            {
                return;
            }

            // start the conversion tasks
            task = Task.Factory.StartNew(ConvertItems);
            // The listener starts only after the line above has assigned task, so it never polls a
            // null reference.
            Task.Factory.StartNew(TaskListenToFinished);
        }

        private void ConvertItems()
        {
            foreach (var autosarConverterData in dataContext.ConverterItems)
            {
                ProcessConvert(autosarConverterData);
            }
        }

        private void ProcessConvert(AutosarConverterData settings)
        {
            dataContext.AppendLogEntry(string.Format("[{0}] starting conversion of '{1}'", settings.Id, settings.SourceFilename));
            settings.Started();

            // Stays Empty when no converter matches the file; then no failure is counted, and
            // success depends on how Empty converts to bool in the assignment below.
            var result = CheckResult.Empty;
            try
            {
                // Reset to Unknown before each lookup, so a value from an earlier run of the same
                // item does not remain.
                settings.SchemaToSchemaTypes = AutosarConverterFactory.SchemaToSchemaTypes.Unknown;
                IAutosarConverter converter;

                if (AutosarConverterFactory.TryGetConverter(out converter, settings))
                {
                    result = converter.Convert();

                    if (!result)
                    {
                        countFailed++;
                        dataContext.AppendLogEntry(null);
                        dataContext.AppendLogEntry(result.Exception.Message);
                        dataContext.AppendLogEntry(result.CustomMessage);
                    }
                }
            }
            catch (System.Exception exception)
            {
                countFailed++;
                result = CheckResult.Create(exception);
                dataContext.AppendLogEntry(exception.Message);
            }

            // CheckResult converts to bool here; the same conversion decides the failure branch
            // above.
            settings.IsSuccessfull = result;
            settings.Finished();
            dataContext.AppendLogEntry(string.Format("[{0}] finished conversion of '{1}'", settings.Id, settings.SourceFilename));

            if (settings.IsSuccessfull)
            {
                countSuccessfull++;
            }
        }

        private void TaskListenToFinished()
        {
            do
            {
                // Wait
            } while (!task.IsCompleted);

            dataContext.AppendLogEntry(null);

            // The plural is used only for counts above one. With 3 items, 1 failed and 2
            // succeeded, this logs '3 files converted:', '- 1 file failed' and '- 2 files
            // successfully'; a count of zero also reads 'file'.
            var message = dataContext.ConverterItems.Count + (dataContext.ConverterItems.Count > 1 ? " files" : " file") + " converted:";
            dataContext.AppendLogEntry(message);

            message = "- " + countFailed + (countFailed > 1 ? " files" : " file") + " failed";
            dataContext.AppendLogEntry(message);

            message = "- " + countSuccessfull + (countSuccessfull > 1 ? " files" : " file") + " successfully";
            dataContext.AppendLogEntry(message);
            dataContext.AppendLogEntry("Conversion finished.");

            dataContext.AppendLogEntry(null);
        }
        #endregion

        #region Public Method

        public static ARConverterManager Create(MainWindowViewModel dataContext)
        {
            return new ARConverterManager(dataContext);
        }
        
        #endregion
    }
}
