/*
 * Lets the user edit the main program's list of web radio playlists, seven stream addresses with
 * descriptions per playlist, and tells the owner about each change through its public events. The
 * window keeps the caller's list plus two indices: the playlist being edited and the playlist
 * being played. Text box edits write straight into the edited playlist. Felder_füllen refills the
 * boxes with guard flags set, so its own writes are neither stored back nor reported. A
 * Playlistverwaltung window reports adds, deletes, swaps and selection changes, which are mapped
 * onto both indices; every change marks the data unsaved, and closing asks whether to save.
 */
using Microsoft.WindowsAPICodePack.Shell;
using Miniwebradioplayer.Playlist;
using Miniwebradioplayer.Sprachverwaltung;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Miniwebradioplayer
{
	/// <summary>
	/// Interaktionslogik für Webstreameingabefenster.xaml
	/// </summary>
	public partial class Webstreameingabefenster : GlassWindow
	{
        #region events

        /// <summary>
        /// Carries the new index of the playlist being edited; raised by the previous/next buttons
        /// once the boxes show that playlist.
        /// </summary>
        public delegate void Playlist_Nummer_geändert_delegate(Int32 Nummer);
        /// <summary>
        /// Wird geworfen wenn zu einer anderen Playlist zum Bearbeiten gewechselt wird
        /// </summary>
        public event Playlist_Nummer_geändert_delegate Playlist_Nummer_geändert_event;

        /// <summary>
        /// Takes no arguments, so listeners must read the shared list again to see what changed.
        /// </summary>
        public delegate void Playlist_geändert_delegate();
        /// <summary>
        /// Wird geworfen wenn die abzuspielende Playlist geändert wird
        /// </summary>
        public event Playlist_geändert_delegate Playlist_geändert_event;


        /// <summary>
        /// The second argument is either null or, after two playlists were swapped, the list object
        /// now at the played index.
        /// </summary>
        public delegate void Playlist_nutzen_delegate( Int32 Nummer , Playlist.Playlist Vorherige_Playlist );
        public event Playlist_nutzen_delegate Playlist_nutzen_event;

        public delegate void Playlistname_geändert_delegate( Int32 Nummer );
        public event Playlistname_geändert_delegate Playlistname_geändert_event;

        /// <summary>
        /// Unlike the other events this one is raised even while the window is loading or refilling
        /// its boxes.
        /// </summary>
        public delegate void Speicherbutton_gedrückt_delegate();
        public event Speicherbutton_gedrückt_delegate Speicherbutton_gedrückt_event;

        public delegate void Wiedergabe_Stoppen_delegate();
        public event Wiedergabe_Stoppen_delegate Wiedergabe_stoppen_event;

        /// <summary>
        /// Carries both row indices, the two entries read before the swap, and the index of the
        /// playlist that was changed.
        /// </summary>
        public delegate void Stream_getauscht_delegate( Int32 Erste_Nummer , Int32 Zweite_Nummer , Eintrag Erster_Eintrag , Eintrag Zweiter_Eintrag , Int32 Playlistnummer );
        /// <summary>
        /// Tauscht Einträge einer Playlist
        /// </summary>
        public event Stream_getauscht_delegate Stream_getauscht_event;

        /// <summary>
        /// Shared rule for the event raisers below: nothing is reported while the
        /// constructor/Loaded sequence or Felder_füllen is running, so that loading or refilling
        /// the boxes does not look like a user edit.
        /// </summary>
        private void Playlist_aktualisiert_event_werfen( )
        {
            if ( am_laden || stream_setzen || beschreibung_setzen || Playlistnamen_setzen )
                return;

            if ( Playlist_geändert_event != null )
                Playlist_geändert_event( );
        }

        /// <summary>
        /// Reports the edited playlist as the one to play and passes no previous list.
        /// </summary>
        private void Playlist_nutzen_event_werfen( )
        {
            Playlist_nutzen_event_werfen( aktuelle_bearbeitende_playlist , null );
        }

        private void Playlist_nutzen_event_werfen( Int32 Nummer )
        {
            Playlist_nutzen_event_werfen( Nummer , null );
        }

        private void Playlist_nutzen_event_werfen( Int32 Nummer , Playlist.Playlist Vorherige_Playlist )
        {
            if ( am_laden || stream_setzen || beschreibung_setzen || Playlistnamen_setzen )
                return;

            if ( Playlist_nutzen_event != null )
                Playlist_nutzen_event( Nummer , Vorherige_Playlist );
        }

        /// <summary>
        /// Has no guard flags: a save request is passed on even during loading or refilling.
        /// </summary>
        private void Speicherbutton_gedrückt_event_werfen( )
        {
            if ( Speicherbutton_gedrückt_event == null )
                return;
            Speicherbutton_gedrückt_event( );
        }

        private void Playlistname_geändert_event_werfen( )
        {
            if ( am_laden || stream_setzen || beschreibung_setzen || Playlistnamen_setzen )
                return;

            if ( Playlistname_geändert_event != null )
                Playlistname_geändert_event( aktuelle_bearbeitende_playlist );
        }

        private void Playlist_Nummer_geändert_event_werfen( )
        {
            if ( am_laden || stream_setzen || beschreibung_setzen || Playlistnamen_setzen )
                return;

            if ( Playlist_Nummer_geändert_event != null )
                Playlist_Nummer_geändert_event( aktuelle_bearbeitende_playlist );
        }

        private void Wiedergabe_stoppen_event_werfen( )
        {
            if ( am_laden || stream_setzen || beschreibung_setzen || Playlistnamen_setzen )
                return;

            if ( Wiedergabe_stoppen_event != null )
                Wiedergabe_stoppen_event( );
        }

        private void Stream_getauscht_event_werfen( Int32 Erste_Nummer , Int32 Zweite_Nummer , Eintrag Erster_Eintrag , Eintrag Zweiter_Eintrag , Int32 Playlistnummer )
        {
            if ( am_laden || stream_setzen || beschreibung_setzen || Playlistnamen_setzen )
                return;

            if ( Stream_getauscht_event != null )
                Stream_getauscht_event( Erste_Nummer , Zweite_Nummer , Erster_Eintrag , Zweiter_Eintrag , Playlistnummer );
        }
        #endregion events

        #region Globale deklarationen
        /// <summary>Liste des Hauptprogramms</summary>
        private List<Playlist.Playlist> playlist = null;

        /// <summary>
        /// Speicher für aktuelle_bearbeitende_playlist
        /// </summary>
        private Int32 donotuseelsewhere_aktuelle_bearbeitende_playlist = 0;

        /// <summary>
        /// Der Index der gerade bearbeiteten Playlist.
        /// Daten aus der Playlist werden nur mit diesem Index bearbeitet.
        /// </summary>
        private Int32 aktuelle_bearbeitende_playlist
        {
            // Every change of the edited index also refreshes the "n / total" label. The label
            // method returns early while Index_Label is still null, which is the case when the
            // constructor sets this before InitializeComponent.
            set { donotuseelsewhere_aktuelle_bearbeitende_playlist = value; indexLabel_schreiben( ); }
            get { return donotuseelsewhere_aktuelle_bearbeitende_playlist; }
        }

        /// <summary>
        /// Der index, der gerade zum Abspielen der Liste verwendet wird.
        /// </summary>
        private Int32 Abgespielte_Playlist = 0;

        /// <summary>Playlistverwaltungsfenster</summary>
        public Playlistverwaltung playlistverwaltungsfenster = null;

        /// <summary>Ob das Fenster gerade lädt</summary>
        private Boolean am_laden = false;
        /// <summary>Ob die Streamzeilen grade gefüllt werden</summary>
        private Boolean stream_setzen = false;
        /// <summary>Ob die Beschreibungzeilen grade gefüllt werden</summary>
        private Boolean beschreibung_setzen = false;
        /// <summary>Ob der Playlistname grade gefüllt werden</summary>
        private Boolean Playlistnamen_setzen = false;
        /// <summary>Ob die Playlist verändert wurde ohne das gespeichert wurde</summary>
        private Boolean Wurde_geändert_ohne_zu_speichern = false;
        #endregion Globale deklarationen


        /// <summary>
        /// Öffnet das Fenster zum Bearbeiten der Playlist
        /// </summary>
        /// <param name="Playlist">Liste die bearbeitet wird</param>
        /// <param name="Aktuelle_PlaylistNummer">Nummer der abgespielten PL</param>
        public Webstreameingabefenster( ref List<Playlist.Playlist> Playlist , Int32 Aktuelle_PlaylistNummer )
        {
            // Stays true until Webstreameingabefenster_Loaded has filled the boxes, so the guarded
            // event raisers stay silent throughout construction and the first fill.
            am_laden = true;

            // Keeps the caller's list object itself, so edits made here land directly in the main
            // program's data.
            playlist = Playlist;
            aktuelle_bearbeitende_playlist = Aktuelle_PlaylistNummer;
            Abgespielte_Playlist = Aktuelle_PlaylistNummer;

            this.Loaded += Webstreameingabefenster_Loaded;

            // Glass transparency is only set up on Windows versions with major version 6 or
            // higher; on older systems the Activated handler is never attached.
            if ( System.Environment.OSVersion.Version.Major >= 6 )
                this.Activated += Webstreameingabefenster_Activated;

            InitializeComponent( );
        }

        void Webstreameingabefenster_Activated( object sender , EventArgs e )
        {
            // Composition can be off even on a newer system; then the grid keeps its background
            // and no glass is applied. The check runs again on each activation.
            if ( GlassWindow.AeroGlassCompositionEnabled == false )
                return;

            // Clears the grid background so the glass effect shows through behind the controls.
            this.Maingrid.Background = null;
            this.SetAeroGlassTransparency( );
        }

        #region Events
        private void Webstreameingabefenster_Loaded( object sender , RoutedEventArgs e )
        {
            // The window reapplies its texts whenever the language changes until it is closed, and
            // sets them once right away for the current language.
            Sprachlader.Sprache_geändert += new Sprachverwaltung.Sprachlader.Sprache_geändert_delegate( Texte_setzen );
            Texte_setzen( );

            // Fields are filled first and the buttons and label updated next, all while am_laden
            // is still true; clearing it last lets later user edits raise events again.
            Felder_füllen( );
            Playlistwechselbuttons_aktualisieren( );
            indexLabel_schreiben( );
            am_laden = false;
        }

        /// <summary>
        /// The seven address handlers below share one pattern that differs only in row index (box 1
        /// writes entry 0, box 7 writes entry 6). Each ignores changes made by Felder_füllen,
        /// writes the text into the edited playlist, reports the change and marks the data unsaved.
        /// </summary>
        private void Webradiostream1_textBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( stream_setzen == true )
                return;
            // Each keystroke is stored at once; nothing waits for an explicit save.
            playlist[ aktuelle_bearbeitende_playlist ].Set_Adresse( 0 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Webradiostream2_textBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( stream_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Adresse( 1 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Webradiostream3_textBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( stream_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Adresse( 2 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Webradiostream4_textBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( stream_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Adresse( 3 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Webradiostream5_textBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( stream_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Adresse( 4 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Webradiostream6_textBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( stream_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Adresse( 5 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Webradiostream7_textBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( stream_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Adresse( 6 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// The seven description handlers match the address handlers but check beschreibung_setzen
        /// and call Set_Beschreibung, again with row index = box number - 1.
        /// </summary>
        private void Stream1_Beschreibung_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( beschreibung_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Beschreibung( 0 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream2_Beschreibung_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( beschreibung_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Beschreibung( 1 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream3_Beschreibung_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( beschreibung_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Beschreibung( 2 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream4_Beschreibung_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( beschreibung_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Beschreibung( 3 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream5_Beschreibung_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( beschreibung_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Beschreibung( 4 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream6_Beschreibung_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( beschreibung_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Beschreibung( 5 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream7_Beschreibung_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( beschreibung_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Set_Beschreibung( 6 , ( ( TextBox ) sender ).Text );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Die Felder aller Controls mit Werten aus der Playlist füllen
        /// </summary>
        private void Felder_füllen( )
        {
            // All three flags are set, not just stream_setzen, because each group of TextChanged
            // handlers checks only its own flag; the name box is also written here.
            stream_setzen = true;
            beschreibung_setzen = true;
            Playlistnamen_setzen = true;

            // Requires entries 0 through 6 to exist in the edited playlist, because every row is
            // read by a fixed index.
            Webradiostream1_textBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 0 ).Adresse; //Stream1
            Webradiostream2_textBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 1 ).Adresse;
            Webradiostream3_textBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 2 ).Adresse;
            Webradiostream4_textBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 3 ).Adresse;
            Webradiostream5_textBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 4 ).Adresse;
            Webradiostream6_textBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 5 ).Adresse;
            Webradiostream7_textBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 6 ).Adresse; //Stream7

            Stream1_Beschreibung_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 0 ).Beschreibung; //Beschreibung1
            Stream2_Beschreibung_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 1 ).Beschreibung;
            Stream3_Beschreibung_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 2 ).Beschreibung;
            Stream4_Beschreibung_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 3 ).Beschreibung;
            Stream5_Beschreibung_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 4 ).Beschreibung;
            Stream6_Beschreibung_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 5 ).Beschreibung;
            Stream7_Beschreibung_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( 6 ).Beschreibung; //Beschreibung7

            Playlist_Name_TextBox.Text = playlist[ aktuelle_bearbeitende_playlist ].Name;

            // Flags are cleared only after every box is written, so none of these programmatic
            // writes is stored back or reported.
            Playlistnamen_setzen = false;
            beschreibung_setzen = false;
            stream_setzen = false;
        }

        /// <summary>
        /// Clears the unsaved flag as soon as the save request is raised; the saving itself is done
        /// by whoever handles the event.
        /// </summary>
        private void Speichern_Button_Click( object sender , RoutedEventArgs e )
        {
            Speicherbutton_gedrückt_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = false;
        }

        private void swap( ref TextBox textbox1 , ref TextBox textbox2 )
        {
            String temp = ( textbox1 ).Text;
            ( textbox1 ).Text = ( textbox2 ).Text;
            ( textbox2 ).Text = temp;
        }

        private void Maingrid_MouseLeftButtonDown( object sender , System.Windows.Input.MouseButtonEventArgs e )
        {
            this.DragMove( );
        }

        /// <summary>
        /// The empty catch discards exceptions DragMove can throw, such as when the left mouse
        /// button is no longer pressed by the time it runs.
        /// </summary>
        private void GlassWindow_MouseLeftButtonDown( object sender , System.Windows.Input.MouseButtonEventArgs e )
        {
            try
            {
                this.DragMove( );
            }
            catch { }
        }

        private void GlassWindow_Loaded( object sender , RoutedEventArgs e )
        {
        }

        /// <summary>
        /// A new manager window is created only when none exists or the old one is neither active
        /// nor visible. Returning early for an open window means handlers are attached only to a
        /// fresh instance, so no handler is attached twice to the same window.
        /// </summary>
        private void Playlistverwaltung_button_Click( object sender , RoutedEventArgs e )
        {
            if ( playlistverwaltungsfenster == null )
            {
                // Gets the same list by reference, the current edited index and this window as
                // owner.
                playlistverwaltungsfenster = new Playlistverwaltung( ref playlist , aktuelle_bearbeitende_playlist , this );
            }
            else if ( playlistverwaltungsfenster.IsActive == true )
            {
                return;
            }
            else if ( playlistverwaltungsfenster.IsVisible == true )
            {
                return;
            }
            else
            {
                playlistverwaltungsfenster = new Playlistverwaltung( ref playlist , aktuelle_bearbeitende_playlist , this );
            }
            playlistverwaltungsfenster.Änderung_an_der_PlayListe_event += new Playlistverwaltung.Änderung_an_der_PlayListe_delegate( playlistverwaltungsfenster_Änderung_an_der_PlayListe_event );
            playlistverwaltungsfenster.Aktive_Playlist_geändert_event += new Playlistverwaltung.Aktive_Playlist_geändert_delegate( playlistverwaltungsfenster_Aktive_Playlist_geändert_event );
            playlistverwaltungsfenster.Playlist_gelöscht_event += new Playlistverwaltung.Playlist_gelöscht_delegate( playlistverwaltungsfenster_Playlist_gelöscht_event );
            playlistverwaltungsfenster.Playlisten_getauscht_event += new Playlistverwaltung.Playlisten_getauscht_delegate( playlistverwaltungsfenster_Playlisten_getauscht_event );
            playlistverwaltungsfenster.Playlist_hinzugefügt_event += new Playlistverwaltung.Playlist_hinzugefügt_delegate( playlistverwaltungsfenster_Playlist_hinzugefügt_event );
            playlistverwaltungsfenster.Show( );
        }

        /// <summary>
        /// Moves the two indices so they follow the playlists that were swapped. Example: editing
        /// index 1 while lists 1 and 3 are swapped gives editing index 3, and the boxes are
        /// refilled for it; a played index of 3 becomes 1 and is reported again.
        /// </summary>
        private void playlistverwaltungsfenster_Playlisten_getauscht_event( Int32 Erste_Playlist_Nr , Int32 Zweite_Playlist_Nr )
        {
            // The inner else-if cannot be reached unless the outer test matched, so exactly one of
            // the two assignments runs.
            if ( aktuelle_bearbeitende_playlist == Erste_Playlist_Nr || aktuelle_bearbeitende_playlist == Zweite_Playlist_Nr ) //bearbeitete Liste umziehen
            {
                if ( aktuelle_bearbeitende_playlist == Erste_Playlist_Nr )
                {
                    aktuelle_bearbeitende_playlist = Zweite_Playlist_Nr;
                }
                else if ( aktuelle_bearbeitende_playlist == Zweite_Playlist_Nr )
                {
                    aktuelle_bearbeitende_playlist = Erste_Playlist_Nr;
                }

                Felder_füllen( );
                indexLabel_schreiben( );
                Playlistwechselbuttons_aktualisieren( );
                Playlist_aktualisiert_event_werfen( );
            }
            if ( Abgespielte_Playlist == Erste_Playlist_Nr || Abgespielte_Playlist == Zweite_Playlist_Nr ) //Abspielliste umziehen
            {
                if ( Abgespielte_Playlist == Erste_Playlist_Nr )
                {
                    Abgespielte_Playlist = Zweite_Playlist_Nr;
                }
                else if ( Abgespielte_Playlist == Zweite_Playlist_Nr )
                {
                    Abgespielte_Playlist = Erste_Playlist_Nr;
                }
                // Reports the moved play index together with the list now at that index, so the
                // listener can keep playing the same playlist at its new place.
                Playlist_nutzen_event_werfen( Abgespielte_Playlist , playlist[ Abgespielte_Playlist ] );
            }
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Adding a playlist changes only the count; the index label and next button are not
        /// refreshed here.
        /// </summary>
        private void playlistverwaltungsfenster_Playlist_hinzugefügt_event( Int32 Nr )
        {
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Keeps the played index valid after a deletion. If the played list itself was removed,
        /// playback is stopped first. Example with five lists left: played 5 is clamped to 4,
        /// played 2 steps back to 1, played 0 stays 0. If an earlier list was removed, e.g. played
        /// 3 and deleted 1, the index drops to 2; later deletions leave it alone.
        /// </summary>
        private void playlistverwaltungsfenster_Playlist_gelöscht_event( Int32 Nr )
        {
            if ( Nr == Abgespielte_Playlist )
            {
                Wiedergabe_stoppen_event_werfen( );

                if ( Abgespielte_Playlist > playlist.Count - 1 )
                    Abgespielte_Playlist = playlist.Count - 1;
                else if ( Abgespielte_Playlist > 0 && Abgespielte_Playlist < playlist.Count )
                    Abgespielte_Playlist -= 1;
                else
                    Abgespielte_Playlist = 0;
            }
            else if ( Nr < Abgespielte_Playlist && Abgespielte_Playlist > 0 )
            {
                Abgespielte_Playlist -= 1;
            }

            // Reported in every case, even when the played index did not change.
            Playlist_nutzen_event_werfen( Abgespielte_Playlist );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Switches the edited playlist to the one chosen in the manager window and refills the
        /// boxes. Unlike the arrow buttons, it raises no number-changed event.
        /// </summary>
        private void playlistverwaltungsfenster_Aktive_Playlist_geändert_event( Int32 Nr )
        {
            aktuelle_bearbeitende_playlist = Nr;
            Felder_füllen( );
            Playlistwechselbuttons_aktualisieren( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Reloads the boxes and arrow button states from the shared list after the manager window
        /// changed its contents.
        /// </summary>
        private void playlistverwaltungsfenster_Änderung_an_der_PlayListe_event( )
        {
            Felder_füllen( );
            Playlistwechselbuttons_aktualisieren( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Needs no bounds check of its own, because Playlistwechselbuttons_aktualisieren disables
        /// this button at index 0. The buttons are updated before the refill, and the listener is
        /// told last.
        /// </summary>
        private void Vorherige_Playlist_Button_Click( object sender , RoutedEventArgs e )
        {
            aktuelle_bearbeitende_playlist -= 1;
            Playlistwechselbuttons_aktualisieren( );
            Felder_füllen( );
            Playlist_Nummer_geändert_event_werfen( );
        }

        /// <summary>
        /// Only enabled while a later playlist exists, so the new index stays within the list.
        /// </summary>
        private void Nächste_Playlist_Button_Click( object sender , RoutedEventArgs e )
        {
            aktuelle_bearbeitende_playlist += 1;
            Playlistwechselbuttons_aktualisieren( );
            Felder_füllen( );
            Playlist_Nummer_geändert_event_werfen( );
        }

        /// <summary>
        /// Enables "previous" only above index 0 and "next" only below the last index. With a
        /// single playlist both are disabled; with an empty list Count - 1 is -1, so "next" is
        /// disabled too.
        /// </summary>
        private void Playlistwechselbuttons_aktualisieren( )
        {
            if ( aktuelle_bearbeitende_playlist > 0 )
            {
                this.Vorherige_Playlist_Button.IsEnabled = true;
            }
            else
            {
                this.Vorherige_Playlist_Button.IsEnabled = false;
            }
            if ( aktuelle_bearbeitende_playlist < playlist.Count - 1 )
            {
                this.Nächste_Playlist_Button.IsEnabled = true;
            }
            else
            {
                this.Nächste_Playlist_Button.IsEnabled = false;
            }
            return;
        }

        /// <summary>
        /// Renaming raises two events: the name-changed event carries the edited index, then the
        /// general playlist-changed event follows.
        /// </summary>
        private void Playlist_Name_TextBox_TextChanged( object sender , TextChangedEventArgs e )
        {
            if ( Playlistnamen_setzen == true )
                return;
            playlist[ aktuelle_bearbeitende_playlist ].Name = ( ( TextBox ) sender ).Text;
            Playlistname_geändert_event_werfen( );
            Playlist_aktualisiert_event_werfen( );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Makes the edited playlist the played one. The parameterless raiser reports the edited
        /// index, which now equals Abgespielte_Playlist.
        /// </summary>
        private void Diese_Playlist_nutzen_button_Click( object sender , RoutedEventArgs e )
        {
            Abgespielte_Playlist = aktuelle_bearbeitende_playlist;
            Playlist_nutzen_event_werfen( );
        }

        /// <summary>
        /// Shows a 1-based position, e.g. index 2 among 5 playlists gives "3 / 5". The null check
        /// covers calls made before InitializeComponent has created the label.
        /// </summary>
        private void indexLabel_schreiben( )
        {
            if ( Index_Label == null )
                return;
            Index_Label.Content = String.Format( "{0} / {1}" , aktuelle_bearbeitende_playlist + 1 , playlist.Count );
        }

        #endregion Events


        /// <summary>
        /// Prompts only when there are unsaved changes, with Yes as the default button. Yes
        /// requests a save and clears the flag, No closes without saving, and Cancel stops the
        /// close and returns early, so the manager window also stays open.
        /// </summary>
        private void GlassWindow_Closing( object sender , System.ComponentModel.CancelEventArgs e )
        {
            if ( Wurde_geändert_ohne_zu_speichern == true )
            {
                switch ( MessageBox.Show( this ,
                            Texte.Streamfenster.Speichern_Abfrage_Text ,
                            Texte.Streamfenster.Speichern_Abfrage_Titel ,
                            MessageBoxButton.YesNoCancel ,
                            MessageBoxImage.None ,
                            MessageBoxResult.Yes ) )
                {
                    case MessageBoxResult.No:
                        {
                            //nichts tun
                            break;
                        }
                    case MessageBoxResult.Yes:
                        {
                            Speicherbutton_gedrückt_event_werfen( );
                            Wurde_geändert_ohne_zu_speichern = false;
                            break;
                        }
                    case MessageBoxResult.Cancel:
                        {
                            e.Cancel = true;
                            return;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            try
            {
                // The empty catch lets closing go on whatever Close throws, including when no
                // manager window was ever created and the field is still null.
                playlistverwaltungsfenster.Close( );
            }
            catch { }
        }

        /// <summary>
        /// Das geschlossene Fenster nimmt keine Sprachwechsel mehr an.
        /// </summary>
        private void GlassWindow_Closed( object sender , EventArgs e )
        {
            // A newly built delegate for the same method on this instance is equal to the one
            // added in Loaded, so this removes that subscription and the closed window gets no
            // more language updates.
            Sprachlader.Sprache_geändert -= new Sprachverwaltung.Sprachlader.Sprache_geändert_delegate( Texte_setzen );
        }

        /// <summary>
        /// The six swap buttons each exchange a row with the next one down; row n maps to entries n
        /// - 1 and n.
        /// </summary>
        private void Stream_Tausch_1_mit_2_Button_Click( object sender , RoutedEventArgs e )
        {
            swap_stream_in_liste( 0 , 1 );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream_Tausch_2_mit_3_Button_Click( object sender , RoutedEventArgs e )
        {
            swap_stream_in_liste( 1 , 2 );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream_Tausch_3_mit_4_Button_Click( object sender , RoutedEventArgs e )
        {
            swap_stream_in_liste( 2 , 3 );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream_Tausch_4_mit_5_Button_Click( object sender , RoutedEventArgs e )
        {
            swap_stream_in_liste( 3 , 4 );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream_Tausch_5_mit_6_Button_Click( object sender , RoutedEventArgs e )
        {
            swap_stream_in_liste( 4 , 5 );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        private void Stream_Tausch_6_mit_7_Button_Click( object sender , RoutedEventArgs e )
        {
            swap_stream_in_liste( 5 , 6 );
            Wurde_geändert_ohne_zu_speichern = true;
        }

        /// <summary>
        /// Swaps two entries of the edited playlist by reading both, writing the second into the
        /// first slot, then the saved first entry into the second slot. Example: swap(0, 1) puts
        /// stream 2 in row 1 and stream 1 in row 2. The boxes are then refilled and both events are
        /// raised with the entries as read before the swap.
        /// </summary>
        private void swap_stream_in_liste( Int32 Index_1 , Int32 Index_2 )
        {
            Eintrag Eintrag_1 = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( Index_1 );
            Eintrag Eintrag_2 = playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( Index_2 );
            playlist[ aktuelle_bearbeitende_playlist ].Set_Eintrag( Index_1 , playlist[ aktuelle_bearbeitende_playlist ].Get_Eintrag( Index_2 ) );
            playlist[ aktuelle_bearbeitende_playlist ].Set_Eintrag( Index_2 , Eintrag_1 );
            // Refilling with guard flags set stops the box writes from being stored again through
            // the TextChanged handlers.
            Felder_füllen( );
            indexLabel_schreiben( );
            Playlist_aktualisiert_event_werfen( );
            Stream_getauscht_event_werfen( Index_1 , Index_2 , Eintrag_1 , Eintrag_2 , aktuelle_bearbeitende_playlist );
        }

        /// <summary>
        /// Accepts a drag only when it carries the "FileNameW" format as a string array of file
        /// paths, and shows the no-drop cursor for anything else. Marking the event handled keeps
        /// the text box's own text drag handling out.
        /// </summary>
        private void Playlistdatei_textBox_PreviewDragEnter( object sender , DragEventArgs e )
        {
            if ( e.Data.GetData( "FileNameW" ) is String[] )
            {
                e.Effects = DragDropEffects.All;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Repeats the same test during the drag so the cursor stays right while moving over the
        /// box.
        /// </summary>
        private void Playlistdatei_textBox_PreviewDragOver( object sender , DragEventArgs e )
        {
            if ( e.Data.GetData( "FileNameW" ) is String[] )
            {
                e.Effects = DragDropEffects.All;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Uses only the first dropped file. The target row is chosen by the first digit from 1 to
        /// 7 found in the sender's name, tested in that order, and that row's address and
        /// description boxes are passed to the extractor window.
        /// </summary>
        private void Playlistdatei_textBox_PreviewDrop( object sender , DragEventArgs e )
        {
            String[] FilesArray = e.Data.GetData( "FileNameW" ) as String[];
            if ( FilesArray != null && FilesArray.Length > 0 )
            {
                Playlistextraktor_Window dialog_Window = null;
                if ( ( ( TextBox ) sender ).Name.Contains( '1' ) )
                {
                    dialog_Window = new Playlistextraktor_Window( ref this.Webradiostream1_textBox , ref this.Stream1_Beschreibung_TextBox , FilesArray[ 0 ] );
                }
                else if ( ( ( TextBox ) sender ).Name.Contains( '2' ) )
                {
                    dialog_Window = new Playlistextraktor_Window( ref this.Webradiostream2_textBox , ref this.Stream2_Beschreibung_TextBox , FilesArray[ 0 ] );
                }
                else if ( ( ( TextBox ) sender ).Name.Contains( '3' ) )
                {
                    dialog_Window = new Playlistextraktor_Window( ref this.Webradiostream3_textBox , ref this.Stream3_Beschreibung_TextBox , FilesArray[ 0 ] );
                }
                else if ( ( ( TextBox ) sender ).Name.Contains( '4' ) )
                {
                    dialog_Window = new Playlistextraktor_Window( ref this.Webradiostream4_textBox , ref this.Stream4_Beschreibung_TextBox , FilesArray[ 0 ] );
                }
                else if ( ( ( TextBox ) sender ).Name.Contains( '5' ) )
                {
                    dialog_Window = new Playlistextraktor_Window( ref this.Webradiostream5_textBox , ref this.Stream5_Beschreibung_TextBox , FilesArray[ 0 ] );
                }
                else if ( ( ( TextBox ) sender ).Name.Contains( '6' ) )
                {
                    dialog_Window = new Playlistextraktor_Window( ref this.Webradiostream6_textBox , ref this.Stream6_Beschreibung_TextBox , FilesArray[ 0 ] );
                }
                else if ( ( ( TextBox ) sender ).Name.Contains( '7' ) )
                {
                    dialog_Window = new Playlistextraktor_Window( ref this.Webradiostream7_textBox , ref this.Stream7_Beschreibung_TextBox , FilesArray[ 0 ] );
                }
                // The dialog is shown modally only when one was created and its Einträge list is
                // not null; otherwise the drop ends without a dialog.
                if ( dialog_Window != null && dialog_Window.Einträge != null )
                {
                    dialog_Window.ShowDialog( );
                }
            }
            // Marked handled even when no files were dropped, so the text box never inserts
            // dropped data itself.
            e.Handled = true;
        }
        /// <summary>
        /// Reads every visible caption from Texte.Streamfenster. Runs once on load and again on
        /// each language change until the window is closed.
        /// </summary>
        private void Texte_setzen( )
        {
            Title = Texte.Streamfenster.Titel;
            Stream_Label.Content = Texte.Streamfenster.Streamboxen;
            Beschreibung_Label.Content = Texte.Streamfenster.Beschreibung;
            Speichern_Button.Content = Texte.Streamfenster.Speichern;
            Playlistverwaltung_button.Content = Texte.Streamfenster.Playlistfenster;
            Diese_Playlist_nutzen_button.Content = Texte.Streamfenster.Playlist_nutzen;
        }
    }
}
