using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using Miniwebradioplayer.Playlistextraktor;  //Um das Interface für den Playlist-Extraktor zu haben.
using Miniwebradioplayer.Playlistextraktor.Dateistrukturen;

using Miniwebradioplayer.Steuerelemente.Stream_LisboxItem; //Um das Steuerelement für die ListboxItem zu haben.

using Miniwebradioplayer.Sprachverwaltung;  //Es sollen mehrere Sprachen verfügbar sein.

namespace Miniwebradioplayer
{
    /// <summary>
    /// Interaktionslogik für Playlistextraktor_Window.xaml
    /// </summary>
    public partial class Playlistextraktor_Window : Window
    {
        #region Member
        /// <summary>
        /// TextBox des Stream.
        /// </summary>
        private TextBox InputStreamTextBox;

        /// <summary>
        /// TextBox des Beschreibung.
        /// </summary>
        private TextBox InputBeschreibungTextBox;

        /// <summary>
        /// True wenn die Datei gültig ist.
        /// </summary>
        public bool Datei_gültig;

        /// <summary>
        /// Enthält die gültigen Playlist-Extraktoren.
        /// </summary>
        private List<IPlaylist_Extraktor> Extratoren;

        /// <summary>
        /// Enthält die Einträge. Zugriff durch Eigenschaft.
        /// </summary>
        public List<Eintrag> Einträge;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Initialisiert das Fenster für die Playlistextraktion.
        /// </summary>
        /// <param name="Input_Stream_TextBox">TextBox des Streams</param>
        /// <param name="Input_beschreibung_TextBox">TextBox der Sendungsbeschreibung</param>
        /// <param name="Playlistdatei_pfad">Pfad zur Playlistdatei</param>
        public Playlistextraktor_Window(ref TextBox Input_Stream_TextBox, ref TextBox Input_beschreibung_TextBox, String Playlistdatei_pfad)
        {
            // The chosen entry's stream and description are later written into these caller-owned
            // text boxes.
            InputStreamTextBox = Input_Stream_TextBox;
            InputBeschreibungTextBox = Input_beschreibung_TextBox;

            // The extractor list must exist before the check below, which walks it.
            Erstelle_Extratorenliste();

            // This sets Einträge and Datei_gültig from the first extractor that accepts the file
            // extension. If none accepts it, Datei_gültig stays false and Einträge stays null.
            Checke_Dateien_und_Einträge(Playlistdatei_pfad);

            if (Datei_gültig)
            {
                // This replaces the result of the check. Every extractor is tried in the order
                // M3U, PLS, ASX, whatever the extension, and the first one returning at least one
                // entry wins.
                foreach (IPlaylist_Extraktor Extraktor in Extratoren)
                {
                    Einträge = Extraktor.Suche_Einträge(Playlistdatei_pfad);
                    if (Einträge != null && Einträge.Count > 0)
                    {
                        break;
                    }
                    // An empty result is reset to null, so a file that no extractor can read ends
                    // with Einträge null.
                    Einträge = null;
                }
            }

            // The named controls exist only after this call, so the code above must not touch
            // them. The list is filled in Window_Loaded.
            InitializeComponent();
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Erstellt eine Liste der gültigen Extratoren.
        /// </summary>
        private void Erstelle_Extratorenliste()
        {
            Extratoren = new List<IPlaylist_Extraktor>();

            Extratoren.Add(new M3U_Extraktor());
            Extratoren.Add(new PLS_Extraktor());
            Extratoren.Add(new ASX_Extraktor());
        }

        /// <summary>
        /// Prüft die Datei auf passende Endung und ggf. passende Einträge.
        /// </summary>
        /// <param name="Playlistdateipfad"></param>
        private void Checke_Dateien_und_Einträge(String Playlistdateipfad)
        {
            // Only the first extractor whose extension check passes is asked. A null result marks
            // the file invalid, but an empty list still counts as valid.
            foreach (IPlaylist_Extraktor Extraktor in Extratoren)
            {
                if (Extraktor.Check_Dateiendung(Playlistdateipfad))
                {
                    Einträge = Extraktor.Suche_Einträge(Playlistdateipfad);
                    if (Einträge == null)
                    {
                        Datei_gültig = false;
                        break;
                    }
                    Datei_gültig = true;
                    break;
                }
            }
        }
        #endregion
        #region Ereignishandler
        /// <summary>
        /// Initalisierungsereignis.
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Argumente</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The static language event keeps the button and title texts current when the language
            // is switched while the window is open.
            Sprachlader.Sprache_geändert += new Sprachlader.Sprache_geändert_delegate(Texte_setzen);

            Texte_setzen();

            if (Einträge != null && Einträge.Count >= 1)
            {
                foreach (Eintrag Eintrag in Einträge)
                {
                    // Each entry is a Stream_ListBoxItem wrapped in a ListBoxItem.
                    // Eintrag_übernehmen casts through exactly this nesting.
                    Stream_ListBoxItem Neuer_Eintrag = new Stream_ListBoxItem();
                    Neuer_Eintrag.Stream = Eintrag.Stream;
                    Neuer_Eintrag.Beschreibung = Eintrag.Beschreibung;
                    ListBoxItem Neuer_Eintrag_ListBoxItem = new ListBoxItem();
                    Neuer_Eintrag_ListBoxItem.Content = Neuer_Eintrag;
                    Neuer_Eintrag_ListBoxItem.MouseDoubleClick += Eintrag_ListBoxItem_MouseDoubleClick;
                    Einträge_ListBox.Items.Add(Neuer_Eintrag_ListBoxItem);
                }
            }

            // Preselecting the first entry fires SelectionChanged, which enables the insert
            // button.
            if (Einträge_ListBox.Items.Count > 0)
            {
                Einträge_ListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Das geschlossene Fenster nimmt keine Sprachwechsel mehr an.
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Argumente</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            Sprachlader.Sprache_geändert -= new Sprachlader.Sprache_geändert_delegate(Texte_setzen);
        }

        /// <summary>
        /// Doppelklick auf einen ListBoxItem.
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Maustaste etc.</param>
        private void Eintrag_ListBoxItem_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Eintrag_übernehmen(sender);
            //Fenster schließen
            this.Close();
        }

