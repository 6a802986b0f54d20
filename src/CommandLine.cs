using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using torneTec.ZalmeRa.ARDomainClassConverter;

namespace torneTec.ZalmeRa.ARConverter
{
    /// <summary>
    /// Lazily created singleton that parses the process arguments once; index 0 is the executable
    /// itself, so real parameters start at index 1.
    /// </summary>
    public class CommandLine
    {
        #region Constants

        /// <summary>
        /// Defines the command line parameter for validate a source file against the AR 4.0.3 Schema.
        /// </summary>
        private const string VALIDATE_SCHEMA = "-v";

        #endregion
        #region Variables

        /// <summary>
        /// Not thread-safe: two first reads on different threads could each build an instance.
        /// </summary>
        private static CommandLine commandLine;
        private readonly List<string> arguments;

        #endregion
        #region Properties

        /// <summary>
        /// Gets the single instance of the command line arguments.
        /// </summary>
        public static CommandLine Arguments
        {
            get
            {
                if (commandLine == null)
                {
                    commandLine = new CommandLine();
                }

                return commandLine;
            }
        }

        /// <summary>
        /// Gets the user help text.
        /// </summary>
        public static string Usage
        {
            get
            {
                var help = new StringBuilder(Environment.NewLine);
                help.AppendLine("Usage: ARConverter \"AR 3.2.1 Source File\" [\"AR 4.0.3 Target File\"]");
                help.AppendLine("\t\t   [-v \"AR 4.0.3 Source File\"]");
                help.AppendLine();

                help.AppendLine("Options:");
                help.AppendLine("   -v AR 4.0.3 Source File   Validate the AUTOSAR Source File against the AR 4.0.3 Schema.");

                return help.ToString();
            }
        }

        /// <summary>
        /// Gets the message that indicates that the executable attributes was successfully process.
        /// </summary>
        public static string ReadyMessage { get { return "Ready."; } }

        /// <summary>
        /// Gets the parsing errors.
        /// </summary>
        public string Errors { get { return commandLineErrors.ToString(); } }

        /// <summary>
        /// Gets wether the executable parameters was not processed.
        /// </summary>
        public bool HasErrors { get { return Errors.Length > 0; } }

        /// <summary>
        /// Gets the path name of the executable file that started the application.
        /// </summary>
        public string ExecutablePath
        {
            get
            {
                // Directory of the executable argument, only when at least one real parameter
                // follows it.
                return HasArguments ? Path.GetDirectoryName(arguments[0]) : null;
            }
        }

        /// <summary>
        /// Gets or sets the source file.
        /// </summary>
        public string SourceFile { get; private set; }

        /// <summary>
        /// Gets or sets the target file.
        /// </summary>
        public string TargetFile { get; private set; }

        /// <summary>
        /// Gets wether has valid arguments.
        /// </summary>
        public bool HasArguments { get { return arguments.Count > 1; } }

        /// <summary>
        /// Conversion mode needs the first real parameter to name an existing file; a missing file
        /// makes this false rather than an error.
        /// </summary>
        public bool CanConvert { get { return arguments.Count > 1 && File.Exists(arguments[1]); } }

        /// <summary>
        /// Gets wether source file must be validate against the AR 4.0.3 schema.
        /// </summary>
        public bool IsValidateSchema { get { return arguments.Count > 1 && arguments[1].ToLower().StartsWith(VALIDATE_SCHEMA); } }

        /// <summary>
        /// Gets wether source file can be validated against the AR 4.0.3 schema.
        /// </summary>
        public bool CanValidateSchema { get { return arguments.Count > 2 && arguments[1].ToLower().StartsWith(VALIDATE_SCHEMA) && File.Exists(arguments[2]); } }

        #endregion

        #region Implementation

        /// <summary>
        /// The command line error string builder.
        /// </summary>
        private readonly StringBuilder commandLineErrors = new StringBuilder();

