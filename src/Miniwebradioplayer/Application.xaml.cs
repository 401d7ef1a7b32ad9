using System;
using System.Windows;

namespace Miniwebradioplayer
{
    /// <summary>
    /// App-Klasse
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Startpunkt der App
        /// </summary>
        [STAThread()]
        public static void Main()
        {
            // InitializeComponent loads Application.xaml, whose StartupUri makes Run open
            // MainWindow.xaml.
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
