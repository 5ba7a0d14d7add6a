namespace SaveCheckedNodes {
  using System.Diagnostics;
  
  /// <summary>
  /// Application that starts with Window1.
  /// </summary>
  public partial class App : System.Windows.Application {
    
    /// <summary>
    /// InitializeComponent
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public void InitializeComponent() {
      this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
    }
    
    /// <summary>
    /// Application Entry Point.
    /// </summary>
    [System.STAThreadAttribute()]
    [System.Diagnostics.DebuggerNonUserCode()]
    public static void Main() {
      // InitializeComponent sets StartupUri so that Run opens Window1, and Run returns only when
      // the application shuts down.
      SaveCheckedNodes.App app = new SaveCheckedNodes.App();
      app.InitializeComponent();
      app.Run();
    }
  }
}
