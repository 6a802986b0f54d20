using System.Xml;

namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// Chooses the converter for a source file from the namespace of its AUTOSAR root element.
    /// </summary>
    public static class AutosarConverterFactory
    {
        #region Enums

        public enum SchemaToSchemaTypes
        {
            Unknown,
            AR321ToAR403
        }

        #endregion

        #region Method

        /// <summary>
        /// Hands out a converter when the source file is an AUTOSAR 3.2.1 file; any other file
        /// leaves the settings Unknown and returns false.
        /// </summary>
        public static bool TryGetConverter(out IAutosarConverter converter, IAutosarConverterSettings settings)
        {
            converter = null;

            if (IsRootElement(settings.SourceFilename, AR32ToAR40Converter.SourceNamespace))
            {
                settings.SchemaToSchemaTypes = SchemaToSchemaTypes.AR321ToAR403;
                converter = new AR32ToAR40Converter(settings);
            }

            return converter != null;
        }

        private static bool IsRootElement(string filename, string namespaceUri)
        {
            try
            {
                using (var reader = XmlReader.Create(filename))
                {
                    reader.MoveToContent();
                    return reader.LocalName == "AUTOSAR" && reader.NamespaceURI == namespaceUri;
                }
            }
            catch (XmlException)
            {
                return false;
            }
        }

        #endregion
    }
}
