/*
 * Checks MainWindowViewModel's list handling and simple commands without running a conversion. It
 * covers item numbering, target naming and the status text as files and folders are added, removed
 * and cleared. It also checks the exit event, the validation switches set by the schema files, and
 * the About box opened by its command.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace torneTec.ZalmeRa.ARConverter.Tests
{
    public class MainWindowViewModelTests
    {
        [Fact]
        public void AddingFolderAndFilesNumbersItemsOnFromTheCount()
        {
            var folder = Samples.NewFolder();
            var first = Samples.Write(folder, "a.arxml", Samples.AR32("A"));
            var second = Samples.Write(folder, "b.arxml", Samples.AR32("B"));
            Samples.Write(folder, "notes.txt", "no AUTOSAR file");
            var single = Samples.Write(Samples.NewFolder(), "c.arxml", Samples.AR32("C"));
            var viewModel = new MainWindowViewModel();

            // Adding a folder takes only its .arxml files, so notes.txt is skipped and two items
            // are added.
            viewModel.CreateAddConvertItems(new[] { folder });
            Assert.Equal("2 files added.", viewModel.ListStatus);
            // The names are sorted, so the order in which the folder is listed does not matter.
            Assert.Equal(new[] { first, second }, viewModel.ConverterItems.Select(item => item.SourceFilename).OrderBy(name => name));

            viewModel.CreateAddConvertItems(new[] { single });
            // New items are numbered on from the current count, so the single file added after two
            // items gets Id 2.
            Assert.Equal(new[] { 0, 1, 2 }, viewModel.ConverterItems.Select(item => item.Id));
            Assert.Equal(single, viewModel.ConverterItems[2].SourceFilename);
            // The target sits in the source's folder, with "_ARConverter" inserted before the
            // extension.
            Assert.Equal(Path.Combine(Path.GetDirectoryName(single), "c_ARConverter.arxml"), viewModel.ConverterItems[2].TargetFilename);
            Assert.Equal("3 files added.", viewModel.ListStatus);

            var withoutExtension = Samples.Write(folder, "d", Samples.AR32("D"));
            viewModel.CreateAddConvertItems(new[] { withoutExtension });
            // A source without an extension simply gets "_ARConverter" appended.
            Assert.Equal(withoutExtension + "_ARConverter", viewModel.ConverterItems[3].TargetFilename);
        }

        [Fact]
        public void RemoveNeedsASelectionAndClearEmptiesTheList()
        {
            var folder = Samples.NewFolder();
            var viewModel = new MainWindowViewModel();
            // Items are added whatever the file content, here the non-XML text "x".
            viewModel.CreateAddConvertItems(new[] { Samples.Write(folder, "a.arxml", "x"), Samples.Write(folder, "b.arxml", "x") });

            // Remove stays disabled until an item is selected.
            Assert.False(viewModel.CommandRemove.CanExecute(null));
            viewModel.SelectedItem = viewModel.ConverterItems[0];
            viewModel.CommandRemove.Execute(null);
            // The remaining item keeps Id 1; removing does not renumber.
            Assert.Equal(1, viewModel.ConverterItems.Single().Id);
            Assert.Equal("1 file added.", viewModel.ListStatus);

            Assert.True(viewModel.CommandClear.CanExecute(null));
            viewModel.CommandClear.Execute(null);
            Assert.Empty(viewModel.ConverterItems);
            // The status uses the singular "file" for both 0 and 1.
            Assert.Equal("0 file added.", viewModel.ListStatus);
            Assert.False(viewModel.CommandClear.CanExecute(null));
        }

        [Fact]
        public void ExitRaisesRequestExit()
        {
            var viewModel = new MainWindowViewModel();
            var raised = 0;
            // Counting the raises also shows that Exit raises RequestExit exactly once.
            viewModel.RequestExit += (sender, e) => raised++;

            viewModel.CommandExit.Execute(null);

            Assert.Equal(1, raised);
        }

        [Fact]
        public void ValidationIsEnabledByTheSchemasBesideTheExecutable()
        {
            var viewModel = new MainWindowViewModel();

            // These pass only when both schema files are present in the application's schema
            // folder.
            Assert.True(viewModel.CanValidateAR32);
            Assert.True(viewModel.CanValidateAR40);
            Assert.True(viewModel.CanValidate);
        }

        [Fact]
        public void AboutBoxShowsTheAssemblyValuesAndClosesWithOk()
        {
            AboutBoxDialog shown = null;
            // The timer is started before Execute, so its ticks, run by this thread's message loop
            // while the dialog is open, can find the dialog and close it with OK.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                shown = Application.OpenForms.OfType<AboutBoxDialog>().FirstOrDefault();
                if (shown != null)
                {
                    // Stopping first keeps a later tick from clicking a second time.
                    timer.Stop();
                    ((Button) shown.AcceptButton).PerformClick();
                }
            };
            timer.Start();

            new MainWindowViewModel().CommandAbout.Execute(null);

            Assert.NotNull(shown);
            Assert.Equal("About ARConverter", shown.Text);
            // Collects the text of every control, so each attribute can be found whichever control
            // shows it.
            var texts = shown.Controls.Cast<Control>().Select(control => control.Text).ToList();
            var attributes = ApplicationAssembly.Attributes;
            Assert.Contains(attributes.Product, texts);
            Assert.Contains("Version " + attributes.Version, texts);
            Assert.Contains(attributes.Copyright, texts);
            Assert.Contains(attributes.Company, texts);
            Assert.Contains(attributes.Description, texts);
            // The product name is pinned, so a change to the assembly attributes shows up here.
            Assert.Equal("ZalmeRa ARConverter", attributes.Product);
            Assert.NotNull(shown.Controls.OfType<PictureBox>().Single().Image);
        }
    }
}