        /// <summary>
        /// Ändert die Zustände der Buttons.
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Argumente</param>
        private void Einträge_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            if (Einträge_ListBox.SelectedIndex > -1)
            {
                Einfügen_Button.IsEnabled = true;
            }
            else
            {
                Einfügen_Button.IsEnabled = false;
            }
        }

        /// <summary>
        /// Button zum Einfügen.
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Argumente</param>
        private void Einfügen_Button_Click(object sender, RoutedEventArgs e)
        {
            // The window closes whether or not an entry was selected.
            if (Einträge_ListBox.SelectedIndex >= 0)
            {
                Eintrag_übernehmen(Einträge_ListBox.SelectedItem);
            }

            this.Close();
        }

        /// <summary>
        /// Abbrechen-Button.
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Argumente</param>
        private void Abbrechen_Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Übernimmt einen Eintrag.
        /// </summary>
        /// <param name="sender">ListBoxItem-Objekt.</param>
        private void Eintrag_übernehmen(object sender)
        {
            // Both casts throw InvalidCastException unless the item is a ListBoxItem holding a
            // Stream_ListBoxItem.
            InputStreamTextBox.Text = ((Stream_ListBoxItem)((ListBoxItem)sender).Content).Stream;
            InputBeschreibungTextBox.Text = ((Stream_ListBoxItem)((ListBoxItem)sender).Content).Beschreibung;
        }
        #endregion
        #region Hilfsmethoden
        /// <summary>
        /// Setzt die Texte der Oberfläche.
        /// </summary>
        private void Texte_setzen()
        {
            Title = Texte.Playlistextraktor.Titel;
            Einfügen_Button.Content = Texte.Playlistextraktor.Einfügen;
            Abbrechen_Button.Content = Texte.Playlistextraktor.Abbrechen;
        }
        #endregion
    }
}