        /// <summary>
        /// Constructor.
        /// </summary>
        private CommandLine()
        {
            // Everything below reads this list, so it must be filled before any property is
            // queried.
            arguments = new List<string>(Environment.GetCommandLineArgs());

            // Validation is checked first because "-v" would otherwise never be tried as a source
            // file path.
            if (IsValidateSchema)
            {
                if (CanValidateSchema)
                {
                    SourceFile = Path.GetFullPath(arguments[2]);
                }
                else
                {
                    commandLineErrors.AppendLine("Cannot validate source file against the AR 4.0.3 Schema.");
                    commandLineErrors.AppendLine("Missing Parameter AR 4.0.3 Source File");
                }
            }
            else if (CanConvert)
            {
                SourceFile = Path.GetFullPath(arguments[1]);
                var fileInfo = new FileInfo(SourceFile);

                // Guards the case where the file vanished between the CanConvert check and here.
                if (!fileInfo.Exists)
                {
                    commandLineErrors.AppendLine("Cannot convert source file while not exist.");
                    return;
                }

                // A given target file is taken as it is.
                if (arguments.Count > 2)
                {
                    TargetFile = Path.GetFullPath(arguments[2]);
                    return;
                }

                // Rebuilds the full source path; for "C:\a\b.arxml" the target becomes
                // "C:\a\b_converted.arxml".
                var targetFile = Path.Combine(fileInfo.DirectoryName, Path.GetFileNameWithoutExtension(fileInfo.Name));
                // Only the name's own extension is moved behind the suffix; a name without one
                // simply gets the suffix.
                targetFile += "_converted" + fileInfo.Extension;
                TargetFile = Path.GetFullPath(targetFile);
            }
        }

        /// <summary>
        /// Does the work the arguments ask for and writes its outcome to output; returns the exit
        /// code, 0 when the work succeeded and 1 otherwise.
        /// </summary>
        public int Run(TextWriter output)
        {
            if (HasErrors || !(IsValidateSchema || CanConvert))
            {
                output.Write(Errors);
                output.WriteLine(Usage);
                return 1;
            }

            bool succeeded;
            try
            {
                succeeded = IsValidateSchema ? Validate(SourceFile, output) : Convert(SourceFile, TargetFile, output);
            }
            catch (Exception exception)
            {
                output.WriteLine(exception.Message);
                succeeded = false;
            }

            if (succeeded)
            {
                output.WriteLine(ReadyMessage);
            }

            return succeeded ? 0 : 1;
        }

        /// <summary>
        /// Converts the AUTOSAR 3.2.1 source file to the AUTOSAR 4.0.3 target file.
        /// </summary>
        internal static bool Convert(string sourceFile, string targetFile, TextWriter output)
        {
            var settings = AutosarConverterData.Create(0, sourceFile);
            settings.TargetFilename = targetFile;
            IAutosarConverter converter;

            if (!AutosarConverterFactory.TryGetConverter(out converter, settings))
            {
                output.WriteLine("'{0}' is no AUTOSAR 3.2.1 file.", sourceFile);
                return false;
            }

            var result = converter.Convert();
            if (!result)
            {
                output.WriteLine(result.Exception.Message);
                output.WriteLine(result.CustomMessage);
                return false;
            }

            output.WriteLine("'{0}' converted to '{1}'.", sourceFile, settings.TargetFilename);
            return true;
        }

        /// <summary>
        /// Validates the source file against the AR 4.0.3 schema.
        /// </summary>
        internal static bool Validate(string sourceFile, TextWriter output)
        {
            List<string> messages;
            var isValid = AR40Validator.Validate(sourceFile, out messages);
            foreach (var message in messages)
            {
                output.WriteLine(message);
            }

            output.WriteLine("Validation finished - " + (isValid ? "Successful" : "faulty"));
            return isValid;
        }

        /// <summary>
        /// Gets the element at the specified index in the read-only list.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        public string this[int index] { get { return arguments.Count > 0 ? arguments[index] : null; } }

        #endregion
    }
}
