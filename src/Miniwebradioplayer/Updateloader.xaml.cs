/*
 * Drives the update window. On load it sets its captions from Texte and fetches a version string
 * asynchronously to show. The update button fetches a text whose content is the download address,
 * accepts it only if it is an absolute https address, then downloads the file while the progress
 * bar follows. Wurde_Abgebrochen stays true unless that download finishes without error or
 * cancellation, so the opener can check it after the window closes.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;
using Miniwebradioplayer.Sprachverwaltung;

namespace Miniwebradioplayer
{
    public partial class Updateloader : Window
    {
        private const string Textdateilink_zu_updatelink = "https://downloads.example/Programmupdates/Updater_DL_Link.txt";
        private const string Versionsnummer_Downloadlink = "http://downloads.example/Programmupdates/MiniWebPlayer.txt";

        public bool Wurde_Abgebrochen = true; // bis das Update ganz geladen ist
        private Version Versionsnummer;
        private WebClient Versionsnummer_WebClient;
        private WebClient Updateexeloader;

        public Updateloader()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Texte_setzen();
            Versionsnummer_WebClient = new WebClient();
            Versionsnummer_WebClient.DownloadStringCompleted += Versionsnummer_WebClient_DownloadStringCompleted;
            Versionsnummer_WebClient.DownloadStringAsync(new Uri(Versionsnummer_Downloadlink));
        }

        private void Versionsnummer_WebClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // Reading e.Result throws when the download failed, and new Version throws on text
                // such as "abc". Both cases land in the catch and show the error text instead of a
                // number.
                Versionsnummer = new Version(e.Result);
                Neue_Versionsnummer_Label.Content = Versionsnummer;
            }
            catch
            {
                Neue_Versionsnummer_Label.Content = Texte.Updateloader.Error;
            }
        }

        private void Updaten_Button_Click(object sender, RoutedEventArgs e)
        {
            WebClient textdatei_WebClient = new WebClient();
            textdatei_WebClient.DownloadStringCompleted += textdatei_WebClient_DownloadStringCompleted;
            textdatei_WebClient.DownloadStringAsync(new Uri(Textdateilink_zu_updatelink));
        }

        private void textdatei_WebClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Das Update wird nur verschlüsselt über https geladen
            Uri Updatelink;
            // The short-circuit order matters, because e.Result throws once Error is set or the
            // download was cancelled.
            if (e.Error != null || e.Cancelled || !Uri.TryCreate(e.Result, UriKind.Absolute, out Updatelink) || Updatelink.Scheme != Uri.UriSchemeHttps)
            {
                Neue_Versionsnummer_Label.Content = Texte.Updateloader.Error;
                return;
            }

            Updateexeloader = new WebClient();
            Updateexeloader.DownloadFileCompleted += Updateexeloader_DownloadFileCompleted;
            Updateexeloader.DownloadProgressChanged += Updateexeloader_DownloadProgressChanged;
            // The target is a relative file name, so it is written to the current directory.
            Updateexeloader.DownloadFileAsync(Updatelink, MainWindow.Update_exe_Name);
        }

        private void Updateexeloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            Fortschritt_progressbar.Value = e.ProgressPercentage;
        }

        private void Updateexeloader_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A download stopped by Abbrechen_Button_Click also arrives here with Cancelled set
            // and leaves Wurde_Abgebrochen true.
            if (e.Error != null || e.Cancelled)
            {
                Neue_Versionsnummer_Label.Content = Texte.Updateloader.Error;
                return;
            }

            // This is the only place that sets the flag to false; it comes right before Close so
            // the opener reads the final value.
            Wurde_Abgebrochen = false;
            Close();
        }

        private void Abbrechen_Button_Click(object sender, RoutedEventArgs e)
        {
            Wurde_Abgebrochen = true;
            // Updateexeloader is null until the update address has been received, so cancelling
            // before then only closes the window.
            if (Updateexeloader != null)
            {
                Updateexeloader.CancelAsync();
            }
            Close();
        }

        /// <summary>
        /// Captions come from the Texte values current when the window loads; Lädt stays in the
        /// version label until the version download completes.
        /// </summary>
        private void Texte_setzen()
        {
            Title = Texte.Updateloader.Titel;
            Updaten_Button.Content = Texte.Updateloader.Updaten;
            Abbrechen_Button.Content = Texte.Updateloader.Abbrechen;
            Neue_version_label.Content = Texte.Updateloader.Neue_Version;
            Neue_Versionsnummer_Label.Content = Texte.Updateloader.Lädt;
        }
    }
}
