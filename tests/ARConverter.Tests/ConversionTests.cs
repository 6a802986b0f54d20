/*
 * Drives conversion and validation through MainWindowViewModel's commands and also calls the
 * validators, the factory and the converter directly. Each test writes its sample files into a
 * fresh temporary folder. Samples.ExecuteAndWait runs a command on a cleared log and waits for its
 * closing line, and the test then checks that log together with the items' states and the written
 * files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.ZalmeRa.ARDomainClassConverter;
using Xunit;

namespace torneTec.ZalmeRa.ARConverter.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// Target namespace of the 4.0.3 output, used to build the expected element names.
        /// </summary>
        private static readonly XNamespace R40 = "http://autosar.org/schema/r4.0";

        [Fact]
        public void StartConversionWritesAR403TargetsAndTheSummary()
        {
            var folder = Samples.NewFolder();
            var viewModel = new MainWindowViewModel();
            viewModel.CreateAddConvertItems(new[]
            {
                Samples.Write(folder, "first.arxml", Samples.AR32("First")),
                Samples.Write(folder, "second.arxml", Samples.AR32("Second")),
                Samples.Write(folder, "other.arxml", "<Other />")
            });

            // The log is cleared first, so it holds only this run's lines.
            var log = Samples.ExecuteAndWait(viewModel, viewModel.CommandStart, "Conversion finished.");

            // Newlines are swapped for the platform's, so the expected summary matches on any
            // system; three files are counted, none of them failed and two successful.
            Assert.Contains("3 files converted:\r\n- 0 file failed\r\n- 2 files successfully\r\nConversion finished.".Replace("\r\n", System.Environment.NewLine), log);
            // The bracketed number is the item's Id, here 2 for the third file added.
            Assert.Contains("[2] finished conversion of '" + viewModel.ConverterItems[2].SourceFilename + "'", log);
            Assert.True(viewModel.ConverterItems[0].IsSuccessfull && viewModel.ConverterItems[1].IsSuccessfull);
            Assert.True(viewModel.ConverterItems[2].IsFailed);
            // The non-AUTOSAR file gets no converter and therefore no target file.
            Assert.False(File.Exists(viewModel.ConverterItems[2].TargetFilename));
            Assert.Equal(AutosarConverterFactory.SchemaToSchemaTypes.AR321ToAR403, viewModel.ConverterItems[0].SchemaToSchemaTypes);

            // The target is named after the source, "first.arxml" giving "first_ARConverter.arxml"
            // beside it.
            var target = XDocument.Load(Path.Combine(folder, "first_ARConverter.arxml")).Root;
            Assert.Equal(R40 + "AUTOSAR", target.Name);
            Assert.Equal("http://autosar.org/schema/r4.0 AUTOSAR_4-0-3.xsd", (string) target.Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "schemaLocation"));
            // The outer AR-PACKAGES comes from TOP-LEVEL-PACKAGES and the inner one from
            // SUB-PACKAGES.
            var package = target.Element(R40 + "AR-PACKAGES").Element(R40 + "AR-PACKAGE");
            Assert.Equal("Sub", package.Element(R40 + "AR-PACKAGES").Element(R40 + "AR-PACKAGE").Element(R40 + "SHORT-NAME").Value);
            // Attributes are carried over unchanged, so the UUID of 42 survives.
            Assert.Equal("42", (string) package.Element(R40 + "ELEMENTS").Element(R40 + "APPLICATION-SOFTWARE-COMPONENT-TYPE").Attribute("UUID"));
            List<string> messages;
            // The schema messages become the assertion text, so a failure shows why the target was
            // rejected.
            Assert.True(AR40Validator.Validate(viewModel.ConverterItems[1].TargetFilename, out messages), string.Join("\n", messages));

            viewModel.SelectedItem = viewModel.ConverterItems[1];
            log = Samples.ExecuteAndWait(viewModel, viewModel.CommandValidateTarget, "Validation finished");
            Assert.Contains("Validation finished - Successful", log);
        }

        [Fact]
        public void ValidationCommandsReportTheSchemaResult()
        {
            var folder = Samples.NewFolder();
            var viewModel = new MainWindowViewModel();
            viewModel.CreateAddConvertItems(new[]
            {
                Samples.Write(folder, "source.arxml", Samples.AR32("Source")),
                Samples.Write(folder, "faulty.arxml", Samples.AR32("1Faulty")),
                Samples.Write(folder, "r40.arxml", Samples.AR40("Release4"))
            });

            viewModel.SelectedItem = viewModel.ConverterItems[0];
            var log = Samples.ExecuteAndWait(viewModel, viewModel.CommandValidateSource, "Validation finished");
            Assert.Contains("Validation finished - Successful", log);
            Assert.True(viewModel.SelectedItem.IsSuccessfull);

            // Item 0 was not converted in this test, so validating its target reports the missing
            // file.
            log = Samples.ExecuteAndWait(viewModel, viewModel.CommandValidateTarget, "Validation finished");
            Assert.Contains("Validation finished - faulty" + System.Environment.NewLine + "Missing target file!", log);

            viewModel.SelectedItem = viewModel.ConverterItems[1];
            log = Samples.ExecuteAndWait(viewModel, viewModel.CommandValidateSource, "Validation finished");
            Assert.Contains("Error (line 5, position", log);
            Assert.Contains("1Faulty", log);
            Assert.Contains("Validation finished - faulty", log);
            Assert.True(viewModel.SelectedItem.IsFailed);

            viewModel.SelectedItem = viewModel.ConverterItems[2];
            log = Samples.ExecuteAndWait(viewModel, viewModel.CommandValidateAR403, "Validation finished");
            Assert.Contains("Validation finished - Successful", log);

            viewModel.SelectedItem = viewModel.ConverterItems[0];
            log = Samples.ExecuteAndWait(viewModel, viewModel.CommandValidateAR403, "Validation finished");
            Assert.Contains("Warning (line 2, position", log);
            Assert.Contains("Validation finished - faulty", log);
        }

        [Fact]
        public void ValidatorsReportAMalformedFileWithItsPlace()
        {
            var folder = Samples.NewFolder();
            List<string> messages;

            // The root is never closed, so the parse error is caught and becomes the single
            // message.
            Assert.False(AR32Validator.Validate(Samples.Write(folder, "broken.arxml", "<AUTOSAR xmlns=\"http://autosar.org/3.2.1\">"), out messages));
            Assert.StartsWith("Error (line 1, position", messages.Single());
        }

        [Fact]
        public void OnlyAR321FilesAreHandedAConverterThatReportsItsFailure()
        {
            var folder = Samples.NewFolder();
            IAutosarConverter converter;

            var release4 = AutosarConverterData.Create(0, Samples.Write(folder, "r40.arxml", Samples.AR40("Release4")));
            Assert.False(AutosarConverterFactory.TryGetConverter(out converter, release4));
            Assert.Equal(AutosarConverterFactory.SchemaToSchemaTypes.Unknown, release4.SchemaToSchemaTypes);

            // Text that is not XML makes the root check fail, and no converter is handed out.
            Assert.False(AutosarConverterFactory.TryGetConverter(out converter, AutosarConverterData.Create(1, Samples.Write(folder, "text.arxml", "no XML"))));

            // The root start tag is readable, so the factory accepts the file even though the full
            // load later fails.
            var truncated = AutosarConverterData.Create(2, Samples.Write(folder, "truncated.arxml", "<AUTOSAR xmlns=\"http://autosar.org/3.2.1\"><TOP-LEVEL-PACKAGES>"));
            Assert.True(AutosarConverterFactory.TryGetConverter(out converter, truncated));
            var result = converter.Convert();
            Assert.False(result);
            Assert.IsAssignableFrom<System.Xml.XmlException>(result.Exception);
            Assert.Contains(truncated.TargetFilename, result.CustomMessage);
            // Loading fails before the save, so no target file is written.
            Assert.False(File.Exists(truncated.TargetFilename));
        }
    }
}
