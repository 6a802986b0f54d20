using System;
using System.IO;
using System.Threading;
using System.Windows.Input;
using Xunit;

// FileHelper gathers files in one static list, so the view models are not used in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.ZalmeRa.ARConverter.Tests
{
    /// <summary>
    /// Files made for the tests in a temporary folder, and a wait for the log's closing line.
    /// </summary>
    internal static class Samples
    {
        internal static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ARConverter.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static string Write(string folder, string name, string content)
        {
            var file = Path.Combine(folder, name);
            File.WriteAllText(file, content);
            return file;
        }

        internal static string AR32(string shortName)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
                + "<AUTOSAR xmlns=\"http://autosar.org/3.2.1\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://autosar.org/3.2.1 autosar_3-2-1.xsd\">\n"
                + "  <TOP-LEVEL-PACKAGES>\n    <AR-PACKAGE>\n      <SHORT-NAME>" + shortName + "</SHORT-NAME>\n"
                + "      <ELEMENTS><APPLICATION-SOFTWARE-COMPONENT-TYPE UUID=\"42\"><SHORT-NAME>Swc</SHORT-NAME></APPLICATION-SOFTWARE-COMPONENT-TYPE></ELEMENTS>\n"
                + "      <SUB-PACKAGES><AR-PACKAGE><SHORT-NAME>Sub</SHORT-NAME></AR-PACKAGE></SUB-PACKAGES>\n"
                + "    </AR-PACKAGE>\n  </TOP-LEVEL-PACKAGES>\n</AUTOSAR>\n";
        }

        internal static string AR40(string shortName)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
                + "<AUTOSAR xmlns=\"http://autosar.org/schema/r4.0\">\n"
                + "  <AR-PACKAGES>\n    <AR-PACKAGE>\n      <SHORT-NAME>" + shortName + "</SHORT-NAME>\n"
                + "    </AR-PACKAGE>\n  </AR-PACKAGES>\n</AUTOSAR>\n";
        }

        /// <summary>
        /// Executes the command on a cleared log and returns the log once it holds the closing
        /// line and the blank line the managers write after it.
        /// </summary>
        internal static string ExecuteAndWait(MainWindowViewModel viewModel, ICommand command, string closingLine)
        {
            viewModel.LogText = string.Empty;
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            for (var i = 0; i < 200; i++)
            {
                var log = viewModel.LogText;
                if (log.Contains(closingLine) && log.EndsWith(Environment.NewLine))
                {
                    return log;
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("No closing line in the log: " + viewModel.LogText);
        }
    }
}
