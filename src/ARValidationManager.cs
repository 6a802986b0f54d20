/*
 * Runs one validation of the view model's selected item on a background task and reports it
 * through the view model's log. Each Start method stores the work task in a field and then starts
 * a second task that waits for it and writes a summary line. The fields isFailed, existsTargetFile
 * and isTargetValidation are written by the work task and read by that listener only after the
 * work task completes. The view model creates a new instance for each validation command, so these
 * fields start out false for every run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace torneTec.ZalmeRa.ARConverter
{
	internal class ARValidationManager
    {
        #region private members

        /// <summary>
        /// Gives access to SelectedItem and serves as the log target. A null value turns every
        /// Start method into a no-op that writes nothing.
        /// </summary>
        private readonly MainWindowViewModel dataContext;
        /// <summary>
        /// The work task that TaskListenToFinished polls. It is assigned before the listener is
        /// started, so the listener never sees it unset.
        /// </summary>
        private Task task;
        /// <summary>
        /// Set by a thrown exception, a failed item or a missing target file. It selects "faulty"
        /// or "Successful" in the summary line.
        /// </summary>
        private bool isFailed = false;
        /// <summary>
        /// Read together with isTargetValidation, so the missing-file hint appears only for target
        /// validation.
        /// </summary>
        private bool existsTargetFile = false;
        private bool isTargetValidation = false;

        #endregion

        #region ctor

        public ARValidationManager(MainWindowViewModel dataContext)
        {
            this.dataContext = dataContext;
        }
        #endregion

        public void StartValidationSource()
        {
            if (dataContext != null)
            {
                // The order matters: the task must be stored before the listener starts, because
                // the listener reads task.IsCompleted immediately.
                task = Task.Factory.StartNew(ValidateSource);
                Task.Factory.StartNew(TaskListenToFinished);
            }
        }

        public void StartValidationTarget()
        {
            if (dataContext != null)
            {
                task = Task.Factory.StartNew(ValidateTarget);
                Task.Factory.StartNew(TaskListenToFinished);
            }
        }

        public void StartValidationAR403()
        {
            if (dataContext != null)
            {
                task = Task.Factory.StartNew(ValidateAR403);
                Task.Factory.StartNew(TaskListenToFinished);
            }
        }

        #region task methods

        private void ValidateSource()
        {
            List<string> messages = new List<string>();
            dataContext.AppendLogEntry("[" + dataContext.SelectedItem.Id + "] starting source file validation '" + dataContext.SelectedItem.SourceFilename + "'");
            dataContext.SelectedItem.Started();
            try
            {
                // Validate reports success and hands back its messages. If it throws, messages
                // stays the empty list from above, so the failure is logged with no detail lines.
                dataContext.SelectedItem.IsSuccessfull = ARDomainClassConverter.AR32Validator.Validate(dataContext.SelectedItem.SourceFilename, out messages);
            }
            catch (Exception)
            {
                isFailed = true;
                dataContext.SelectedItem.IsSuccessfull = false;
            }
            dataContext.SelectedItem.Finished();
            // The item's own IsFailed state decides whether details are logged. Each message is
            // followed by a blank line, and a blank line also comes before the first message.
            if (dataContext.SelectedItem.IsFailed)
            {
                isFailed = true;
                dataContext.AppendLogEntry();
                foreach (var msg in messages)
                {
                    dataContext.AppendLogEntry(msg);
                    dataContext.AppendLogEntry();
                }
            }
            dataContext.AppendLogEntry("[" + dataContext.SelectedItem.Id + "] finished source file validation '" + dataContext.SelectedItem.SourceFilename + "'");
        }

        private void ValidateTarget()
        {
            List<string> messages = new List<string>();

            isTargetValidation = true;
            // If the target file does not exist, isFailed is set and nothing is validated or
            // logged here. The listener then adds "faulty" and "Missing target file!".
            existsTargetFile = File.Exists(dataContext.SelectedItem.TargetFilename);
            isFailed = !existsTargetFile;
            if (existsTargetFile)
            {
                dataContext.AppendLogEntry("[" + dataContext.SelectedItem.Id + "] starting target file validation '" + dataContext.SelectedItem.TargetFilename + "'");
                // Passing true makes the AR 4.0 validator read TargetFilename instead of
                // SourceFilename.
                ValidateAR403(dataContext.SelectedItem, messages, true);
                dataContext.AppendLogEntry("[" + dataContext.SelectedItem.Id + "] finished target file validation '" + dataContext.SelectedItem.TargetFilename + "'");
            }
        }

        private void ValidateAR403()
        {
            List<string> messages = new List<string>();
            dataContext.AppendLogEntry("[" + dataContext.SelectedItem.Id + "] starting AR 4.0.3 validation '" + dataContext.SelectedItem.SourceFilename + "'");
            ValidateAR403(dataContext.SelectedItem, messages);
            dataContext.AppendLogEntry("[" + dataContext.SelectedItem.Id + "] finished AR 4.0.3 validation '" + dataContext.SelectedItem.SourceFilename + "'");
        }

        /// <summary>
        /// Shared AR 4.0 check for both source and target. The out argument rebinds only this local
        /// parameter, so the caller's list is not filled; logged messages come from the validator's
        /// returned list.
        /// </summary>
        private void ValidateAR403(AutosarConverterData converterSettings, List<string> messages, bool targetFile = false)
        {
            converterSettings.Started();
            try
            {
                var filename = targetFile ? converterSettings.TargetFilename : converterSettings.SourceFilename;
                converterSettings.IsSuccessfull = ARDomainClassConverter.AR40Validator.Validate(filename, out messages);
            }
            catch (Exception)
            {
                isFailed = true;
                converterSettings.IsSuccessfull = false;
            }
            converterSettings.Finished();
            if (converterSettings.IsFailed)
            {
                isFailed = true;
                dataContext.AppendLogEntry();
                foreach (var msg in messages)
                {
                    dataContext.AppendLogEntry(msg);
                    dataContext.AppendLogEntry();
                }
            }
        }
        #endregion

        private void TaskListenToFinished()
        {
            // Spins on a pool thread until the work task completes, whether it ran to completion
            // or faulted, and only then reads the shared flags.
            do
            {
            } while (!task.IsCompleted);
            dataContext.AppendLogEntry();
            dataContext.AppendLogEntry("Validation finished - " + (isFailed ? "faulty" : "Successful"));
            // Example: a target validation with no target file gives isFailed true,
            // isTargetValidation true and existsTargetFile false, so this hint is printed.
            if (isFailed && isTargetValidation && !existsTargetFile)
            {
                dataContext.AppendLogEntry("Missing target file!");
            }
            dataContext.AppendLogEntry();
        }

        #region static members

        public static ARValidationManager Create(MainWindowViewModel dataContext)
        {
            return new ARValidationManager(dataContext);
        }

        #endregion
    }
}
