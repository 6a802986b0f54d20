#pragma warning disable 1591

namespace torneTec.ZalmeRa.ARConverter {
    
    
    /// <summary>
    /// App
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class App : System.Windows.Application {
        
        protected override void OnStartup(System.Windows.StartupEventArgs e) {
            base.OnStartup(e);
            if (CommandLine.Arguments.HasArguments) {
                AttachConsole(ATTACH_PARENT_PROCESS);
                this.Shutdown(CommandLine.Arguments.Run(System.Console.Out));
                return;
            }
            this.StartupUri = new System.Uri("Main/MainWindow.xaml", System.UriKind.RelativeOrAbsolute);
        }
        
        private const int ATTACH_PARENT_PROCESS = -1;
        
        /// <summary>
        /// A windows application has no console of its own; the command line writes to the one it was started from.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int processId);
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.STAThreadAttribute()]
        public static void Main() {
            App app = new App();
            app.Run();
        }
    }
}

#pragma warning restore 1591
