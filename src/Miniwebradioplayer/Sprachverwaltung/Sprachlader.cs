/*
 * Finds the language XML files in the "Languages" folder, which is resolved against the current
 * directory. It keeps only those whose opening Language tag carries the expected Ident attribute,
 * and takes each kept file's display name from that tag. Lade_Sprachdatei streams a chosen file
 * and copies element texts into the static Texte fields. To know which field an element belongs
 * to, it keeps one boolean flag per section, set on the section's start tag and cleared on its end
 * tag. It remembers the loaded path so the same file is not read twice, and raises
 * Sprache_geändert after each completed load. Sprachdateien is null until a search has found the
 * folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Miniwebradioplayer.Sprachverwaltung
{
    public static class Sprachlader
    {
        public const string Sprachdateienordner = "Languages";
        public const string Sprachdateiendung = ".xml";
        public const string Sprachdatei_Ident = "MWP-Languagefile";

        /// <summary>
        /// Parameterless notification; subscribers read the new texts from Texte themselves.
        /// </summary>
        public delegate void Sprache_geändert_delegate();

        public static event Sprache_geändert_delegate Sprache_geändert;

        /// <summary>
        /// Replaced as a whole by Suche_Sprachdateien; it keeps its previous value, null at first,
        /// when the folder does not exist.
        /// </summary>
        public static List<Sprachdatei> Sprachdateien = null;
        /// <summary>
        /// Display name of the last fully read file, set together with Geladene_Sprachdatei_Pfad.
        /// </summary>
        public static string Geladene_Sprache = null;
        /// <summary>
        /// Compared against the requested path so that loading the same file again returns early
        /// without reading it or raising the event.
        /// </summary>
        private static string Geladene_Sprachdatei_Pfad = null;

        public static void Suche_Sprachdateien()
        {
            // A missing folder leaves Sprachdateien unchanged rather than setting it to an empty
            // list.
            if (!Directory.Exists(Sprachdateienordner))
                return;

            // Only files directly in the folder are listed; subfolders are not searched.
            string[] dateien = Directory.GetFiles(Sprachdateienordner);
            List<Sprachdatei> gefundene = new List<Sprachdatei>(dateien.Length);
            foreach (string datei in dateien)
            {
                // The comparison is exact and case-sensitive, so a file ending in ".XML" is not
                // picked up.
                if (Path.GetExtension(datei) == Sprachdateiendung)
                    gefundene.Add(Sprachdatei.Erstelle("", datei));
            }

            // Entries are removed in place during the loop; RemoveAt(index--) makes the next
            // iteration test the same index again, which now holds the entry that followed the
            // removed one.
            for (int index = 0; index < gefundene.Count; index++)
            {
                string inhalt;
                try
                {
                    // The whole file is read as text, but only its opening Language tag is
                    // examined below.
                    using (StreamReader reader = new StreamReader(gefundene[index].Pfad))
                    {
                        inhalt = reader.ReadToEnd();
                        reader.Close();
                    }
                }
                catch
                {
                    // A file that cannot be opened or read is dropped without reporting an error.
                    gefundene.RemoveAt(index--);
                    continue;
                }

                if (string.IsNullOrEmpty(inhalt))
                {
                    gefundene.RemoveAt(index--);
                }
                else
                {
                    // The search includes the trailing space, so a Language tag needs at least one
                    // attribute after its name to be found.
                    int start = inhalt.IndexOf("<Language ");
                    if (start < 0)
                    {
                        gefundene.RemoveAt(index--);
                        continue;
                    }

                    inhalt = inhalt.Substring(start);
                    // Keeps only the opening tag, for example <Language Ident="MWP-Languagefile"
                    // Name="Deutsch">. If no ">" follows, IndexOf returns -1, the length becomes
                    // 0, and the resulting empty string fails the Ident check below.
                    inhalt = inhalt.Substring(0, inhalt.IndexOf(">") + 1);
                    // The attribute must be written exactly as Ident="MWP-Languagefile", with
                    // double quotes and no spaces around the equals sign.
                    if (!inhalt.Contains("Ident=\"" + Sprachdatei_Ident + "\""))
                    {
                        gefundene.RemoveAt(index--);
                    }
                    else
                    {
                        // Adding 6 skips the six characters of Name=" itself. In the example tag
                        // this leaves Deutsch">, and the next line cuts at the first quote to give
                        // "Deutsch".
                        inhalt = inhalt.Substring(inhalt.IndexOf("Name=\"") + 6);
                        gefundene[index].Name = inhalt.Substring(0, inhalt.IndexOf('"'));
                    }
                }
            }

            // The list is published only after every file has been checked, and the kept entries
            // stay in the order GetFiles returned them.
            Sprachdateien = gefundene;
        }

        public static void Lade_Sprachdatei(Sprachdatei Sprache)
        {
            // Sprache must not be null, since its path is read here; requesting the already loaded
            // file is a no-op and raises no event.
            if (Geladene_Sprachdatei_Pfad == Sprache.Pfad)
                return;

            // A file that no longer exists is ignored silently, and the previously loaded language
            // stays recorded.
            if (!File.Exists(Sprache.Pfad))
                return;

            // Exceptions from the reader, such as on malformed XML, leave this method before the
            // path is recorded. Any Texte fields assigned before the error keep their new values.
            using (XmlReader reader = XmlReader.Create(Sprache.Pfad))
            {
                // Top-level section flags can be set anywhere in the document. The context menu
                // flag and its four subsection flags change only while imPlayer is true.
                bool imPlayer = false;
                bool imKontextmenü = false;
                bool imAusgabegeräte = false;
                bool imAnzeige = false;
                bool imSpektrum = false;
                bool imPlugins = false;
                bool imThumbnail = false;
                bool imStreamfenster = false;
                bool imPlaylistfenster = false;
                bool imPlaylistextraktor = false;
                bool imUpdateloader = false;
                bool imInfofenster = false;

                while (reader.Read())
                {
                    // Section flags are set before the field assignments below, so child elements
                    // are matched in the same pass that reads them.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Abschnitt erkennen
                        if (reader.Name == "Player") imPlayer = true;
                        // Section names are matched on any element, so an element named
                        // Streamwindow inside Thumbnail also sets imStreamfenster until its own
                        // end tag clears it.
                        if (reader.Name == "Thumbnail") imThumbnail = true;
                        if (reader.Name == "Streamwindow") imStreamfenster = true;
                        if (reader.Name == "Playlistwindow") imPlaylistfenster = true;
                        if (reader.Name == "Playlistextractorwindow") imPlaylistextraktor = true;
                        if (reader.Name == "Updateloader") imUpdateloader = true;
                        if (reader.Name == "Infowindow") imInfofenster = true;

                        // Menu texts are taken only inside Player and then Contextmenu; the same
                        // element names elsewhere do not reach these fields.
                        if (imPlayer)
                        {
                            if (reader.Name == "Contextmenu") imKontextmenü = true;

                            if (imKontextmenü)
                            {
                                if (reader.Name == "Sounddevice") imAusgabegeräte = true;
                                if (reader.Name == "Appearance") imAnzeige = true;
                                if (reader.Name == "Spektrum") imSpektrum = true;
                                if (reader.Name == "Plugins") imPlugins = true;

                                // Playlists and Autostart sit directly under Contextmenu, so they
                                // are read whatever subsection flags are set.
                                if (reader.Name == "Playlists")
                                    Texte.Player.Kontextmenü.Playlisten = reader.ReadString();
                                if (reader.Name == "Autostart")
                                    Texte.Player.Kontextmenü.Autostart = reader.ReadString();

                                // Header occurs in three subsections; the active flag decides the
                                // target, so a Header inside Spektrum goes only to
                                // Kontextmenü.Spektrum.Text.
                                if (imAnzeige)
                                {
                                    if (reader.Name == "Header")
                                        Texte.Player.Kontextmenü.Anzeige.Text = reader.ReadString();
                                    if (reader.Name == "Languages")
                                        Texte.Player.Kontextmenü.Anzeige.Sprachen = reader.ReadString();
                                    if (reader.Name == "Transparency")
                                        Texte.Player.Kontextmenü.Anzeige.Transparenz = reader.ReadString();
                                    if (reader.Name == "Foreground")
                                        Texte.Player.Kontextmenü.Anzeige.Immer_im_Vordergrund = reader.ReadString();
                                }

                                // Update is also read under Plugins; only the subsection flag
                                // separates Ausgabegeräte.Aktualisieren from
                                // Plugins.Aktualisieren.
                                if (imAusgabegeräte)
                                {
                                    if (reader.Name == "Header")
                                        Texte.Player.Kontextmenü.Ausgabegeräte.Text = reader.ReadString();
                                    if (reader.Name == "Update")
                                        Texte.Player.Kontextmenü.Ausgabegeräte.Aktualisieren = reader.ReadString();
                                }

                                if (imSpektrum)
                                {
                                    if (reader.Name == "Header")
                                        Texte.Player.Kontextmenü.Spektrum.Text = reader.ReadString();
                                    if (reader.Name == "Show_spektrum")
                                        Texte.Player.Kontextmenü.Spektrum.Spektrum_anzeigen = reader.ReadString();
                                    if (reader.Name == "Show_shadow")
                                        Texte.Player.Kontextmenü.Spektrum.Schatten_anzeigen = reader.ReadString();
                                    if (reader.Name == "Peak")
                                        Texte.Player.Kontextmenü.Spektrum.Ausschlag_reglerabhängig = reader.ReadString();
                                    if (reader.Name == "Spektrum_FPS")
                                        Texte.Player.Kontextmenü.Spektrum.Spektrum_FPS = reader.ReadString();
                                }

                                if (imPlugins)
                                {
                                    if (reader.Name == "Title")
                                        Texte.Player.Kontextmenü.Plugins.Titel = reader.ReadString();
                                    if (reader.Name == "Active")
                                        Texte.Player.Kontextmenü.Plugins.Aktiv = reader.ReadString();
                                    if (reader.Name == "Properties")
                                        Texte.Player.Kontextmenü.Plugins.Einstellungen = reader.ReadString();
                                    if (reader.Name == "Update")
                                        Texte.Player.Kontextmenü.Plugins.Aktualisieren = reader.ReadString();
                                }
                            }
                        }

                        // The window sections are tested independently of imPlayer, so their
                        // elements are read wherever their section flag is set.
                        if (imThumbnail)
                        {
                            if (reader.Name == "Play")
                                Texte.Thumbnail.Play = reader.ReadString();
                            if (reader.Name == "Stop")
                                Texte.Thumbnail.Stop = reader.ReadString();
                            if (reader.Name == "Extratext1")
                                Texte.Thumbnail.Extratext1 = reader.ReadString();
                            if (reader.Name == "Streamwindow")
                                Texte.Thumbnail.Streamfenster = reader.ReadString();
                        }

                        // Title is shared by several window sections; the section flag routes each
                        // occurrence to its window's field.
                        if (imStreamfenster)
                        {
                            if (reader.Name == "Title")
                                Texte.Streamfenster.Titel = reader.ReadString();
                            if (reader.Name == "Streamboxes")
                                Texte.Streamfenster.Streamboxen = reader.ReadString();
                            if (reader.Name == "Description")
                                Texte.Streamfenster.Beschreibung = reader.ReadString();
                            if (reader.Name == "Savebutton")
                                Texte.Streamfenster.Speichern = reader.ReadString();
                            if (reader.Name == "Playlistmanagmendbutton")
                                Texte.Streamfenster.Playlistfenster = reader.ReadString();
                            if (reader.Name == "Useplaylistbutton")
                                Texte.Streamfenster.Playlist_nutzen = reader.ReadString();
                            if (reader.Name == "Savequestion_text")
                                Texte.Streamfenster.Speichern_Abfrage_Text = reader.ReadString();
                            if (reader.Name == "Savequestion_title")
                                Texte.Streamfenster.Speichern_Abfrage_Titel = reader.ReadString();
                        }

                        if (imPlaylistfenster)
                        {
                            if (reader.Name == "Title")
                                Texte.Playlistfenster.Titel = reader.ReadString();
                            if (reader.Name == "Playlistlabel")
                                Texte.Playlistfenster.Playlistlabel = reader.ReadString();
                        }

                        if (imPlaylistextraktor)
                        {
                            if (reader.Name == "Title")
                                Texte.Playlistextraktor.Titel = reader.ReadString();
                            if (reader.Name == "Insertbutton")
                                Texte.Playlistextraktor.Einfügen = reader.ReadString();
                            if (reader.Name == "Abortbutton")
                                Texte.Playlistextraktor.Abbrechen = reader.ReadString();
                        }

                        if (imUpdateloader)
                        {
                            // This section expects the element name Titel, unlike the other
                            // windows, which use Title.
                            if (reader.Name == "Titel")
                                Texte.Updateloader.Titel = reader.ReadString();
                            if (reader.Name == "Update")
                                Texte.Updateloader.Updaten = reader.ReadString();
                            if (reader.Name == "Abort")
                                Texte.Updateloader.Abbrechen = reader.ReadString();
                            if (reader.Name == "New_version")
                                Texte.Updateloader.Neue_Version = reader.ReadString();
                            if (reader.Name == "Loading")
                                Texte.Updateloader.Lädt = reader.ReadString();
                            if (reader.Name == "Error")
                                Texte.Updateloader.Error = reader.ReadString();
                        }

                        // Only texts present in the file are replaced; a missing element leaves
                        // the Texte field at its previous value.
                        if (imInfofenster)
                        {
                            if (reader.Name == "Title")
                                Texte.Infofenster.Titel = reader.ReadString();
                            if (reader.Name == "Programmer")
                                Texte.Infofenster.Programmierer = reader.ReadString();
                            if (reader.Name == "Grafics_and_Idea")
                                Texte.Infofenster.Grafik_und_Idee = reader.ReadString();
                            if (reader.Name == "Testers")
                                Texte.Infofenster.Tester = reader.ReadString();
                            if (reader.Name == "BassCredits")
                                Texte.Infofenster.BassCredits = reader.ReadString();
                            if (reader.Name == "First_version")
                                Texte.Infofenster.Erste_Version = reader.ReadString();
                            if (reader.Name == "Technical_information")
                                Texte.Infofenster.Technische_Infos = reader.ReadString();
                            if (reader.Name == "Version")
                                Texte.Infofenster.Version = reader.ReadString();
                        }
                    }

                    // An end tag clears a flag only when the flag is set and the tag names that
                    // same section.
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // Abschnitt verlassen
                        if (imPlayer && reader.Name == "Player") imPlayer = false;
                        if (imThumbnail && reader.Name == "Thumbnail") imThumbnail = false;
                        if (imStreamfenster && reader.Name == "Streamwindow") imStreamfenster = false;
                        if (imPlaylistfenster && reader.Name == "Playlistwindow") imPlaylistfenster = false;
                        if (imPlaylistextraktor && reader.Name == "Playlistextractorwindow") imPlaylistextraktor = false;
                        if (imUpdateloader && reader.Name == "Updateloader") imUpdateloader = false;
                        if (imInfofenster && reader.Name == "Infowindow") imInfofenster = false;

                        // Contextmenu and its subsections are cleared only while imPlayer is still
                        // true. In well-formed input their end tags always come before the end tag
                        // of Player.
                        if (imPlayer)
                        {
                            if (imKontextmenü && reader.Name == "Contextmenu") imKontextmenü = false;

                            if (imKontextmenü)
                            {
                                if (imAusgabegeräte && reader.Name == "Sounddevice") imAusgabegeräte = false;
                                if (imAnzeige && reader.Name == "Appearance") imAnzeige = false;
                                if (imSpektrum && reader.Name == "Spektrum") imSpektrum = false;
                                if (imPlugins && reader.Name == "Plugins") imPlugins = false;
                            }
                        }
                    }
                }

                reader.Close();
            }

            // Erst eine ganz gelesene Datei gilt als geladen; eine fehlende oder kaputte wird beim
            // nächsten Versuch wieder gelesen
            Geladene_Sprachdatei_Pfad = Sprache.Pfad;
            // Geladene_Sprache changes only here, together with the path, after the whole file was
            // read without an exception.
            Geladene_Sprache = Sprache.Name;

            // Listeners run synchronously on the calling thread, after every Texte field from this
            // file has been assigned.
            Sprache_geändert_event_werfen();
        }

        private static void Sprache_geändert_event_werfen()
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            Sprache_geändert_delegate handler = Sprache_geändert;
            if (handler == null)
                return;
            handler();
        }
    }
}
