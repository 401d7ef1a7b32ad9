#region Usings

// Standartreferenzen
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using System.Windows.Media.Effects;
using System.Threading;
using System.IO;
using System.Windows.Threading;
using System.Net;

// Un4seen.Bass-Referenzen
using Un4seen.Bass;

// WPF-Referenzen

using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Taskbar;
using Microsoft.WindowsAPICodePack.Shell;

//DLL-References
using ShaderEffectLibrary;
using SyriLor;

//EigeneReferenzen
using Miniwebradioplayer.Playlist;
using Miniwebradioplayer.Properties;
using Miniwebradioplayer.Sprachverwaltung;
using Miniwebradioplayer.AddOnManager;

#endregion

namespace Miniwebradioplayer
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : GlassWindow
    {
        #region Eigenschaften

        /// <summary>
        /// Gets the native window handle that BASS and the taskbar calls need, only when first
        /// asked for. WindowInteropHelper reports zero until the window's native source exists, so
        /// a zero result is not kept and the lookup runs again on the next access.
        /// </summary>
        public System.IntPtr Handle
        {
            get
            {
                if (handle == System.IntPtr.Zero)
                {
                    WindowInteropHelper Help = new WindowInteropHelper(this);
                    handle = Help.Handle;
                }
                return handle;
            }
        }

        #endregion

        #region Klassenvariablen

        /// <summary>
        /// Folder name that Plugins_laden passes to the add-on manager when it searches for
        /// plugins.
        /// </summary>
        private const string Plugin_Ordner = "Plugins";

        private IntPtr handle = IntPtr.Zero;

        /// <summary>
        /// BASS stream handle, where 0 means no stream was created. Every playback, spectrum and
        /// device call below reads this one handle, and Stream_starten replaces it.
        /// </summary>
        private int chan;                                                                 // Stream-Channel

        /// <summary>
        /// Polls every 5 ms after a stream is created and starts playback only once enough data is
        /// buffered.
        /// </summary>
        private DispatcherTimer buffer_Timer;                                              // Wird genutzt, um den Buffer zu testen

        /// <summary>
        /// Created only in MainWindow_Loaded when autostart is on, and null otherwise.
        /// </summary>
        private DispatcherTimer Slow_Volume_up_dispatcher;                                 // Wird verwendet, um die Lautstärke langsam zu erhöhen

        /// <summary>
        /// Fetches the FFT data for the spectrum. Spektrum_FPS_setzen sets its interval, and it is
        /// stopped while the spectrum is switched off.
        /// </summary>
        private DispatcherTimer Spektrum_Werteupdates;

        /// <summary>
        /// Drives the pulsing blur on the error ellipse every 17 ms. A tick does nothing while the
        /// speed field is zero.
        /// </summary>
        private DispatcherTimer Streamfehler_animationstimer;

        /// <summary>
        /// Plugins submenu in the main context menu, replaced each time Plugins_laden finds
        /// plugins.
        /// </summary>
        private MenuItem Plugins_MenuItem;

        private string Ausgewählter_Stream = "";                                           // Die aktuelle Wiedergabeadresse

        /// <summary>
        /// The number is 1-based: stream 1 is playlist entry 0, so every Get_Eintrag call subtracts
        /// one.
        /// </summary>
        private int Ausgewählte_Streamnummer = 1;                                          // Die aktuelle Streamadressennummer

        /// <summary>
        /// 0-based index into Playlists, clamped to the last list in MainWindow_Loaded.
        /// </summary>
        private int aktive_Playlist;                                                       // Die aktuelle Playlistnummer

        private bool Spektrum_aktiv = true;                                                // Zeigt an, ob das Spektrum aktiv ist

        private bool Spektrum_reglerabhängig = true;                                       // Zeigt an, ob das Spektrum niedriger angezeigt werden soll, wenn der Lautstärkeregler nach unten gezogen wird

        private int Spektrum_FPS = 30;                                                     // Die Bilder pro Sekunde des Spektrums sind standardmäßig auf 30

        /// <summary>
        /// Streambutton_rot_setzen sets it, and any call to Streambutton_grün_setzen resets it to
        /// -1 whatever number is passed.
        /// </summary>
        private int Roter_Webstreambutton_Nr = -1;                                         // Die Nummer des roten Streambuttons (wird auf -1 gesetzt, wenn alle grün sind)

        private int BASS_AAC_PLUGIN_HANDLE;                                                // Handle, um zu testen, ob ein Stream aac ist, oder nicht

        private List<Miniwebradioplayer.Playlist.Playlist> Playlists;                      // Die Playlisten-Liste

        /// <summary>
        /// Set once in MainWindow_Loaded. The thumbnail buttons exist only when it is true, which
        /// is why every access to them checks it.
        /// </summary>
        private bool istWin7APIverfügbar = false;                                          // Diese Variable zeigt an, ob die Windows7Image Funktionen verfügbar sind

        /// <summary>
        /// BASS device number. It starts as the default device and changes through the
        /// output-device menu.
        /// </summary>
        private int Aktuelles_Ausgabegerät;                                                // Die ID des aktuellen Ausgabegerätes

        /// <summary>
        /// Set by buffer_Timer_Tick when playback really begins. Slow_Volume_up_dispatcher_Tick
        /// waits for it before raising the volume.
        /// </summary>
        private bool Stream_gestartet = false;                                             // Diese Variable zeigt an, ob ein Stream gestartet wurde

        /// <summary>
        /// Added on each fade tick. It is set to the saved volume divided by 80, so the fade-in
        /// reaches that volume after 80 ticks.
        /// </summary>
        private double Temp_Vol_Additionswert = 1d;                                        // Dieser Wert wird zum Hochregeln der Lautstärke benutzt

        /// <summary>
        /// Target of the fade-in. With autostart the slider starts at 0 and climbs back to this
        /// value.
        /// </summary>
        private double Am_Start_gespeicherte_Lautstärke = 100d;                            // Die Lautstärke, die am Anfang gespeichert wurde

        /// <summary>
        /// Kept so that another request does not open a second editor while this one is visible or
        /// active.
        /// </summary>
        private Webstreameingabefenster webstreamfenster = null;                           // Das Editfenster für die Streams/Playlisten

        private Dateischreiberundleser Speicherdateihandler;                               // Die Instanz, die das Schreiben/Lesen der Speicherdatein übernimmt

        private AddOnManager.AddOnManager addOnManager;                                    // Der AddonManager

        /// <summary>
        /// Pointer handed to BASS as the network user agent in MainWindow_Loaded.
        /// </summary>
        [FixedAddressValueType]
        public IntPtr _myUserAgentPtr;

        /// <summary>
        /// Taskbar thumbnail buttons, created only when istWin7APIverfügbar is true and left null
        /// otherwise.
        /// </summary>
        private ThumbnailToolBarButton PlayPause_ThumbnailToolbarButton;
        private ThumbnailToolBarButton Stream_weiter_ThumbnailToolbarButton;
        private ThumbnailToolBarButton Stream_zurück_ThumbnailToolbarButton;
        private ThumbnailToolBarButton Streamfenster_öffnen_ThumbnailToolbarButton;

        /// <summary>
        /// Current value of the fade-in, advanced by Temp_Vol_Additionswert on each tick.
        /// </summary>
        private double Temp_Vol_animationswert = 0d;

        /// <summary>
        /// Gate for the fade-in. It is set once the stream has started, or right away when
        /// autostart fails, so the volume is restored either way.
        /// </summary>
        private bool Starte_Volanimation = false;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Finds the language files, starts deleting a leftover updater in the background,
        /// registers BASS.NET and creates one empty playlist so the list is never empty before the
        /// saved streams are read. The Loaded handler is attached before InitializeComponent, and
        /// all BASS and settings work waits for that handler.
        /// </summary>
        public MainWindow()
        {
            Sprachlader.Suche_Sprachdateien();

            Check_auf_updateexe();

            // Done in the constructor, before the first BASS call in MainWindow_Loaded.
            Un4seen.Bass.BassNet.Registration("registration@example.com", "BASS_REGISTRATION_KEY");

            Playlists = new List<Miniwebradioplayer.Playlist.Playlist>();

            Playlists.Add(new Miniwebradioplayer.Playlist.Playlist());

            Speicherdateihandler = new Dateischreiberundleser();

            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);

            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Runs the whole start-up once the window exists. It initialises BASS on the window
        /// handle, reads the settings, builds the language, playlist, device and plugin menus,
        /// creates the taskbar buttons and timers, and can start the saved stream with a fade-in.
        /// Order matters: the language handler is attached before the saved language loads, the
        /// timers exist before Spektrum_eigenschaften_übernehmen and Spektrum_FPS_setzen touch
        /// them, and Plugins_laden creates the add-on manager that the spectrum ticks read.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Sprachlader.Sprache_geändert += new Sprachlader.Sprache_geändert_delegate(Texte_übernehmen);

            // Device -1 selects the default output at 44100 Hz, and the window handle is passed as
            // the owner.
            Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, this.Handle);

            BASS_AAC_PLUGIN_HANDLE = Bass.BASS_PluginLoad("BASS Plugins\\bass_aac.dll");

            // Prebuffering is set to 0 so BASS_StreamCreateURL returns without waiting, because
            // buffer_Timer_Tick runs its own buffer check. The playlist option 1 lets a URL that
            // points at a playlist be followed.
            Bass.BASS_SetConfigPtr(BASSConfig.BASS_CONFIG_NET_AGENT, _myUserAgentPtr);
            Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_NET_PREBUF, 0);
            Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_NET_PLAYLIST, 1);

            // The device BASS reports as default is selected explicitly, and it also decides the
            // checked entry in the device menu.
            Aktuelles_Ausgabegerät = this.Get_Standart_Ausgabegerät();
            Bass.BASS_SetDevice(Aktuelles_Ausgabegerät);

            Dateischreiberundleser.Einstellungen einstellungen = Speicherdateihandler.Einstellungen_lesen();

            string Sprache_in_Einstellungen = einstellungen.Sprache;

            // An empty or null language setting falls back to English.
            if (Sprache_in_Einstellungen == "" || Sprache_in_Einstellungen == null)
            {
                Sprache_in_Einstellungen = "English";
            }

            MenuItem tempmenuitem;

            // Each language file becomes a menu entry whose header is the file object itself. The
            // entry whose name matches the saved language is loaded right away.
            foreach (Miniwebradioplayer.Sprachverwaltung.Sprachdatei Datei in Sprachlader.Sprachdateien)
            {
                tempmenuitem = new MenuItem();
                tempmenuitem.Header = Datei;
                tempmenuitem.Click += new RoutedEventHandler(Sprachmenuitem_Click);
                this.Sprachen_MenuItem.Items.Add(tempmenuitem);

                if (Datei.Name == Sprache_in_Einstellungen)
                {
                    Sprachlader.Lade_Sprachdatei(Datei);
                }
            }

            // Thumbnailbuttons für die Taskbar deklarieren
            #region Thumbnailbuttons

            istWin7APIverfügbar = TaskbarManager.IsPlatformSupported;

            // Settings are saved in MainWindow_Closing, attached here.
            Closing += new CancelEventHandler(MainWindow_Closing);

            // The four buttons go onto the taskbar thumbnail in the order back, play/pause, next,
            // open stream window.
            if (istWin7APIverfügbar)
            {
                Stream_zurück_ThumbnailToolbarButton = new ThumbnailToolBarButton(Properties.Resources.Zurück_16x16, "");
                Stream_zurück_ThumbnailToolbarButton.Click += new EventHandler<ThumbnailButtonClickedEventArgs>(Stream_zurück_ThumbnailToolbarButton_Click);

                PlayPause_ThumbnailToolbarButton = new ThumbnailToolBarButton(Properties.Resources.Play_16x16, Texte.Thumbnail.Play);
                PlayPause_ThumbnailToolbarButton.Click += new EventHandler<ThumbnailButtonClickedEventArgs>(PlayPause_ThumbnailToolbarButton_Click);

                Stream_weiter_ThumbnailToolbarButton = new ThumbnailToolBarButton(Properties.Resources.Weiter_16x16, "");
                Stream_weiter_ThumbnailToolbarButton.Click += new EventHandler<ThumbnailButtonClickedEventArgs>(Stream_weiter_ThumbnailToolbarButton_Click);

                Streamfenster_öffnen_ThumbnailToolbarButton = new ThumbnailToolBarButton(Properties.Resources.Streamliste_16x16, Texte.Thumbnail.Streamfenster);
                Streamfenster_öffnen_ThumbnailToolbarButton.Click += new EventHandler<ThumbnailButtonClickedEventArgs>(Streamfenster_öffnen_ThumbnailToolbarButton_Click);

                TaskbarManager.Instance.ThumbnailToolBars.AddButtons(this.Handle, Stream_zurück_ThumbnailToolbarButton, PlayPause_ThumbnailToolbarButton, Stream_weiter_ThumbnailToolbarButton, Streamfenster_öffnen_ThumbnailToolbarButton);
            }

            #endregion

            // The saved playlists replace the placeholder from the constructor. Stream_Wechseln
            // here uses stream 1 of playlist 0, and since nothing is playing yet it only records
            // the address.
            Playlists = Speicherdateihandler.Streams_auslesen();
            Ausgewählte_Streamnummer = 1;
            Anzeigelämpchen_aktualisieren();
            Stream_Wechseln();

            // Created disabled; Stream_starten enables it once a stream exists.
            buffer_Timer = new DispatcherTimer();
            buffer_Timer.Interval = TimeSpan.FromMilliseconds(5);
            buffer_Timer.IsEnabled = false;
            buffer_Timer.Tick += new EventHandler(buffer_Timer_Tick);

            this.Spektrum_Werteupdates = new DispatcherTimer();
            this.Spektrum_Werteupdates.Interval = TimeSpan.FromMilliseconds(100);
            this.Spektrum_Werteupdates.IsEnabled = true;
            this.Spektrum_Werteupdates.Tick += new EventHandler(Spektrum_Werteupdates_Tick);

            // First call, with the default Spektrum_aktiv of true. It runs again below after the
            // saved setting is applied.
            Spektrum_eigenschaften_übernehmen();

            this.Streamfehler_animationstimer = new DispatcherTimer();
            this.Streamfehler_animationstimer.Interval = TimeSpan.FromMilliseconds(17);
            this.Streamfehler_animationstimer.IsEnabled = true;
            this.Streamfehler_animationstimer.Tick += new EventHandler(Streamfehler_animationstimer_Tick);

            // The saved stream and playlist numbers now replace the defaults used above.
            Ausgewählte_Streamnummer = einstellungen.Streamnummer;
            aktive_Playlist = einstellungen.Playlistnummer;
            Lautstärke_Slider.Value = einstellungen.Lautstärke;
            Am_Start_gespeicherte_Lautstärke = einstellungen.Lautstärke;
            // Example: a saved volume of 60 gives a step of 0.75. The fade then reaches 60 after
            // 80 ticks of 20 ms, about 1.6 s.
            Temp_Vol_Additionswert = einstellungen.Lautstärke / 80d;

            // Handles a saved playlist number that no longer exists. For example, 4 with only
            // three playlists (0-2) becomes 2.
            if (aktive_Playlist >= Playlists.Count)
            {
                aktive_Playlist = Playlists.Count - 1;
            }

            Immer_im_Vordergrund_MenuItem.IsChecked = einstellungen.Immer_im_Vordergrund;
            Topmost = einstellungen.Immer_im_Vordergrund;

            Spektrum_aktiv = einstellungen.Spektrum_anzeigen;

            Opacity = einstellungen.Transparenz;
            Transparenz_Slider.Value = einstellungen.Transparenz;

            // With the saved numbers in place, the lamps, current address, tooltips, buttons and
            // menus are refreshed.
            Anzeigelämpchen_aktualisieren();
            Stream_Wechseln();
            Tooltips_aktualisieren();
            Buttons_aktualisieren();
            Playlistanzeige_aktualisieren();
            Playlisten_ins_Rechtsklickmenü_eintragen();
            Ausgabegeräte_in_Rechtsklickmenü_eintragen();
            Ausgabegeräte_Menuitems_erstmals_aktualisieren();

            // The saved FPS and spectrum mode are applied after the spectrum layout.
            Spektrum_FPS_setzen(einstellungen.Spektrum_FPS);
            Spektrum_eigenschaften_übernehmen();
            Spektrum.Modus = (Spektrum.Spektrummodus)einstellungen.Spektrum_Modus;

            Spektrum_an_aus_MenuItem.IsChecked = einstellungen.Spektrum_anzeigen;
            Spektrum_Schatten_an_aus.IsChecked = einstellungen.Spektrum_Schatten_anzeigen;
            Spektrum.Schatten_anzeigen = einstellungen.Spektrum_Schatten_anzeigen;
            Spektrumausschlag_reglerabhängig_MenuItem.IsChecked = einstellungen.Spektrum_reglerabhängig;
            Spektrum_reglerabhängig = einstellungen.Spektrum_reglerabhängig;

            Stream_beim_Playerstart_starten_MenuItem.IsChecked = einstellungen.Stream_beim_Playerstart_starten;

            // Autostart drops the slider to 0, and the fade timer raises it back to the saved
            // volume.
            if (einstellungen.Stream_beim_Playerstart_starten == true)
            {
                Lautstärke_Slider.Value = 0d;

                Slow_Volume_up_dispatcher = new DispatcherTimer();
                Slow_Volume_up_dispatcher.Interval = new TimeSpan(0, 0, 0, 0, 20);
                Slow_Volume_up_dispatcher.Tick += new EventHandler(Slow_Volume_up_dispatcher_Tick);
                Slow_Volume_up_dispatcher.IsEnabled = true;

                // The start is tried before the fade timer runs. The tick raises the volume only
                // after Stream_gestartet turns true, or after the failure check below sets the
                // gate.
                this.Stream_starten();
                Slow_Volume_up_dispatcher.Start();

                // Startet der Stream nicht, wird die Lautstärke trotzdem wieder hochgeregelt
                if (chan == 0)
                {
                    Starte_Volanimation = true;
                }
            }

            // The add-on manager created here is read by every tick of the spectrum timer.
            Plugins_laden();

            this.Spektrum.Start();

            // Starts the background update check. Its only visible effect is the update label.
            Check_for_Updates();
        }

        /// <summary>
        /// The clicked item's header is the Sprachdatei it was built from in MainWindow_Loaded, so
        /// the cast recovers the file to load.
        /// </summary>
        void Sprachmenuitem_Click(object sender, RoutedEventArgs e)
        {
            Sprachlader.Lade_Sprachdatei((Sprachdatei)((MenuItem)sender).Header);
        }

        /// <summary>
        /// Fade-in step that runs every 20 ms. It waits until playback has begun or autostart has
        /// failed, then adds Temp_Vol_Additionswert to the slider until the saved volume is
        /// reached, and stops there. Setting the slider fires Lautstärke_Slider_ValueChanged, which
        /// applies the BASS volume.
        /// </summary>
        void Slow_Volume_up_dispatcher_Tick(object sender, EventArgs e)
        {
            if (Starte_Volanimation == false && Stream_gestartet == true)
            {
                Starte_Volanimation = true;
            }

            if (!Starte_Volanimation)
            {
                return;
            }

            Temp_Vol_animationswert += Temp_Vol_Additionswert;

            bool stop = false;
            // The last step is clamped so the slider ends exactly at the saved value despite
            // floating-point steps.
            if (Temp_Vol_animationswert >= Am_Start_gespeicherte_Lautstärke)
            {
                Temp_Vol_animationswert = Am_Start_gespeicherte_Lautstärke;
                stop = true;
            }

            this.Lautstärke_Slider.Value = this.Temp_Vol_animationswert;

            if (stop == true)
            {
                this.Slow_Volume_up_dispatcher.IsEnabled = false;
                this.Slow_Volume_up_dispatcher.Stop();
            }
        }

        /// <summary>
        /// Writes all saved settings as one record. Autostart, always-on-top and transparency are
        /// read straight from the menu check states and the slider.
        /// </summary>
        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            Speicherdateihandler.Einstellungen_schreiben(Dateischreiberundleser.Einstellungen.Erstelle(aktive_Playlist, Ausgewählte_Streamnummer, Lautstärke_Slider.Value, Immer_im_Vordergrund_MenuItem.IsChecked, Spektrum_aktiv, Spektrum.Schatten_anzeigen, Spektrum_reglerabhängig, Spektrum_FPS, (byte)Spektrum.Modus, Transparenz_Slider.Value, Stream_beim_Playerstart_starten_MenuItem.IsChecked, Miniwebradioplayer.Sprachverwaltung.Sprachlader.Geladene_Sprache));
        }

        /// <summary>
        /// Same action as the stream button in the window.
        /// </summary>
        private void Streamfenster_öffnen_ThumbnailToolbarButton_Click(object sender, ThumbnailButtonClickedEventArgs e)
        {
            Webstreamfenster_öffnen();
        }

        /// <summary>
        /// Moves to the next stream that has an address. When there is none, Weiter_ein_Stream_frei
        /// returns -1 and the number stays, but the lamps and stream are still refreshed.
        /// </summary>
        private void Stream_weiter_ThumbnailToolbarButton_Click(object sender, ThumbnailButtonClickedEventArgs e)
        {
            if (Ausgewählte_Streamnummer > Miniwebradioplayer.Playlist.Playlist.Maximale_Anzahl_Einträge)
            {
                return;
            }

            int Nächste_Streamnummer = Weiter_ein_Stream_frei();
            if (Nächste_Streamnummer > 0)
            {
                Ausgewählte_Streamnummer = Nächste_Streamnummer;
            }

            Thumbnailbuttons_aktualisieren();
            Anzeigelämpchen_aktualisieren();
            Stream_Wechseln();
        }

        /// <summary>
        /// Mirror of the next button. It moves to the nearest earlier entry with an address, or
        /// keeps the number when Zurück_ein_Stream_frei returns -1.
        /// </summary>
        private void Stream_zurück_ThumbnailToolbarButton_Click(object sender, ThumbnailButtonClickedEventArgs e)
        {
            if (Ausgewählte_Streamnummer < 1)
            {
                return;
            }

            int Vorherige_Streamnummer = Zurück_ein_Stream_frei();
            if (Vorherige_Streamnummer > 0)
            {
                Ausgewählte_Streamnummer = Vorherige_Streamnummer;
            }

            Thumbnailbuttons_aktualisieren();
            Anzeigelämpchen_aktualisieren();
            Stream_Wechseln();
        }

        /// <summary>
        /// Sets the back and next thumbnail buttons from the nearest filled entries before and
        /// after the current stream. A button is disabled and its tooltip cleared when no such
        /// entry exists. The play/pause tooltip follows whether the channel is playing: the stream
        /// number is passed as format argument 0 for any placeholder in the language texts, and the
        /// entry's description and address as argument 1.
        /// </summary>
        private void Thumbnailbuttons_aktualisieren()
        {
            if (!istWin7APIverfügbar)
            {
                return;
            }

            int Freie_Streamnummer = Zurück_ein_Stream_frei();
            if (Freie_Streamnummer == -1)
            {
                this.Stream_zurück_ThumbnailToolbarButton.Tooltip = "";
                this.Stream_zurück_ThumbnailToolbarButton.Enabled = false;
            }
            else
            {
                this.Stream_zurück_ThumbnailToolbarButton.Enabled = true;
                // Freie_Streamnummer is 1-based, so one is subtracted for Get_Eintrag.
                this.Stream_zurück_ThumbnailToolbarButton.Tooltip = Playlists[aktive_Playlist].Get_Eintrag(Freie_Streamnummer - 1).Beschreibung + "\n" + Playlists[aktive_Playlist].Get_Eintrag(Freie_Streamnummer - 1).Adresse;
            }

            Freie_Streamnummer = Weiter_ein_Stream_frei();
            if (Freie_Streamnummer == -1)
            {
                this.Stream_weiter_ThumbnailToolbarButton.Tooltip = "";
                this.Stream_weiter_ThumbnailToolbarButton.Enabled = false;
            }
            else
            {
                this.Stream_weiter_ThumbnailToolbarButton.Enabled = true;
                this.Stream_weiter_ThumbnailToolbarButton.Tooltip = Playlists[aktive_Playlist].Get_Eintrag(Freie_Streamnummer - 1).Beschreibung + "\n" + Playlists[aktive_Playlist].Get_Eintrag(Freie_Streamnummer - 1).Adresse;
            }

            if (Bass.BASS_ChannelIsActive(chan) == BASSActive.BASS_ACTIVE_PLAYING)
            {
                PlayPause_ThumbnailToolbarButton.Tooltip = string.Format(Texte.Thumbnail.Stop + "\n" + Texte.Thumbnail.Extratext1 + "\n{1}", Ausgewählte_Streamnummer, Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Beschreibung + "\n" + Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse);
            }
            else
            {
                PlayPause_ThumbnailToolbarButton.Tooltip = string.Format(Texte.Thumbnail.Play + "\n" + Texte.Thumbnail.Extratext1 + "\n{1}", Ausgewählte_Streamnummer, Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Beschreibung + "\n" + Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse);
            }
        }

        /// <summary>
        /// Searches forward from the entry after the current stream. The loop index is 0-based, so
        /// starting at Ausgewählte_Streamnummer skips the current entry. It returns the 1-based
        /// number of the first entry with an address, or -1. Example: current stream 3, with entry
        /// 3 empty and entry 4 filled, gives 5.
        /// </summary>
        private int Weiter_ein_Stream_frei()
        {
            for (int i = Ausgewählte_Streamnummer; i < Miniwebradioplayer.Playlist.Playlist.Maximale_Anzahl_Einträge; i++)
            {
                if (Playlists[aktive_Playlist].Get_Eintrag(i).Adresse != "")
                {
                    return i + 1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Searches backward from index Ausgewählte_Streamnummer - 2, the entry before the current
        /// one. Example: stream 3 starts at index 1 and returns 2 if that entry is filled,
        /// otherwise 1 if only index 0 is, else -1. For stream 1 the start is -1, so the loop does
        /// not run.
        /// </summary>
        private int Zurück_ein_Stream_frei()
        {
            for (int i = Ausgewählte_Streamnummer - 2; i >= 0; i--)
            {
                if (Playlists[aktive_Playlist].Get_Eintrag(i).Adresse != "")
                {
                    return i + 1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Toggles on the channel state BASS reports, so a buffering stream counts as not playing
        /// and is started again.
        /// </summary>
        private void PlayPause_ThumbnailToolbarButton_Click(object sender, ThumbnailButtonClickedEventArgs e)
        {
            if (Bass.BASS_ChannelIsActive(chan) == BASSActive.BASS_ACTIVE_PLAYING)
            {
                this.Stream_stoppen();
            }
            else
            {
                Stream_starten();
            }
        }

        /// <summary>
        /// Creates a new BASS URL stream for the selected entry and hands it to buffer_Timer, which
        /// starts playback once enough is buffered. It first clears the error marker, turns all
        /// buttons green and frees the previous channel. If normal creation returns 0, it retries
        /// with the AAC add-on; if that also fails, or the first call throws, the error animation
        /// shows and the selected button turns red.
        /// </summary>
        private void Stream_starten()
        {
            Streamfehler_verstecken();
            this.Alle_Streambutons_grün_setzen();

            DOWNLOADPROC myDownLoadProc = null;

            // The previous channel is freed before chan is overwritten.
            Bass.BASS_StreamFree(chan);

            Ausgewählter_Stream = Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse;

            try
            {
                // AUTOFREE lets BASS free the stream itself when playback ends. Because
                // prebuffering was set to 0 in MainWindow_Loaded, this call returns before enough
                // data is buffered.
                chan = Bass.BASS_StreamCreateURL(Ausgewählter_Stream, 0, BASSFlag.BASS_STREAM_STATUS | BASSFlag.BASS_STREAM_AUTOFREE | BASSFlag.BASS_STREAM_BLOCK, myDownLoadProc, this.Handle);
            }
            catch
            {
                Streamfehler_anzeigen();
                Streambutton_rot_setzen(Ausgewählte_Streamnummer);
                chan = 0;
                return;
            }

            // A result of 0 means BASS could not open the URL, so an AAC stream is tried with the
            // same flags.
            if (chan == 0)
            {
                //versuche aac...
                chan = Un4seen.Bass.AddOn.Aac.BassAac.BASS_AAC_StreamCreateURL(Ausgewählter_Stream, 0, BASSFlag.BASS_STREAM_STATUS | BASSFlag.BASS_STREAM_AUTOFREE | BASSFlag.BASS_STREAM_BLOCK, myDownLoadProc, this.Handle);

                if (chan == 0)
                {
                    Streamfehler_anzeigen();
                    Streambutton_rot_setzen(Ausgewählte_Streamnummer);
                    return;
                }
            }

            // Playback itself waits for buffer_Timer_Tick.
            buffer_Timer.IsEnabled = true;
            buffer_Timer.Start();
        }

        /// <summary>
        /// Runs every 5 ms while a stream buffers. Progress is the downloaded but unplayed bytes as
        /// a percentage of the stream length; above 75 the channel plays, the play image becomes
        /// stop and the timer ends. Below that, the taskbar shows progress scaled by 4/3 so 75 maps
        /// to 100. Example: 30 buffered shows 40 in the Paused state; under 33 shows Error, and 66
        /// or more shows Normal.
        /// </summary>
        private void buffer_Timer_Tick(object sender, EventArgs e)
        {
            long len = Bass.BASS_StreamGetFilePosition(chan, BASSStreamFilePosition.BASS_FILEPOS_END);
            float progress = ((Bass.BASS_StreamGetFilePosition(chan, BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD) - Bass.BASS_StreamGetFilePosition(chan, BASSStreamFilePosition.BASS_FILEPOS_CURRENT)) * 100f) / (float)len;

            if (progress > 75f)
            {
                Bass.BASS_ChannelPlay(chan, false);

                buffer_Timer.IsEnabled = false;
                PlayStopButton_Image.Source = Lade_ImageSource("Stop%20Button.png");

                if (istWin7APIverfügbar)
                {
                    PlayPause_ThumbnailToolbarButton.Icon = Properties.Resources.Stop_16x16;
                    this.Thumbnailbuttons_aktualisieren();
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress, this.Handle);
                }

                buffer_Timer.Stop();

                // Releases the fade-in in Slow_Volume_up_dispatcher_Tick.
                this.Stream_gestartet = true;
            }

            if (istWin7APIverfügbar && progress <= 75f)
            {
                progress = (4f / 3f) * progress;

                if (progress > 0 && progress < 33)
                {
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Error, this.Handle);
                }
                else if (progress >= 33 && progress < 66)
                {
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Paused, this.Handle);
                }
                else if (progress >= 66)
                {
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal, this.Handle);
                }

                TaskbarManager.Instance.SetProgressValue(Convert.ToInt32(progress), 100, this.Handle);
            }
        }

        /// <summary>
        /// Stops and frees the channel, then switches the play images back. The image updates are
        /// wrapped so that a failure there does not interrupt stopping.
        /// </summary>
        private void Stream_stoppen()
        {
            // Ein noch puffernder Stream wird nicht weiter geprüft
            buffer_Timer.Stop();

            Bass.BASS_ChannelStop(this.chan);
            Bass.BASS_StreamFree(chan);

            try
            {
                if (istWin7APIverfügbar)
                {
                    PlayPause_ThumbnailToolbarButton.Icon = Properties.Resources.Play_16x16;
                    this.Thumbnailbuttons_aktualisieren();
                }

                PlayStopButton_Image.Source = Lade_ImageSource("Play%20Button.png");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows the red error ellipse and starts its blur pulsing upward from radius 5 at 1 per
        /// tick.
        /// </summary>
        private void Streamfehler_anzeigen()
        {
            Streamwiedergabe_Fehlgeschlagen_Ellipse_Blureffekt.Radius = 5d;

            Streamwiedergabe_Fehlgeschlagen_Ellipse.Visibility = System.Windows.Visibility.Visible;

            Streamfehler_animationsgeschwindigkeit = 1d;
            Streamfehler_animationstimer.IsEnabled = true;
            Streamfehler_animationstimer.Start();
        }

        /// <summary>
        /// Hides the ellipse and stops its timer, so the pulsing does not run behind a hidden
        /// element.
        /// </summary>
        private void Streamfehler_verstecken()
        {
            Streamwiedergabe_Fehlgeschlagen_Ellipse.Visibility = System.Windows.Visibility.Hidden;

            this.Streamfehler_animationstimer.Stop();
            this.Streamfehler_animationstimer.IsEnabled = false;
        }

        #region Spektrum_Zeug

        /// <summary>
        /// _data receives the 256 values of BASS_DATA_FFT512. The second array holds the same
        /// values scaled by the volume slider.
        /// </summary>
        private float[] _data = new float[256];
        private float[] _data_lautstärkefaktorisierd = new float[256];   // für "Spektrum_reglerabhängig"

        /// <summary>
        /// Change of the blur radius per tick. Its sign flips at the bounds 5 and 20, and 0 freezes
        /// the animation.
        /// </summary>
        private double Streamfehler_animationsgeschwindigkeit = 1d;

        /// <summary>
        /// Bounces the blur radius between 5 and 20. At a bound the radius is pinned and the
        /// direction reversed before the step is added, so it stays within the range. With a step
        /// of 1 and a 17 ms timer, one sweep from 5 to 20 takes 15 ticks, about a quarter of a
        /// second.
        /// </summary>
        private void Streamfehler_animationstimer_Tick(object sender, EventArgs e)
        {
            if (this.Streamfehler_animationsgeschwindigkeit == 0d)
            {
                return;
            }

            if (Streamwiedergabe_Fehlgeschlagen_Ellipse_Blureffekt.Radius <= 5d && this.Streamfehler_animationsgeschwindigkeit < 0d)
            {
                Streamwiedergabe_Fehlgeschlagen_Ellipse_Blureffekt.Radius = 5d;
                this.Streamfehler_animationsgeschwindigkeit *= -1d;
            }
            else if (Streamwiedergabe_Fehlgeschlagen_Ellipse_Blureffekt.Radius >= 20d && this.Streamfehler_animationsgeschwindigkeit > 0d)
            {
                Streamwiedergabe_Fehlgeschlagen_Ellipse_Blureffekt.Radius = 20d;
                this.Streamfehler_animationsgeschwindigkeit *= -1d;
            }

            Streamwiedergabe_Fehlgeschlagen_Ellipse_Blureffekt.Radius += this.Streamfehler_animationsgeschwindigkeit;
        }

        /// <summary>
        /// Lets the all-zero frame be sent only once after playback or the spectrum stops.
        /// </summary>
        private bool Spektrum_gestoppt = false;

        /// <summary>
        /// While the channel plays and either the built-in spectrum or a plugin wants data, it
        /// reads 256 FFT bins into _data, weights each bin by its index over 4 and builds a
        /// volume-scaled copy. Bin 0 becomes 0, bin 4 stays unchanged and bin 255 is multiplied by
        /// 63.75. The display gets the scaled or raw array according to Spektrum_reglerabhängig,
        /// while plugins always get the unscaled weighted data. Otherwise one all-zero frame is
        /// sent to both.
        /// </summary>
        private void Spektrum_Werteupdates_Tick(object sender, EventArgs e)
        {
            if ((Spektrum_aktiv || addOnManager.Wird_Spektrum_genutzt) && Bass.BASS_ChannelIsActive(chan) == BASSActive.BASS_ACTIVE_PLAYING)
            {
                if (Spektrum_gestoppt == true)
                {
                    Spektrum_gestoppt = false;
                }

                // Example: a slider value of 50 gives a factor of 0.5, halving the displayed bars.
                float Faktor = (float)this.Lautstärke_Slider.Value / 100f;

                // The array is pinned so BASS can write to its address, and the pin is released
                // after the values are used.
                GCHandle pinnedArray = GCHandle.Alloc(_data, GCHandleType.Pinned);
                Bass.BASS_ChannelGetData(chan, pinnedArray.AddrOfPinnedObject(), (int)BASSData.BASS_DATA_FFT512);

                for (int y = 0; y < _data.Length; y++)
                {
                    this._data[y] *= y / 4f;

                    this._data_lautstärkefaktorisierd[y] = this._data[y] * Faktor;
                }
                this.Spektrum.Daten = this.Spektrum_reglerabhängig ? this._data_lautstärkefaktorisierd : this._data;

                addOnManager.Spektrum_update_an_alle(this._data);

                pinnedArray.Free();
            }
            else
            {
                if (Spektrum_gestoppt == false)
                {
                    Spektrum_gestoppt = true;

                    float[] Nulliste = new float[256];

                    for (int i = 0; i < Nulliste.Length; i++)
                    {
                        Nulliste[i] = 0f;
                    }

                    this.Spektrum.Daten = Nulliste;

                    addOnManager.Spektrum_update_an_alle(Nulliste);
                }
            }
        }

        #endregion

        private void Fenster_DragMove(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Same toggle as the thumbnail play/pause button.
        /// </summary>
        private void PlayStopButton_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Bass.BASS_ChannelIsActive(chan) == BASSActive.BASS_ACTIVE_PLAYING)
            {
                this.Stream_stoppen();
            }
            else
            {
                this.Stream_starten();
            }
        }

        /// <summary>
        /// Builds a pack URI into the application's Images folder. Callers pass the name part of
        /// the URI, some already containing %20 for spaces.
        /// </summary>
        private BitmapImage Lade_ImageSource(string Bildname)
        {
            BitmapImage Image = new BitmapImage();
            Image.BeginInit();
            Image.UriSource = new Uri(string.Format("pack://application:,,,/Miniwebradioplayer;component/Images/{0}", Bildname));
            Image.EndInit();
            return Image;
        }

        /// <summary>
        /// Closes the plugins and shuts BASS down: the channel is stopped and freed, then BASS is
        /// freed, and BASS_PluginFree(0) frees every loaded BASS plugin. base.OnClosing raises the
        /// Closing event afterwards, so MainWindow_Closing collects the settings after BASS is
        /// gone; it reads only window state.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            addOnManager.Close_alle_Plugins();

            Bass.BASS_PluginFree(0);
            Bass.BASS_ChannelStop(chan);
            Bass.BASS_Stop();
            Bass.BASS_StreamFree(chan);
            Bass.BASS_Free();
            Bass.BASS_PluginFree(0);
            base.OnClosing(e);
        }

        private void Schließen_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Minimieren_Button_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        #region NummernButtons

        /// <summary>
        /// The seven stream buttons all work the same way. Each records its number and refreshes
        /// the lamp and thumbnails, and Stream_Wechseln restarts playback only if something is
        /// already playing.
        /// </summary>
        private void WebButton1_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ausgewählte_Streamnummer = 1;
            Anzeigelämpchen_aktualisieren();
            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }
            Stream_Wechseln();
        }

        private void WebButton2_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ausgewählte_Streamnummer = 2;
            Anzeigelämpchen_aktualisieren();
            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }
            Stream_Wechseln();
        }

        private void WebButton3_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ausgewählte_Streamnummer = 3;
            Anzeigelämpchen_aktualisieren();
            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }
            Stream_Wechseln();
        }

        private void WebButton4_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ausgewählte_Streamnummer = 4;
            Anzeigelämpchen_aktualisieren();
            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }
            Stream_Wechseln();
        }

        private void WebButton5_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ausgewählte_Streamnummer = 5;
            Anzeigelämpchen_aktualisieren();
            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }
            Stream_Wechseln();
        }

        private void WebButton6_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ausgewählte_Streamnummer = 6;
            Anzeigelämpchen_aktualisieren();
            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }
            Stream_Wechseln();
        }

        private void WebButton7_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Ausgewählte_Streamnummer = 7;
            Anzeigelämpchen_aktualisieren();

            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }

            Stream_Wechseln();
        }

        /// <summary>
        /// Only the lamp matching the selected stream is visible. Any number outside 1-7 hides all
        /// seven.
        /// </summary>
        private void Anzeigelämpchen_aktualisieren()
        {
            Webradio1_aktiv_Rectangle.Visibility = Ausgewählte_Streamnummer == 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            Webradio2_aktiv_Rectangle.Visibility = Ausgewählte_Streamnummer == 2 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            Webradio3_aktiv_Rectangle.Visibility = Ausgewählte_Streamnummer == 3 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            Webradio4_aktiv_Rectangle.Visibility = Ausgewählte_Streamnummer == 4 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            Webradio5_aktiv_Rectangle.Visibility = Ausgewählte_Streamnummer == 5 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            Webradio6_aktiv_Rectangle.Visibility = Ausgewählte_Streamnummer == 6 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            Webradio7_aktiv_Rectangle.Visibility = Ausgewählte_Streamnummer == 7 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        #endregion

        /// <summary>
        /// Updates the current address and restarts only when the channel is playing. When stopped,
        /// the next start reads the address again itself.
        /// </summary>
        private void Stream_Wechseln()
        {
            Ausgewählter_Stream = Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse;

            if (Bass.BASS_ChannelIsActive(chan) == BASSActive.BASS_ACTIVE_PLAYING)
            {
                Stream_stoppen();
                Stream_starten();
            }
        }

        private void MP3Playerbutton_Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Webstreamfenster_öffnen();
        }

        /// <summary>
        /// Opens the stream and playlist editor on the shared Playlists list, passed by reference.
        /// An existing editor that is active or visible is left alone. Otherwise a new one is
        /// created, and its five events are wired each time.
        /// </summary>
        private void Webstreamfenster_öffnen()
        {
            if (webstreamfenster == null)
            {
                webstreamfenster = new Webstreameingabefenster(ref Playlists, aktive_Playlist);
            }
            else
            {
                if (webstreamfenster.IsActive)
                {
                    return;
                }

                if (webstreamfenster.IsVisible)
                {
                    return;
                }

                webstreamfenster = new Webstreameingabefenster(ref Playlists, aktive_Playlist);
            }

            webstreamfenster.Playlist_geändert_event += new Webstreameingabefenster.Playlist_geändert_delegate(webstreamfenster_Playlist_geändert_event);
            webstreamfenster.Speicherbutton_gedrückt_event += new Webstreameingabefenster.Speicherbutton_gedrückt_delegate(webstreamfenster_Speicherbutton_gedrückt_event);
            webstreamfenster.Playlist_nutzen_event += new Webstreameingabefenster.Playlist_nutzen_delegate(webstreamfenster_Playlist_nutzen_event);
            webstreamfenster.Wiedergabe_stoppen_event += new Webstreameingabefenster.Wiedergabe_Stoppen_delegate(webstreamfenster_Wiedergabe_stoppen_event);
            webstreamfenster.Stream_getauscht_event += new Webstreameingabefenster.Stream_getauscht_delegate(webstreamfenster_Stream_getauscht_event);
            webstreamfenster.Show();
        }

        /// <summary>
        /// Keeps the selection on the same stream when the editor swaps two entries of the active
        /// playlist; the numbers are 0-based. Example: stream 3 (entry 2) is selected and entries 2
        /// and 5 are swapped, so the selection becomes stream 6. A red error marker on the old or
        /// new position moves with the swap. Other playlists, or swaps that do not involve the
        /// selection, change nothing.
        /// </summary>
        private void webstreamfenster_Stream_getauscht_event(int Erste_Nummer, int Zweite_Nummer, Eintrag Erster_Eintrag, Eintrag Zweiter_Eintrag, int Playlistnummer)
        {
            if (Playlistnummer == aktive_Playlist)
            {
                if (Ausgewählte_Streamnummer - 1 == Erste_Nummer || Ausgewählte_Streamnummer - 1 == Zweite_Nummer)
                {
                    int Alte_Streamnummer = Ausgewählte_Streamnummer;
                    if (Ausgewählte_Streamnummer - 1 == Erste_Nummer)
                    {
                        Ausgewählte_Streamnummer = Zweite_Nummer + 1;
                    }
                    else if (Ausgewählte_Streamnummer - 1 == Zweite_Nummer)
                    {
                        Ausgewählte_Streamnummer = Erste_Nummer + 1;
                    }

                    Anzeigelämpchen_aktualisieren();

                    #region Roten Button ggf wechseln, wenn die Streams getauscht werden

                    // Only one button is red at a time. The green call resets
                    // Roter_Webstreambutton_Nr before the red call records the new number, so the
                    // marker moves.
                    if (Roter_Webstreambutton_Nr == Alte_Streamnummer)
                    {
                        Streambutton_grün_setzen(Alte_Streamnummer);
                        Streambutton_rot_setzen(Ausgewählte_Streamnummer);
                        return;
                    }

                    if (Roter_Webstreambutton_Nr == Ausgewählte_Streamnummer)
                    {
                        Streambutton_grün_setzen(Ausgewählte_Streamnummer);
                        Streambutton_rot_setzen(Alte_Streamnummer);
                        return;
                    }

                    #endregion
                }
            }
        }

        private void webstreamfenster_Wiedergabe_stoppen_event()
        {
            Stream_stoppen();
        }

        /// <summary>
        /// Applies a playlist chosen in the editor. The buttons go green when the number changes,
        /// all views are refreshed, and the stream restarts only if the address at the selected
        /// position differs between the old and new lists. Without a previous playlist object, the
        /// old list is looked up by number. If that number is past the end because lists were
        /// removed, playback stops and the last list is used for the comparison.
        /// </summary>
        private void webstreamfenster_Playlist_nutzen_event(int Nummer, Miniwebradioplayer.Playlist.Playlist Vorherige_Playlist)
        {
            if (Nummer != aktive_Playlist)
            {
                this.Alle_Streambutons_grün_setzen();
            }

            int Vorherige_Playlistnummer = aktive_Playlist;

            aktive_Playlist = Nummer;

            Tooltips_aktualisieren();
            Buttons_aktualisieren();
            Playlisten_ins_Rechtsklickmenü_eintragen();
            Playlistanzeige_aktualisieren();

            if (Vorherige_Playlist != null)
            {
                if (Vorherige_Playlist.Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse != Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse)
                {
                    Stream_Wechseln();
                }
            }
            else
            {
                if (Vorherige_Playlistnummer > Playlists.Count - 1)
                {
                    Stream_stoppen();
                    Vorherige_Playlistnummer = Playlists.Count - 1;
                }

                if (Playlists[Vorherige_Playlistnummer].Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse != Playlists[aktive_Playlist].Get_Eintrag(Ausgewählte_Streamnummer - 1).Adresse)
                {
                    Stream_Wechseln();
                }
            }
        }

        /// <summary>
        /// Writes the current in-memory playlists to storage.
        /// </summary>
        private void webstreamfenster_Speicherbutton_gedrückt_event()
        {
            Speicherdateihandler.Streams_schreiben(Playlists);
        }

        /// <summary>
        /// Refreshes every view built from the playlists after the editor changed them.
        /// </summary>
        private void webstreamfenster_Playlist_geändert_event()
        {
            Tooltips_aktualisieren();
            Buttons_aktualisieren();
            Thumbnailbuttons_aktualisieren();
            Playlisten_ins_Rechtsklickmenü_eintragen();
            Playlistanzeige_aktualisieren();
        }

        /// <summary>
        /// Loads the red image for buttons 1 to 7. Numbers outside that range change no image but
        /// are still recorded.
        /// </summary>
        private void Streambutton_rot_setzen(int Nr)
        {
            switch (Nr)
            {
                case 1:
                    {
                        WebButton1_Image.Source = Lade_ImageSource("Rote Streambuttons\\Roter Playerbutton 1.png");
                        break;
                    }
                case 2:
                    {
                        WebButton2_Image.Source = Lade_ImageSource("Rote Streambuttons\\Roter Playerbutton 2.png");
                        break;
                    }
                case 3:
                    {
                        WebButton3_Image.Source = Lade_ImageSource("Rote Streambuttons\\Roter Playerbutton 3.png");
                        break;
                    }
                case 4:
                    {
                        WebButton4_Image.Source = Lade_ImageSource("Rote Streambuttons\\Roter Playerbutton 4.png");
                        break;
                    }
                case 5:
                    {
                        WebButton5_Image.Source = Lade_ImageSource("Rote Streambuttons\\Roter Playerbutton 5.png");
                        break;
                    }
                case 6:
                    {
                        WebButton6_Image.Source = Lade_ImageSource("Rote Streambuttons\\Roter Playerbutton 6.png");
                        break;
                    }
                case 7:
                    {
                        WebButton7_Image.Source = Lade_ImageSource("Rote Streambuttons\\Roter Playerbutton 7.png");
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            Roter_Webstreambutton_Nr = Nr;
        }

        /// <summary>
        /// Loads the normal image for buttons 1 to 7. The red marker is reset to -1 whatever number
        /// is passed.
        /// </summary>
        private void Streambutton_grün_setzen(int Nr)
        {
            switch (Nr)
            {
                case 1:
                    {
                        WebButton1_Image.Source = Lade_ImageSource("Button1.png");
                        break;
                    }
                case 2:
                    {
                        WebButton2_Image.Source = Lade_ImageSource("Button2.png");
                        break;
                    }
                case 3:
                    {
                        WebButton3_Image.Source = Lade_ImageSource("Button3.png");
                        break;
                    }
                case 4:
                    {
                        WebButton4_Image.Source = Lade_ImageSource("Button4.png");
                        break;
                    }
                case 5:
                    {
                        WebButton5_Image.Source = Lade_ImageSource("Button5.png");
                        break;
                    }
                case 6:
                    {
                        WebButton6_Image.Source = Lade_ImageSource("Button6.png");
                        break;
                    }
                case 7:
                    {
                        WebButton7_Image.Source = Lade_ImageSource("Button7.png");
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            Roter_Webstreambutton_Nr = -1;
        }

        /// <summary>
        /// Resets every position up to Maximale_Anzahl_Einträge. Positions that have no button only
        /// reset the red marker.
        /// </summary>
        private void Alle_Streambutons_grün_setzen()
        {
            for (int i = 1; i <= Miniwebradioplayer.Playlist.Playlist.Maximale_Anzahl_Einträge; i++)
            {
                Streambutton_grün_setzen(i);
            }
        }

        /// <summary>
        /// Each of the seven buttons shows the description and address of entries 0 to 6 as its
        /// tooltip.
        /// </summary>
        private void Tooltips_aktualisieren()
        {
            WebButton1_Image.ToolTip = string.Format("{0}\n{1}", Playlists[aktive_Playlist].Get_Eintrag(0).Beschreibung, Playlists[aktive_Playlist].Get_Eintrag(0).Adresse);
            WebButton2_Image.ToolTip = string.Format("{0}\n{1}", Playlists[aktive_Playlist].Get_Eintrag(1).Beschreibung, Playlists[aktive_Playlist].Get_Eintrag(1).Adresse);
            WebButton3_Image.ToolTip = string.Format("{0}\n{1}", Playlists[aktive_Playlist].Get_Eintrag(2).Beschreibung, Playlists[aktive_Playlist].Get_Eintrag(2).Adresse);
            WebButton4_Image.ToolTip = string.Format("{0}\n{1}", Playlists[aktive_Playlist].Get_Eintrag(3).Beschreibung, Playlists[aktive_Playlist].Get_Eintrag(3).Adresse);
            WebButton5_Image.ToolTip = string.Format("{0}\n{1}", Playlists[aktive_Playlist].Get_Eintrag(4).Beschreibung, Playlists[aktive_Playlist].Get_Eintrag(4).Adresse);
            WebButton6_Image.ToolTip = string.Format("{0}\n{1}", Playlists[aktive_Playlist].Get_Eintrag(5).Beschreibung, Playlists[aktive_Playlist].Get_Eintrag(5).Adresse);
            WebButton7_Image.ToolTip = string.Format("{0}\n{1}", Playlists[aktive_Playlist].Get_Eintrag(6).Beschreibung, Playlists[aktive_Playlist].Get_Eintrag(6).Adresse);
        }

        /// <summary>
        /// A button is disabled when its entry's address is empty, so its click handler cannot
        /// select an empty stream.
        /// </summary>
        private void Buttons_aktualisieren()
        {
            WebButton1_Image.IsEnabled = Playlists[aktive_Playlist].Get_Eintrag(0).Adresse == "" ? false : true;
            WebButton2_Image.IsEnabled = Playlists[aktive_Playlist].Get_Eintrag(1).Adresse == "" ? false : true;
            WebButton3_Image.IsEnabled = Playlists[aktive_Playlist].Get_Eintrag(2).Adresse == "" ? false : true;
            WebButton4_Image.IsEnabled = Playlists[aktive_Playlist].Get_Eintrag(3).Adresse == "" ? false : true;
            WebButton5_Image.IsEnabled = Playlists[aktive_Playlist].Get_Eintrag(4).Adresse == "" ? false : true;
            WebButton6_Image.IsEnabled = Playlists[aktive_Playlist].Get_Eintrag(5).Adresse == "" ? false : true;
            WebButton7_Image.IsEnabled = Playlists[aktive_Playlist].Get_Eintrag(6).Adresse == "" ? false : true;

            if (istWin7APIverfügbar)
            {
                Thumbnailbuttons_aktualisieren();
            }
        }

        /// <summary>
        /// Shows or hides the spectrum panel with 500 ms animations and starts or stops its timer.
        /// The four null checks return early while any needed element or the timer does not exist
        /// yet. Hidden means window width 357, spectrum and background width 0 and right grid
        /// margin 41; shown means 521, 164 and 205. Both sets differ by the spectrum width of 164,
        /// and hiding also clears the display with an all-zero frame.
        /// </summary>
        private void Spektrum_eigenschaften_übernehmen()
        {
            if (Spektrum == null)
            {
                return;
            }
            if (Spektrum_Hintergrund_Image == null)
            {
                return;
            }
            if (Rechte_Playerseite_Grid == null)
            {
                return;
            }
            if (Spektrum_Werteupdates == null)
            {
                return;
            }

            if (Spektrum_aktiv == false)
            {
                Wende_Thicknessanimation_an_auf(Rechte_Playerseite_Grid, "Rechte_Playerseite_Grid", new Thickness(41, 0, 0, 0), TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.MarginProperty));
                Wende_Doubleanimation_an_auf(Spektrum_Hintergrund_Image, "Spektrum_Hintergrund_Image", 0, TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.WidthProperty));
                Wende_Doubleanimation_an_auf(Spektrum, "Spektrum", 0, TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.WidthProperty));
                Wende_Doubleanimation_an_auf(this, "Maingrid", 357, TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.WidthProperty));

                this.Spektrum_Werteupdates.IsEnabled = false;
                this.Spektrum_Werteupdates.Stop();

                float[] Nulliste = new float[256];
                for (int i = 0; i < Nulliste.Length; i++)
                {
                    Nulliste[i] = 0f;
                }
                this.Spektrum.Daten = Nulliste;
            }
            else
            {
                Spektrum_Werteupdates.IsEnabled = true;
                Spektrum_Werteupdates.Start();

                Wende_Thicknessanimation_an_auf(Rechte_Playerseite_Grid, "Rechte_Playerseite_Grid", new Thickness(205, 0, 0, 0), TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.MarginProperty));
                Wende_Doubleanimation_an_auf(Spektrum_Hintergrund_Image, "Spektrum_Hintergrund_Image", 164, TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.WidthProperty));
                Wende_Doubleanimation_an_auf(Spektrum, "Spektrum", 164, TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.WidthProperty));
                Wende_Doubleanimation_an_auf(this, "Maingrid", 521, TimeSpan.FromMilliseconds(500), new PropertyPath(FrameworkElement.WidthProperty));
            }
        }

        /// <summary>
        /// Toggles the setting, mirrors it in the menu and applies the layout at once.
        /// </summary>
        private void Spektrum_an_aus_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            Spektrum_aktiv = !Spektrum_aktiv;
            Spektrum_an_aus_MenuItem.IsChecked = Spektrum_aktiv;
            Spektrum_eigenschaften_übernehmen();
        }

        /// <summary>
        /// Only the display flag changes; it is saved on closing.
        /// </summary>
        private void Spektrum_Schatten_an_aus_Click(object sender, RoutedEventArgs e)
        {
            Spektrum.Schatten_anzeigen = !Spektrum.Schatten_anzeigen;
            Spektrum_Schatten_an_aus.IsChecked = Spektrum.Schatten_anzeigen;
        }

        /// <summary>
        /// Switches whether Spektrum_Werteupdates_Tick shows the volume-scaled or the raw array.
        /// </summary>
        private void Spektrumausschlag_reglerabhängig_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_reglerabhängig = !this.Spektrum_reglerabhängig;
            this.Spektrumausschlag_reglerabhängig_MenuItem.IsChecked = this.Spektrum_reglerabhängig;
        }

        /// <summary>
        /// Animates one double property from its current value to To. The storyboard resolves Name
        /// in the name scope of obj, so that name must be registered there.
        /// </summary>
        private void Wende_Doubleanimation_an_auf(FrameworkElement obj, string Name, double To, TimeSpan Duration, PropertyPath propertypath)
        {
            Storyboard storyboard = new Storyboard();
            DoubleAnimation von_bis = new DoubleAnimation();
            von_bis.To = To;
            von_bis.Duration = Duration;
            von_bis.AccelerationRatio = 0d;
            Storyboard.SetTargetName(von_bis, Name);
            Storyboard.SetTargetProperty(von_bis, propertypath);
            storyboard.Children.Add(von_bis);
            storyboard.Begin(obj);
        }

        /// <summary>
        /// Same as Wende_Doubleanimation_an_auf, but for a Thickness property such as a margin.
        /// </summary>
        private void Wende_Thicknessanimation_an_auf(FrameworkElement obj, string Name, Thickness To, TimeSpan Duration, PropertyPath propertypath)
        {
            Storyboard storyboard = new Storyboard();
            ThicknessAnimation von_bis = new ThicknessAnimation();
            von_bis.To = To;
            von_bis.Duration = Duration;
            Storyboard.SetTargetName(von_bis, Name);
            Storyboard.SetTargetProperty(von_bis, propertypath);
            storyboard.Children.Add(von_bis);
            storyboard.Begin(obj);
        }

        #region SpektrumFPS
        private void Spektrum_FPS_Setzen_auf_10_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(10d);
        }

        private void Spektrum_FPS_Setzen_auf_20_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(20d);
        }

        private void Spektrum_FPS_Setzen_auf_30_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(30d);
        }

        private void Spektrum_FPS_Setzen_auf_40_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(40d);
        }

        private void Spektrum_FPS_Setzen_auf_50_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(50);
        }

        private void Spektrum_FPS_Setzen_auf_60_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(60);
        }

        private void Spektrum_FPS_Setzen_auf_70_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(70);
        }

        private void Spektrum_FPS_Setzen_auf_80_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(80);
        }

        private void Spektrum_FPS_Setzen_auf_90_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(90);
        }

        private void Spektrum_FPS_Setzen_auf_100_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(100);
        }

        private void Spektrum_FPS_Setzen_auf_400_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Spektrum_FPS_setzen(400);
        }

        /// <summary>
        /// Checks only the menu entry equal to FPS and sets the timer interval. Up to 100 FPS the
        /// interval is 1000/FPS ms, for example 25 ms at 40. Above that (the 400 entry) it is a
        /// fixed 25000 ticks, which is 2.5 ms at 100 ns per tick.
        /// </summary>
        void Spektrum_FPS_setzen(double FPS)
        {
            this.Spektrum_FPS_Setzen_auf_10_MenuItem.IsChecked = (FPS == 10d);
            this.Spektrum_FPS_Setzen_auf_20_MenuItem.IsChecked = (FPS == 20d);
            this.Spektrum_FPS_Setzen_auf_30_MenuItem.IsChecked = (FPS == 30d);
            this.Spektrum_FPS_Setzen_auf_40_MenuItem.IsChecked = (FPS == 40d);
            this.Spektrum_FPS_Setzen_auf_50_MenuItem.IsChecked = (FPS == 50d);
            this.Spektrum_FPS_Setzen_auf_60_MenuItem.IsChecked = (FPS == 60d);
            this.Spektrum_FPS_Setzen_auf_70_MenuItem.IsChecked = (FPS == 70d);
            this.Spektrum_FPS_Setzen_auf_80_MenuItem.IsChecked = (FPS == 80d);
            this.Spektrum_FPS_Setzen_auf_90_MenuItem.IsChecked = (FPS == 90d);
            this.Spektrum_FPS_Setzen_auf_100_MenuItem.IsChecked = (FPS == 100d);
            this.Spektrum_FPS_Setzen_auf_400_MenuItem.IsChecked = (FPS == 400d);

            this.Spektrum_FPS = (int)FPS;
            // The comparison uses the truncated integer value, so 101 still uses the formula.
            if (this.Spektrum_FPS <= 101d)
            {
                this.Spektrum_Werteupdates.Interval = TimeSpan.FromMilliseconds(1000d / FPS); //wird von dem timer alle "interval" milisekunden eingegriffen, errechnet: 1000d / 30d = 33
            }
            else
            {
                this.Spektrum_Werteupdates.Interval = TimeSpan.FromTicks(25000L);
            }

            // The display component gets the same interval as the data timer.
            this.Spektrum.Updateintervall = this.Spektrum_Werteupdates.Interval;
        }
        #endregion

        /// <summary>
        /// Maps the 0-100 slider to BASS's global stream volume through a cubic curve. At 100 the
        /// curve gives about 100.0, so 10000 is set, the full scale of BASS_CONFIG_GVOL_STREAM. At
        /// 50 it gives about 30.95, so 3095, and at 0 it gives 0. Lower slider positions are
        /// therefore much quieter than a linear mapping would make them.
        /// </summary>
        private void Lautstärke_Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // GUIKurve für Bass-Lautstärke
            double a = -0.0000306360;
            double b = 0.0122157;
            double c = 0.084789954;
            double d = 0d;

            double x = this.Lautstärke_Slider.Value;

            double y = a * x * x * x + b * x * x + c * x + d;

            Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_GVOL_STREAM, Convert.ToInt32(y * 100));
        }

        private void Immer_im_Vordergrund_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            Topmost = Immer_im_Vordergrund_MenuItem.IsChecked;
        }

        /// <summary>
        /// ValueChanged can fire while the XAML is still loading. MainWindow_Loaded sets the
        /// opacity itself.
        /// </summary>
        private void Transparenz_Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!IsLoaded)
            {
                return;
            }

            this.Opacity = Transparenz_Slider.Value;
        }

        /// <summary>
        /// The checked state is read directly from the menu item by MainWindow_Closing when the
        /// settings are saved.
        /// </summary>
        private void Stream_beim_Playerstart_starten_MenuItem_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Shows the playlist number 1-based.
        /// </summary>
        private void Playlistanzeige_aktualisieren()
        {
            Playlist_anzeige_label.Content = (aktive_Playlist + 1).ToString();
        }

        /// <summary>
        /// Also closes the plugins and the stream editor. Errors from closing the editor, for
        /// example when none was opened, are ignored.
        /// </summary>
        private void Miniwebplayer_Window_Closing(object sender, CancelEventArgs e)
        {
            addOnManager.Close_alle_Plugins();

            try
            {
                this.webstreamfenster.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the playlist submenu with one checkable entry per playlist. Each header carries
        /// the list's name and index, and the active list is checked.
        /// </summary>
        private void Playlisten_ins_Rechtsklickmenü_eintragen()
        {
            this.Playlisten_MenuItem.Items.Clear();

            MenuItem tempitem;
            for (int i = 0; i < this.Playlists.Count; i++)
            {
                tempitem = new MenuItem();
                tempitem.Header = new MenuItem_Playlisteintrag(this.Playlists[i].Name, i);
                tempitem.IsCheckable = true;

                if (this.aktive_Playlist == i)
                {
                    tempitem.IsChecked = true;
                }

                tempitem.Click += new RoutedEventHandler(Playlistmenuitem_Click);
                this.Playlisten_MenuItem.Items.Add(tempitem);
            }
        }

        /// <summary>
        /// Unchecks every playlist entry and checks the one at aktive_Playlist. This relies on menu
        /// positions equalling playlist indices, as Playlisten_ins_Rechtsklickmenü_eintragen builds
        /// them.
        /// </summary>
        private void Playlist_Rechtsklickmenü_Einträge_aktualisieren()
        {
            for (int i = 0; i < this.Playlisten_MenuItem.Items.Count; i++)
            {
                ((MenuItem)this.Playlisten_MenuItem.Items[i]).IsChecked = false;
            }

            ((MenuItem)this.Playlisten_MenuItem.Items[this.aktive_Playlist]).IsChecked = true;
        }

        /// <summary>
        /// Header object for a playlist menu entry. It displays the name and carries the playlist
        /// index for Playlistmenuitem_Click.
        /// </summary>
        private class MenuItem_Playlisteintrag
        {
            public MenuItem_Playlisteintrag()
                : this("", 0)
            {

            }

            public string Name = "";
            public int Nummer = 0;
            public MenuItem_Playlisteintrag(string Name, int Nummer)
            {
                this.Name = Name;
                this.Nummer = Nummer;
            }

            public override string ToString()
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Switches the active playlist from the menu: the old entry is unchecked and the clicked
        /// one checked. The previous number comes from the header of the entry at aktive_Playlist.
        /// The stream restarts only when the address at the current position differs between the
        /// two lists.
        /// </summary>
        void Playlistmenuitem_Click(object sender, RoutedEventArgs e)
        {
            int Vorherige_Playlistnummer = ((MenuItem_Playlisteintrag)((MenuItem)this.Playlisten_MenuItem.Items[this.aktive_Playlist]).Header).Nummer;
            ((MenuItem)this.Playlisten_MenuItem.Items[this.aktive_Playlist]).IsChecked = false;
            ((MenuItem)sender).IsChecked = true;
            this.aktive_Playlist = ((MenuItem_Playlisteintrag)((MenuItem)sender).Header).Nummer;

            if (this.Playlists[Vorherige_Playlistnummer].Get_Eintrag(this.Ausgewählte_Streamnummer - 1).Adresse != this.Playlists[this.aktive_Playlist].Get_Eintrag(this.Ausgewählte_Streamnummer - 1).Adresse)
            {
                this.Stream_Wechseln();
            }

            this.Buttons_aktualisieren();
            this.Playlistanzeige_aktualisieren();
            this.Tooltips_aktualisieren();
        }

        private void Miniwebplayer_Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.I)
            {
                Info infofenster = new Info(BASS_AAC_PLUGIN_HANDLE);
                infofenster.ShowDialog();
            }
        }

        //Gibt die Version des Programms an
        public static readonly Version Versionsnummer = new Version(1, 3, 2, 0);

        private void Playlist_anzeige_label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        #region AusgabegeräteZeug

        /// <summary>
        /// Header object for a device menu entry. It displays the BASS device name, or NULL without
        /// device info, and carries the device number.
        /// </summary>
        private class MenuItem_Ausgabegerät
        {
            public BASS_DEVICEINFO Deviceinfo;
            public int Nummer;
            
            public MenuItem_Ausgabegerät() : this(null, 0) { }
            
            public MenuItem_Ausgabegerät(BASS_DEVICEINFO devinfo, int Nummer) { this.Deviceinfo = devinfo; this.Nummer = Nummer; }
            
            public override string ToString() { return (this.Deviceinfo == null) ? "NULL" : this.Deviceinfo.name; }
        }

        /// <summary>
        /// Each wheel event moves the volume by 1 in the direction of the delta, clamped to the
        /// slider's range. The size of the delta is ignored.
        /// </summary>
        private void Lautstärke_Slider_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta < 0 && Lautstärke_Slider.Value > Lautstärke_Slider.Minimum)
            {
                Lautstärke_Slider.Value = Lautstärke_Slider.Value - 1d < Lautstärke_Slider.Minimum ? Lautstärke_Slider.Minimum : Lautstärke_Slider.Value - 1d;
            }
            else if (e.Delta > 0 && Lautstärke_Slider.Value < Lautstärke_Slider.Maximum)
            {
                Lautstärke_Slider.Value = Lautstärke_Slider.Value + 1d > Lautstärke_Slider.Maximum ? Lautstärke_Slider.Maximum : Lautstärke_Slider.Value + 1d;
            }
        }

        /// <summary>
        /// Gives the slider focus as soon as the pointer enters it.
        /// </summary>
        private void Lautstärke_Slider_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Lautstärke_Slider.Focus();
        }

        /// <summary>
        /// Rebuilds the device submenu from BASS's device list and checks the current device. It
        /// then appends a separator and a refresh entry, and mi_Click relies on these two trailing
        /// items.
        /// </summary>
        private void Ausgabegeräte_in_Rechtsklickmenü_eintragen()
        {
            this.Ausgabegeräte_MenuItem.Items.Clear();

            BASS_DEVICEINFO[] Geräte = Bass.BASS_GetDeviceInfos();

            MenuItem mi;
            for (int i = 0; i < Geräte.Length; i++)
            {
                mi = new MenuItem();
                mi.IsCheckable = true;
                mi.IsChecked = (i == this.Aktuelles_Ausgabegerät);
                mi.Header = new MenuItem_Ausgabegerät(Geräte[i], i);
                mi.Click += new RoutedEventHandler(mi_Click);
                this.Ausgabegeräte_MenuItem.Items.Add(mi);
            }

            this.Ausgabegeräte_MenuItem.Items.Add(new Separator());

            MenuItem Aktualisieren = new MenuItem();
            Aktualisieren.IsCheckable = false;
            Aktualisieren.Header = Texte.Player.Kontextmenü.Ausgabegeräte.Aktualisieren;
            Aktualisieren.Click += new RoutedEventHandler(Aktualisieren_Menuitem_Click);
            this.Ausgabegeräte_MenuItem.Items.Add(Aktualisieren);
        }

        /// <summary>
        /// Checks each device entry that BASS marks as default. The separator and refresh entry
        /// fail the cast, and the catch skips them.
        /// </summary>
        private void Ausgabegeräte_Menuitems_erstmals_aktualisieren()
        {
            for (int i = 0; i < this.Ausgabegeräte_MenuItem.Items.Count; i++)
            {
                try
                {
                    ((MenuItem)this.Ausgabegeräte_MenuItem.Items[i]).IsChecked = ((MenuItem_Ausgabegerät)((MenuItem)this.Ausgabegeräte_MenuItem.Items[i]).Header).Deviceinfo.IsDefault;
                }
                catch
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Selects an output device. It checks only that entry (skipping the last two items),
        /// initialises the device if BASS has not yet, then moves BASS and the current channel to
        /// it. Device 0 is BASS's no-sound device, so a channel that is not stopped is stopped
        /// first.
        /// </summary>
        private void mi_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < this.Ausgabegeräte_MenuItem.Items.Count - 2; i++)
            {
                try
                {
                    ((MenuItem)this.Ausgabegeräte_MenuItem.Items[i]).IsChecked = (i == ((MenuItem_Ausgabegerät)((MenuItem)sender).Header).Nummer);
                }
                catch
                {
                    continue;
                }
            }

            this.Aktuelles_Ausgabegerät = ((MenuItem_Ausgabegerät)((MenuItem)sender).Header).Nummer;

            if (!Bass.BASS_GetDeviceInfo(Aktuelles_Ausgabegerät).IsInitialized)
            {
                Bass.BASS_Init(Aktuelles_Ausgabegerät, 44100, BASSInit.BASS_DEVICE_DEFAULT, this.Handle);
            }

            if (Aktuelles_Ausgabegerät == 0 && Bass.BASS_ChannelIsActive(chan) != BASSActive.BASS_ACTIVE_STOPPED)
            {
                Stream_stoppen();
            }

            Bass.BASS_SetDevice(Aktuelles_Ausgabegerät);
            Bass.BASS_ChannelSetDevice(chan, Aktuelles_Ausgabegerät);
        }

        private void Aktualisieren_Menuitem_Click(object sender, RoutedEventArgs e)
        {
            this.Ausgabegeräte_in_Rechtsklickmenü_eintragen();
        }

        /// <summary>
        /// Returns the first device that BASS flags as default. If none is flagged, it returns
        /// BASS's current device, and 0 if that call throws.
        /// </summary>
        private int Get_Standart_Ausgabegerät()
        {
            int geräteanzahl = Bass.BASS_GetDeviceCount();

            for (int i = 0; i < geräteanzahl; i++)
            {
                BASS_DEVICEINFO Geräteinfo = Bass.BASS_GetDeviceInfo(i);
                if (Geräteinfo.IsDefault)
                {
                    return i;
                }
            }

            try
            {
                return Bass.BASS_GetDevice();
            }
            catch
            {
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// Scrolls the opened context menu into view.
        /// </summary>
        private void Hauptcontextmenü_Opened(object sender, RoutedEventArgs e)
        {
            this.Hauptcontextmenü.BringIntoView();
        }

        #region Updates

        /// <summary>
        /// Downloads the version text asynchronously, started from a separate thread. The
        /// completion handler only stores the text and starts updatecheck_Dispatcher, a
        /// zero-interval timer created here on the UI thread. That timer's tick compares the
        /// versions and shows the label.
        /// </summary>
        private void Check_for_Updates()
        {
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wc_DownloadStringCompleted);

            this.updatecheck_Dispatcher = new DispatcherTimer();
            this.updatecheck_Dispatcher.Interval = new TimeSpan(0, 0, 0, 0, 0);
            this.updatecheck_Dispatcher.IsEnabled = false;
            this.updatecheck_Dispatcher.Tick += new EventHandler(updatecheck_Dispatcher_Tick);

            Thread th = new Thread(() => wc.DownloadStringAsync(new Uri("http://updates.example/Programmupdates/MiniWebPlayer.txt")));
            th.Start();
        }

        private DispatcherTimer updatecheck_Dispatcher;

        private string UpdateStringResult = "";

        /// <summary>
        /// e.Result throws when the download failed or was cancelled, and the check then ends
        /// without a message.
        /// </summary>
        private void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                this.UpdateStringResult = e.Result;
            }
            catch
            {
                return;
            }

            this.updatecheck_Dispatcher.Start();
        }

        private void updatecheck_Dispatcher_Tick(object sender, EventArgs e)
        {
            this.updatecheck_Dispatcher.Stop();
            this.updatecheck_Dispatcher.IsEnabled = false;
            this.updatecheck_Dispatcher = null;

            Version Updateversion;

            if (Version.TryParse(UpdateStringResult, out Updateversion) && Updateversion.CompareTo(Versionsnummer) > 0)
            {
                this.Update_Label.Visibility = System.Windows.Visibility.Visible;
            }
        }

        #endregion

        #region Updatelabel

        /// <summary>
        /// Opens the update downloader modally, and ul_Closed decides what follows.
        /// </summary>
        private void Update_Label_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Updateloader ul = new Updateloader();

            ul.Closed += new EventHandler(ul_Closed);

            ul.ShowDialog();
        }

        /// <summary>
        /// Unless the download was cancelled, it starts the updater and opens a web page, then
        /// closes the player. Closing saves the settings and frees BASS through the closing
        /// handlers.
        /// </summary>
        void ul_Closed(object sender, EventArgs e)
        {
            if (((Updateloader)sender).Wurde_Abgebrochen == true)
            {
                return;
            }

            Process.Start(Update_exe_Name);
            Process.Start("http://player.example/MiniWebRadioPlayer.htm");

            this.Close();
        }

        #endregion

        #region Loeschezeug

        /// <summary>
        /// Name of the updater file. It is started after a completed download and deleted at the
        /// next start.
        /// </summary>
        public const string Update_exe_Name = "Update.exe";

        /// <summary>
        /// On a background thread, tries up to ten times to delete the updater, waiting 100 ms
        /// after each failure, about one second at most, so a still-running updater can exit first.
        /// File.Delete does not throw for a missing file, so usually the first attempt ends the
        /// loop.
        /// </summary>
        private void Check_auf_updateexe()
        {
            Thread th = new Thread(() =>
            {
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        File.Delete(Update_exe_Name);
                    }
                    catch
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                    break;
                }
            });
            th.Start();
        }

        #endregion

        /// <summary>
        /// Closes the previous manager's plugins, creates a new manager, searches the Plugins
        /// folder and initialises all plugins found. When there is at least one, it rebuilds the
        /// Plugins submenu. Each plugin gets an entry with an Active check box and a settings item,
        /// both carrying the plugin index, followed by a separator and a refresh entry that calls
        /// this method again.
        /// </summary>
        private void Plugins_laden()
        {
            // Die Plugins des vorherigen Managers werden geschlossen, bevor sie neu geladen werden
            if (this.addOnManager != null)
            {
                this.addOnManager.Close_alle_Plugins();
            }

            this.addOnManager = new AddOnManager.AddOnManager();
            this.addOnManager.Suche_Plugins(Plugin_Ordner);
            this.addOnManager.Initialisiere_alle_Plugins();

            AddOnManager.Plugin[] Plugins = this.addOnManager.Get_Plugins();

            if (Plugins.Length > 0)
            {
                this.Hauptcontextmenü.Items.Remove(this.Plugins_MenuItem);
                this.Plugins_MenuItem = new MenuItem();
                this.Plugins_MenuItem.Visibility = System.Windows.Visibility.Visible;
                this.Plugins_MenuItem.IsEnabled = true;
                this.Plugins_MenuItem.Header = Texte.Player.Kontextmenü.Plugins.Titel;

                MenuItem_Plugin tempitem;
                MenuItem menuitem, aktiv_Item, sg_Item;
                for (int i = 0; i < Plugins.Length; i++)
                {
                    tempitem = new MenuItem_Plugin(Plugins[i].Display_Text, i);
                    menuitem = new MenuItem();
                    menuitem.Header = tempitem;

                    aktiv_Item = new MenuItem();
                    aktiv_Item.Header = new MenuItem_Plugin(Texte.Player.Kontextmenü.Plugins.Aktiv, i);
                    aktiv_Item.IsCheckable = true;
                    // IsChecked is set before Checked and Unchecked are attached, so showing the
                    // current state neither starts nor stops the plugin.
                    aktiv_Item.IsChecked = Plugins[i].Ist_aktiv;
                    aktiv_Item.Checked += new RoutedEventHandler(mi_aktiv_Checked);
                    aktiv_Item.Unchecked += new RoutedEventHandler(mi_aktiv_Unchecked);
                    menuitem.Items.Add(aktiv_Item);

                    sg_Item = new MenuItem();
                    sg_Item.Visibility = System.Windows.Visibility.Visible;
                    sg_Item.Header = new MenuItem_Plugin(Texte.Player.Kontextmenü.Plugins.Einstellungen, i);
                    sg_Item.Click += new RoutedEventHandler(mi_sg_Click);
                    menuitem.Items.Add(sg_Item);

                    this.Plugins_MenuItem.Items.Add(menuitem);
                }

                this.Plugins_MenuItem.Items.Add(new Separator());
                MenuItem Item_aktualisieren = new MenuItem();
                Item_aktualisieren.Header = Texte.Player.Kontextmenü.Plugins.Aktualisieren;
                Item_aktualisieren.Click += new RoutedEventHandler(Aktualisieren_Click);
                Item_aktualisieren.Visibility = System.Windows.Visibility.Visible;
                this.Plugins_MenuItem.Items.Add(Item_aktualisieren);

                this.Hauptcontextmenü.Items.Add(this.Plugins_MenuItem);
            }
        }

        /// <summary>
        /// The index in the header selects the plugin in the current manager, and these three
        /// handlers stop it, start it or show its settings.
        /// </summary>
        void mi_aktiv_Unchecked(object sender, RoutedEventArgs e)
        {
            this.addOnManager.Get_Plugin(((MenuItem_Plugin)((MenuItem)sender).Header).Index).Stop();
        }

        void mi_aktiv_Checked(object sender, RoutedEventArgs e)
        {
            this.addOnManager.Get_Plugin(((MenuItem_Plugin)((MenuItem)sender).Header).Index).Start();
        }

        void mi_sg_Click(object sender, RoutedEventArgs e)
        {
            this.addOnManager.Get_Plugin(((MenuItem_Plugin)((MenuItem)sender).Header).Index).Show_Gui();
        }

        /// <summary>
        /// Header object for plugin entries, holding the text to display and the plugin index.
        /// </summary>
        private class MenuItem_Plugin
        {
            public string Name;
            public int Index;

            public MenuItem_Plugin(string Name,int Index)
            { this.Name = Name; this.Index = Index; }

            public override string ToString()
            {
                return this.Name;
            }
        }

        void Aktualisieren_Click(object sender, RoutedEventArgs e)
        {
            this.Plugins_laden();
        }

        private void Playlisten_MenuItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Webstreamfenster_öffnen();
        }

        /// <summary>
        /// Applies the loaded language to the menu headers. The device and plugin menus are rebuilt
        /// because their entries take their texts when they are created.
        /// </summary>
        private void Texte_übernehmen()
        {
            Playlisten_MenuItem.Header = Texte.Player.Kontextmenü.Playlisten;
            Immer_im_Vordergrund_MenuItem.Header = Texte.Player.Kontextmenü.Anzeige.Immer_im_Vordergrund;
            Stream_beim_Playerstart_starten_MenuItem.Header = Texte.Player.Kontextmenü.Autostart;
            Ausgabegeräte_MenuItem.Header = Texte.Player.Kontextmenü.Ausgabegeräte.Text;
            Ausgabegeräte_in_Rechtsklickmenü_eintragen();
            Spektrum_MenuItem.Header = Texte.Player.Kontextmenü.Spektrum.Text;
            Spektrum_an_aus_MenuItem.Header = Texte.Player.Kontextmenü.Spektrum.Spektrum_anzeigen;
            Spektrum_Schatten_an_aus.Header = Texte.Player.Kontextmenü.Spektrum.Schatten_anzeigen;
            Spektrumausschlag_reglerabhängig_MenuItem.Header = Texte.Player.Kontextmenü.Spektrum.Ausschlag_reglerabhängig;
            Spektrum_FPS_MenuItem.Header = Texte.Player.Kontextmenü.Spektrum.Spektrum_FPS;
            Transparenz_MenuItem.Header = Texte.Player.Kontextmenü.Anzeige.Transparenz;
            Sprachen_MenuItem.Header = Texte.Player.Kontextmenü.Anzeige.Sprachen;
            Anzeige_MenuItem.Header = Texte.Player.Kontextmenü.Anzeige.Text;
            Plugins_laden();

            if (istWin7APIverfügbar)
            {
                Streamfenster_öffnen_ThumbnailToolbarButton.Tooltip = Texte.Thumbnail.Streamfenster;
            }
            
            Thumbnailbuttons_aktualisieren();
        }
    }
}
