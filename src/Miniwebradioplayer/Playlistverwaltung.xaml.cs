/*
 * Window for managing a shared list of playlists: it shows one ListBox entry per playlist and lets
 * the user add, remove and move playlists up or down. Every change is made directly on the List
 * object handed in by the caller, so the caller sees it, and events then report it. The window
 * subscribes to language changes and to the host window's playlist events when it loads, and
 * unsubscribes when it closes. On Windows Vista and later, when glass composition is on,
 * activation makes the background transparent and gives the label a white glow.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Microsoft.WindowsAPICodePack.Shell;

namespace Miniwebradioplayer
{
    /// <summary>
    /// Interaction logic for Playlistverwaltung.xaml
    /// </summary>
    public partial class Playlistverwaltung : GlassWindow
    {
        public delegate void Aktive_Playlist_geändert_delegate(int Nr);
        public delegate void Änderung_an_der_PlayListe_delegate();
        public delegate void Playlist_gelöscht_delegate(int Nr);
        public delegate void Playlist_hinzugefügt_delegate(int Nr);
        public delegate void Playlisten_getauscht_delegate(int Erste_Playlist_Nr, int Zweite_Playlist_Nr);
        /// <summary>
        /// The caller's own list object; adding, removing and swapping here change the caller's
        /// list too.
        /// </summary>
        private List<Miniwebradioplayer.Playlist.Playlist> playlists;
        private int aktuelle_playlist;
        /// <summary>
        /// Host window whose playlist-number and playlist-name events keep the selection and the
        /// displayed names current.
        /// </summary>
        private Webstreameingabefenster hostfenster;
        public event Aktive_Playlist_geändert_delegate Aktive_Playlist_geändert_event;
        public event Änderung_an_der_PlayListe_delegate Änderung_an_der_PlayListe_event;
        /// <summary>
        /// tritt auf wenn eine Playlist gelöscht wird
        /// </summary>
        public event Playlist_gelöscht_delegate Playlist_gelöscht_event;
        public event Playlist_hinzugefügt_delegate Playlist_hinzugefügt_event;
        /// <summary>
        /// Carries the moved playlist's old position first and its new position second.
        /// </summary>
        public event Playlisten_getauscht_delegate Playlisten_getauscht_event;
        
        /// <summary>
        /// Each of the raising helpers returns early when nothing is subscribed, so raising with no
        /// listeners is harmless.
        /// </summary>
        private void Aktive_Playlist_geändert_event_werfen()
        {
            if (Aktive_Playlist_geändert_event == null)
                return;
            // No selection (-1) and the first entry both report 0, so listeners always get a valid
            // index as long as a playlist exists.
            Aktive_Playlist_geändert_event(Playlisten_ListBox.SelectedIndex>0?Playlisten_ListBox.SelectedIndex:0);
        }
        
        private void Änderung_an_der_PlayListe_event_werfen()
        {
            if (Änderung_an_der_PlayListe_event == null)
                return;
            Änderung_an_der_PlayListe_event();
        }
        
        private void Playlist_gelöscht_event_werfen(int Nr)
        {
            if (Playlist_gelöscht_event == null)
                return;
            Playlist_gelöscht_event(Nr);
        }
        
        private void Playlist_hinzugefügt_event_werfen(int Nr)
        {
            if (Playlist_hinzugefügt_event == null)
                return;
            Playlist_hinzugefügt_event(Nr);
        }
        
        private void Playlisten_getauscht_event_werfen(int Erste_Playlist_Nr, int Zweite_Playlist_Nr)
        {
            if (Playlisten_getauscht_event == null)
                return;
            Playlisten_getauscht_event(Erste_Playlist_Nr,Zweite_Playlist_Nr);
        }
        
        public Playlistverwaltung(ref List<Miniwebradioplayer.Playlist.Playlist> Playlist, int Aktuelle_Playlist, Webstreameingabefenster Hostfenster)
        {
            playlists = Playlist;
            aktuelle_playlist = Aktuelle_Playlist;
            hostfenster = Hostfenster;
            if (Environment.OSVersion.Version.Major >= 6)
            {
                // Subscribed before InitializeComponent, so activation is already handled when the
                // window first appears.
                Activated += Playlistverwaltung_Activated;
            }
            InitializeComponent();
        }
       
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Texte_setzen runs again whenever the language changes, until the window is closed.
            Sprachverwaltung.Sprachlader.Sprache_geändert += Texte_setzen;
            Texte_setzen();
            // The handlers are removed in Window_Closed with new delegate instances, which works
            // because delegates compare equal when their target and method match.
            hostfenster.Playlist_Nummer_geändert_event += new Webstreameingabefenster.Playlist_Nummer_geändert_delegate(hostfenster_Playlist_Nummer_geändert_event);
            hostfenster.Playlistname_geändert_event += new Webstreameingabefenster.Playlistname_geändert_delegate(hostfenster_Playlistname_geändert_event);
            // The buttons are updated only after the list is filled, because their state depends
            // on the item count and selection.
            Liste_füllen();
            Playlist_entfernen_Button_aktualisieren();
            Vertauschen_Buttons_Aktualisieren();
        }
        
        private void Window_Closed(object sender, EventArgs e)
        {
            // Das geschlossene Fenster wird weder von der Sprache noch vom Hostfenster weiter aktualisiert.
            Sprachverwaltung.Sprachlader.Sprache_geändert -= Texte_setzen;
            hostfenster.Playlist_Nummer_geändert_event -= new Webstreameingabefenster.Playlist_Nummer_geändert_delegate(hostfenster_Playlist_Nummer_geändert_event);
            hostfenster.Playlistname_geändert_event -= new Webstreameingabefenster.Playlistname_geändert_delegate(hostfenster_Playlistname_geändert_event);
        }

        void hostfenster_Playlistname_geändert_event(int Nummer)
        {
            //für den fall dass der Playlistname geändert wurde um den dann auch aktuell anzuzeigen
            Liste_füllen();
        }

        void hostfenster_Playlist_Nummer_geändert_event(int Nummer)
        {
            // Only moves the selection; SelectionChanged then updates the move buttons, but no
            // active-playlist event is raised back.
            Playlisten_ListBox.SelectedIndex = Nummer;
        }
        /// <summary>
        /// Wärend Windows7- und Windows Vista-Thempes ist der Hintergrund des Fensters weiß dann sind leider weder Abrundungen noch transparenz möglich und wenn der
        /// Rest des Fensters weiß wäre der dunkle Text schwer lesbar, also wird zumindest der Text mit einer weißen leuchteffektumrandung versehen um lesbar zu sein
        /// </summary>
        private void Playlistverwaltung_Activated(object sender, EventArgs e)
        {
            // Activated fires on every activation, so without composition the white background
            // stays, and with it a new glow effect is set each time.
            if(!GlassWindow.AeroGlassCompositionEnabled)
                return;
            MainGrid.Background = null;
            var dropShadowEffect = new DropShadowEffect();
            dropShadowEffect.BlurRadius = 5;//Breite 
            dropShadowEffect.Color = Colors.White;
            dropShadowEffect.Direction = 0;
            dropShadowEffect.Opacity = 1;
            dropShadowEffect.ShadowDepth = 0;
            Playlisten_label.Effect = dropShadowEffect;
            SetAeroGlassTransparency();
        }

        private void Liste_füllen()
        {
            // Clearing the items resets the selection to -1, so the old index is saved first and
            // restored afterwards.
            int temp = Playlisten_ListBox.SelectedIndex;
            Playlisten_ListBox.Items.Clear();
            foreach (Miniwebradioplayer.Playlist.Playlist item in playlists)
            {
                var lbi=new System.Windows.Controls.ListBoxItem();
                // The item holds the playlist object itself, so refilling is how a renamed
                // playlist gets shown with its new name.
                lbi.Content =item;
                lbi.MouseDoubleClick += lbi_MouseDoubleClick;
                Playlisten_ListBox.Items.Add(lbi);
            }
            // Keeps the saved index in range, e.g. index 3 with only 3 items left becomes 2; -1
            // stays -1.
            if (temp >= Playlisten_ListBox.Items.Count)
            {
                temp = Playlisten_ListBox.Items.Count - 1;
            }
            Playlisten_ListBox.SelectedIndex = temp;
        }

        private void lbi_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Reports the current selection as the active playlist.
            Aktive_Playlist_geändert_event_werfen();
        }

        private void Playlist_hinzufügen_Button_Click(object sender, RoutedEventArgs e)
        {
            playlists.Add(new Miniwebradioplayer.Playlist.Playlist("Neue Playlist"));
            Liste_füllen();
            // Selects the new entry, so the active-playlist event below reports its index, e.g. 2
            // when there were two playlists before.
            Playlisten_ListBox.SelectedIndex = Playlisten_ListBox.Items.Count - 1;
            Playlist_entfernen_Button_aktualisieren();
            Playlist_hinzugefügt_event_werfen(playlists.Count - 1);
            Änderung_an_der_PlayListe_event_werfen();
            Aktive_Playlist_geändert_event_werfen();
        }

        private void Playlist_entfernen_Button_Click(object sender, RoutedEventArgs e)
        {
            if (Playlisten_ListBox.SelectedIndex < 0)//kein Eintag
                return;
            // Keeps at least one playlist, so the list is never emptied.
            if (Playlisten_ListBox.Items.Count <= 1)//Sicherstellen das immer nzumindest eine Playlist exestiert
                return;
            int temp = Playlisten_ListBox.SelectedIndex;
            playlists.RemoveAt(Playlisten_ListBox.SelectedIndex);
            int Nr;
            // The ListBox still holds the old items here, so this count is the one from before the
            // removal.
            if (temp >= Playlisten_ListBox.Items.Count)
            {
                Nr = Playlisten_ListBox.Items.Count - 1;
            }
            else
            {
                Nr = temp;
            }
            if (temp < 0)
            {
                Nr = -1;
            }
            Playlisten_ListBox.SelectedIndex = Nr;
            Playlist_entfernen_Button_aktualisieren();
            // The refill clamps the selection to the shorter list: removing index 2 of 3 playlists
            // leaves index 1 selected.
            Liste_füllen();
            Aktive_Playlist_geändert_event_werfen();
            Änderung_an_der_PlayListe_event_werfen();
            // Listeners first get the new active playlist, then the general change, and last the
            // removed playlist's old index.
            Playlist_gelöscht_event_werfen(temp);
        }
        /// <summary>
        /// setzt den aktivierungs Zustand  des Playlist_entfernen_Buttons je nachdem ob gerade mehrere Playlist da sind oder
        /// eine Playlist da ist das die letzte ist
        /// </summary>
        private void Playlist_entfernen_Button_aktualisieren()
        {
            // Uses the playlist count, which already reflects an add or a removal even before the
            // ListBox is refilled.
            if (playlists.Count > 1)
            {
                Playlist_entfernen_Button.IsEnabled = true;
            }
            else
            {
                
                Playlist_entfernen_Button.IsEnabled = false;
            }
        }

        private void Vertauschen_Buttons_Aktualisieren()
        {
            if (Playlisten_ListBox.SelectedIndex <= -1)
            {
                Playlist_nach_oben_verschieben_Button.IsEnabled = false;
                Playlist_nach_unten_verschieben_Button.IsEnabled = false;
                return;
            }
            // The first entry cannot move up.
            if (Playlisten_ListBox.SelectedIndex == 0)
            {
                Playlist_nach_oben_verschieben_Button.IsEnabled = false;
            }
            else
            {
                Playlist_nach_oben_verschieben_Button.IsEnabled = true;
            }

            // The last entry cannot move down, e.g. with 3 items a selection of 2 disables this
            // button.
            if (Playlisten_ListBox.SelectedIndex >= Playlisten_ListBox.Items.Count - 1)
            {
                Playlist_nach_unten_verschieben_Button.IsEnabled = false;
            }
            else
            {
                Playlist_nach_unten_verschieben_Button.IsEnabled = true;
            }
        }

        private void Playlist_nach_oben_verschieben_Button_Click(object sender, RoutedEventArgs e)
        {
            // Arguments are evaluated left to right: the current index (e.g. 2) is passed first,
            // then the decrement moves the selection to 1 and passes 1, so the swap and the
            // selection move together. The disabled button at index 0 keeps this from reaching -1.
            swap_playliste(Playlisten_ListBox.SelectedIndex, --Playlisten_ListBox.SelectedIndex);
            Liste_füllen();
            Vertauschen_Buttons_Aktualisieren();
            Playlist_entfernen_Button_aktualisieren();
            // After the move the selection is the new position, so this passes old, then new, e.g.
            // (2, 1).
            Playlisten_getauscht_event_werfen(Playlisten_ListBox.SelectedIndex + 1, Playlisten_ListBox.SelectedIndex);
        }

        private void Playlist_nach_unten_verschieben_Button_Click(object sender, RoutedEventArgs e)
        {
            // Same as moving up in the other direction: index 1 of 3 swaps 1 and 2, and the
            // selection follows to 2, guarded by the disabled button at the last entry.
            swap_playliste(Playlisten_ListBox.SelectedIndex, ++Playlisten_ListBox.SelectedIndex);
            Liste_füllen();
            Vertauschen_Buttons_Aktualisieren();
            Playlist_entfernen_Button_aktualisieren();
            Playlisten_getauscht_event_werfen(Playlisten_ListBox.SelectedIndex - 1, Playlisten_ListBox.SelectedIndex);
        }

        private void Playlisten_ListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Vertauschen_Buttons_Aktualisieren();
        }

        private void swap_playliste(int Index_1, int Index_2)
        {
                // Swaps two entries of the shared list without checking the bounds; the callers'
                // button states keep both indices valid, and equal indices leave the list
                // unchanged.
                Miniwebradioplayer.Playlist.Playlist temp = playlists[Index_1];
                playlists[Index_1] = playlists[Index_2];
                playlists[Index_2] = temp;
        }


        /// <summary>
        /// Runs on load and again on each language change while the window is open.
        /// </summary>
        private void Texte_setzen()
        {
            this.Title = Sprachverwaltung.Texte.Playlistfenster.Titel;
            Playlisten_label.Content = Sprachverwaltung.Texte.Playlistfenster.Playlistlabel;
        }
    }
}
