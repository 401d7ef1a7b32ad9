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
            // Streams, Einstellungen, Sprachen und Plugins liegen im Programmordner, auch wenn der
            // Player aus einem anderen Arbeitsverzeichnis (Autostart, Verknüpfung) gestartet wird.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

            // InitializeComponent loads Application.xaml, whose StartupUri makes Run open
            // MainWindow.xaml.
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
