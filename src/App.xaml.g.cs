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
                return;
            }
            this.StartupUri = new System.Uri("Main/MainWindow.xaml", System.UriKind.RelativeOrAbsolute);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.STAThreadAttribute()]
        public static void Main() {
            App app = new App();
            app.Run();
        }
    }
}

#pragma warning restore 1591
