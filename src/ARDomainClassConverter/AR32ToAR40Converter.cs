/*
 * Converts one AUTOSAR 3.2.1 file into a 4.0.3 file. Convert loads the source named in the
 * settings and rebuilds the whole tree through the recursive ConvertElement. It then adds the xsi
 * declaration and the 4.0.3 schemaLocation to the new root and saves it to the target. Any
 * exception on the way, from loading, converting or saving, becomes a failed CheckResult naming
 * both files. Saving is the last step, so a file that fails to load or convert leaves no target
 * written.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// Writes an AUTOSAR 3.2.1 file as AUTOSAR 4.0.3: every element moves into the 4.0 namespace,
    /// and the package containers TOP-LEVEL-PACKAGES and SUB-PACKAGES become AR-PACKAGES.
    /// </summary>
    public class AR32ToAR40Converter : IAutosarConverter
    {
        #region Constants

        public const string SourceNamespace = "http://autosar.org/3.2.1";
        public const string TargetNamespace = "http://autosar.org/schema/r4.0";
        /// <summary>
        /// Namespace and schema file are joined by a space, the pair form that xsi:schemaLocation
        /// takes.
        /// </summary>
        private const string TargetSchemaLocation = TargetNamespace + " AUTOSAR_4-0-3.xsd";

        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        #endregion

        #region Variables

        private readonly IAutosarConverterSettings settings;

        #endregion

        #region Constructor

        public AR32ToAR40Converter(IAutosarConverterSettings settings)
        {
            this.settings = settings;
        }

        #endregion

        #region Method

        public CheckResult Convert()
        {
            try
            {
                var source = XDocument.Load(settings.SourceFilename);
                var root = ConvertElement(source.Root);
                // Declaring the xsi prefix on the root makes the saved file write
                // xsi:schemaLocation rather than a generated prefix.
                root.SetAttributeValue(XNamespace.Xmlns + "xsi", Xsi.NamespaceName);
                root.SetAttributeValue(Xsi + "schemaLocation", TargetSchemaLocation);
                new XDocument(new XDeclaration("1.0", "UTF-8", null), root).Save(settings.TargetFilename);
                return CheckResult.Successful;
            }
            catch (Exception exception)
            {
                return CheckResult.Create(exception, string.Format("Cannot convert '{0}' to '{1}'.", settings.SourceFilename, settings.TargetFilename));
            }
        }

        private static XElement ConvertElement(XElement element)
        {
            var name = element.Name.LocalName;
            // Only these two container names change; AR-PACKAGE and every other element keeps its
            // local name and only moves namespace, so SUB-PACKAGES becomes {r4.0}AR-PACKAGES and
            // AR-PACKAGE becomes {r4.0}AR-PACKAGE.
            if (name == "TOP-LEVEL-PACKAGES" || name == "SUB-PACKAGES")
            {
                name = "AR-PACKAGES";
            }

            // Namespace declarations of the source are left behind; the target declares its own.
            var attributes = element.Attributes().Where(attribute => !attribute.IsNamespaceDeclaration && attribute.Name != Xsi + "schemaLocation");
            var converted = new XElement(XName.Get(name, TargetNamespace), attributes);
            foreach (var node in element.Nodes())
            {
                var child = node as XElement;
                // Child elements are converted recursively; text, comments and other nodes are
                // added as they are.
                converted.Add(child != null ? ConvertElement(child) : node);
            }

            return converted;
        }

        #endregion
    }
}
