using System;

namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// The outcome of a conversion; converts to true only for a successful result, so Empty is
    /// not successful.
    /// </summary>
    public class CheckResult
    {
        #region Properties

        /// <summary>
        /// Gets the result of a run that did not take place.
        /// </summary>
        public static CheckResult Empty { get { return new CheckResult(false, null, null); } }

        /// <summary>
        /// Gets the result of a successful run.
        /// </summary>
        public static CheckResult Successful { get { return new CheckResult(true, null, null); } }

        /// <summary>
        /// Gets the exception that made the run fail.
        /// </summary>
        public Exception Exception { get; private set; }

        /// <summary>
        /// Gets the message that tells what failed.
        /// </summary>
        public string CustomMessage { get; private set; }

        private bool IsSuccessful { get; set; }

        #endregion

        #region Constructor

        private CheckResult(bool isSuccessful, Exception exception, string customMessage)
        {
            IsSuccessful = isSuccessful;
            Exception = exception;
            CustomMessage = customMessage;
        }

        #endregion

        #region Method

        /// <summary>
        /// Creates the failed result of the given exception.
        /// </summary>
        public static CheckResult Create(Exception exception, string customMessage = null)
        {
            return new CheckResult(false, exception, customMessage);
        }

        public static implicit operator bool(CheckResult result)
        {
            return result != null && result.IsSuccessful;
        }

        #endregion
    }
}
