/*
 * Validates an XML file by reading it to the end through a schema-validating XmlReader. Every
 * validation event and any parse exception is collected as a formatted line, and the result is
 * true only when nothing was reported.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using torneTec.ZalmeRa.ARConverter;

namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// Validates files against one schema file of the application's schema folder; every error and
    /// every warning is reported with its line and position.
    /// </summary>
    internal static class SchemaValidator
    {
        internal static string GetSchemaPath(string schemaFilename)
        {
            return Path.Combine(ApplicationEnvironment.SchemaFolder, schemaFilename);
        }

        internal static bool Validate(string schemaFilename, string filename, out List<string> messages)
        {
            var reported = new List<string>();
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            // Without this flag, warnings such as an element the schema does not declare would
            // never reach the handler.
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            // The schema is added outside the try, so a missing or unreadable schema file throws
            // to the caller instead of becoming a message.
            settings.Schemas.Add(null, GetSchemaPath(schemaFilename));
            settings.ValidationEventHandler += (sender, e) =>
                reported.Add(Format(e.Severity.ToString(), e.Exception.LineNumber, e.Exception.LinePosition, e.Message));

            try
            {
                using (var reader = XmlReader.Create(filename, settings))
                {
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (XmlException exception)
            {
                // A malformed file stops reading at its first parse error, which is reported as an
                // Error at the parser's line and position.
                reported.Add(Format("Error", exception.LineNumber, exception.LinePosition, exception.Message));
            }

            messages = reported;
            // Warnings count as well, so a file with only warnings still returns false.
            return reported.Count == 0;
        }

        private static string Format(string severity, int line, int position, string message)
        {
            return string.Format("{0} (line {1}, position {2}): {3}", severity, line, position, message);
        }
    }
}
