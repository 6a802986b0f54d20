/*
 * Code-behind of the main window. It takes the view model from the window's DataContext and closes
 * the window when that view model raises RequestExit. Dropped files are passed to the view model,
 * dragging files over the list brings the window to the front, and the log view is scrolled to its
 * end on every binding update.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace torneTec.ZalmeRa.ARConverter
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
        #region private members

        private readonly MainWindowViewModel dataContext;

        #endregion

        #region ctor

        public MainWindow()
        {
			InitializeComponent();
            // Read after InitializeComponent, because the DataContext comes from the loaded
            // markup. Any other type would make this cast throw.
            this.dataContext = (MainWindowViewModel)this.DataContext;
            // register to RequestExit event
            EventHandler handler = null;
            // The handler removes itself before closing, so it runs at most once and the view
            // model's event no longer holds on to the window.
            handler = (s, e) =>
                {
                    dataContext.RequestExit -= handler;
                    this.Close();
                };
            dataContext.RequestExit += handler;
        }

        #endregion

        #region MainWindow events

        void OnDropListView(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Dropped entries may be folders; CreateAddConvertItems expands them into their
                // files.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                this.dataContext.CreateAddConvertItems(files);

                // workaround to see the items
                this.arFileList.Focus();
            }
        }

        void OnDragOverListView(object sender, DragEventArgs e)
        {
            // Copy is offered only for file drops, so other dragged data shows the "no drop"
            // cursor.
            e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // bring the window to the front,
                // helpful if we drag files on ZalmeRa Main window
                this.Activate();
            }
        }

        private void OnTargetUpdatedLogging(object sender, DataTransferEventArgs e)
        {
            // Runs whenever a bound target is updated, so the newest log lines stay in view.
            this.logScrollViewer.ScrollToEnd();
        }

        #endregion
    }
}
