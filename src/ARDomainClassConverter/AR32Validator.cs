/*
 * Checks files against the 3.2.1 schema file in the application's schema folder through
 * SchemaValidator; ExistsSchemaFile lets callers test for that file first, because loading a
 * missing schema throws.
 */
using System.Collections.Generic;
using System.IO;

namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// Validates files against the AUTOSAR 3.2.1 schema.
    /// </summary>
    public static class AR32Validator
    {
        private const string SchemaFilename = "autosar_3-2-1.xsd";

        public static bool ExistsSchemaFile { get { return File.Exists(SchemaValidator.GetSchemaPath(SchemaFilename)); } }

        public static bool Validate(string filename, out List<string> messages)
        {
            return SchemaValidator.Validate(SchemaFilename, filename, out messages);
        }
    }
}
