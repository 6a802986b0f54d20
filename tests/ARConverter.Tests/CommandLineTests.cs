/*
 * Checks CommandLine's Convert and Validate by giving them file names and a StringWriter in place
 * of the console, then reading both the written text and the returned flag.
 */
using System.IO;
using Xunit;

namespace torneTec.ZalmeRa.ARConverter.Tests
{
    /// <summary>
    /// CommandLine reads the process's own arguments, so the parts that its run hands them to are
    /// tested here.
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void ConvertWritesTheTargetOrTellsWhyNot()
        {
            var folder = Samples.NewFolder();
            var source = Samples.Write(folder, "source.arxml", Samples.AR32("Source"));
            var target = Path.Combine(folder, "given.arxml");
            var output = new StringWriter();

            Assert.True(CommandLine.Convert(source, target, output));
            Assert.Contains("converted to '" + target + "'", output.ToString());
            // The freshly converted target is expected to pass validation.
            Assert.True(CommandLine.Validate(target, output));

            output = new StringWriter();
            // A 4.0 file is refused before any conversion, and the reason is printed.
            Assert.False(CommandLine.Convert(Samples.Write(folder, "r40.arxml", Samples.AR40("Release4")), target, output));
            Assert.Contains("is no AUTOSAR 3.2.1 file.", output.ToString());

            output = new StringWriter();
            // A target inside a folder that does not exist makes the save fail, and the
            // converter's "Cannot convert" message is printed.
            Assert.False(CommandLine.Convert(source, Path.Combine(folder, "missing", "target.arxml"), output));
            Assert.Contains("Cannot convert '" + source + "'", output.ToString());
        }

        [Fact]
        public void ValidatePrintsTheMessagesAndTheResult()
        {
            var folder = Samples.NewFolder();
            var output = new StringWriter();

            Assert.True(CommandLine.Validate(Samples.Write(folder, "valid.arxml", Samples.AR40("Valid")), output));
            Assert.Equal("Validation finished - Successful" + System.Environment.NewLine, output.ToString());

            output = new StringWriter();
            Assert.False(CommandLine.Validate(Samples.Write(folder, "faulty.arxml", Samples.AR40("9Faulty")), output));
            Assert.StartsWith("Error (line 5, position", output.ToString());
            Assert.EndsWith("Validation finished - faulty" + System.Environment.NewLine, output.ToString());
        }
    }
}
