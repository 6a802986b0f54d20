/*
 * Checks files against the 4.0.3 schema file in the application's schema folder through
 * SchemaValidator; ExistsSchemaFile lets callers test for that file first, because loading a
 * missing schema throws.
 */
using System.Collections.Generic;
using System.IO;

namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// Validates files against the AUTOSAR 4.0.3 schema.
    /// </summary>
    public static class AR40Validator
    {
        private const string SchemaFilename = "AUTOSAR_4-0-3.xsd";

        public static bool ExistsSchemaFile { get { return File.Exists(SchemaValidator.GetSchemaPath(SchemaFilename)); } }

        public static bool Validate(string filename, out List<string> messages)
        {
            return SchemaValidator.Validate(SchemaFilename, filename, out messages);
        }
    }
}
