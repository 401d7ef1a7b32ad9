/*
 * Saves and loads the player's playlists of streams and its settings as two XML files with fixed
 * relative names. Each writer rebuilds its whole file with an indented XmlWriter. Each reader
 * walks its file node by node with XmlReader, keeps boolean flags for the elements it is inside,
 * and fills objects as matching start tags and CDATA sections pass by. A missing file is not an
 * error on reading: Streams_auslesen returns one new playlist and Einstellungen_lesen returns the
 * defaults of Einstellungen.Erstelle. Element names and the use of CDATA must stay the same on
 * both sides, because the stream reader takes playlist names and descriptions only from CDATA
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Miniwebradioplayer.Sprachverwaltung;
using Miniwebradioplayer.Playlist;
using System.Windows;

namespace Miniwebradioplayer
{
    /// <summary>
    /// Verwaltet Einstellungs- und Streamdatei.
    /// </summary>
    class Dateischreiberundleser
    {
        /// <summary>
        /// Dateipfad der Streamdatei. (gleicher Ordner)
        /// </summary>
        const string Streamdateipfad = "Streams.xml";

        /// <summary>
        /// Dateipfad der Einstellungsdatei. (gleicher Ordner)
        /// </summary>
        const string Einstellungsdateipfad = "Einstellungen.xml";

        #region Playlistdatei
        /// <summary>
        /// Funktion um die XML-Streamdatei zu schreiben.
        /// Ist keine vorhanden eine vorhanden wird sie erzeugt.
        /// </summary>
        public void Streams_schreiben(List<Playlist.Playlist> playlists)
        {
            // Both file names are relative; App.Main makes the program's folder the process's
            // current directory, so the files are read and written there.
            if (!File.Exists(Streamdateipfad))
            {
                // Creating the file and closing the returned stream at once releases the handle
                // before XmlWriter.Create opens the same path. XmlWriter.Create overwrites an
                // existing file either way.
                File.Create(Streamdateipfad).Close();
            }
            // Indentation only adds whitespace nodes between elements. Streams_auslesen ignores
            // them because it acts only on start tags, CDATA sections and end tags.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xw = XmlWriter.Create(Streamdateipfad, settings))
            {
                xw.WriteStartDocument();
                // The root name must match the one Streams_auslesen waits for. Nothing is read
                // back until that start tag has been seen.
                xw.WriteStartElement("Miniwebradioplayerstreams");
                // The reader skips comment nodes, so these four lines carry no data.
                xw.WriteComment(" Streamdatei ");
                xw.WriteComment(" Maximal 7 Streams pro Playlist! ");
                xw.WriteComment(" Programm bei Nordlicht ");
                xw.WriteComment(" Grafiken bei Kranich ");
                // Each playlist becomes one Playlist element holding a Name element followed by
                // one Stream element per slot in Einträge, in list order. The reader rebuilds the
                // list in the same order.
                foreach (Playlist.Playlist pl in playlists)
                {
                    xw.WriteStartElement("Playlist");
                    xw.WriteStartElement("Name");
                    // The name goes into a CDATA section because the reader assigns a playlist
                    // name only from a CDATA node seen inside Name.
                    xw.WriteCData(pl.Name);
                    xw.WriteEndElement();

                    foreach (Eintrag e in pl.Einträge)
                    {
                        // Neuer Stream
                        xw.WriteStartElement("Stream");

                        // A null slot still yields an empty Stream element, so later entries keep
                        // their positions. Reading it back creates a new Eintrag with no address
                        // or description taken from the file.
                        if (e != null)
                        {
                            // Adressenabspeicherung
                            xw.WriteStartElement("Adresse");
                            // The address is plain element text, which the reader takes with
                            // ReadString as soon as it meets the Adresse start tag.
                            xw.WriteString(e.Adresse);
                            xw.WriteEndElement();

                            // Beschreibungsabspeicherung
                            xw.WriteStartElement("Beschreibung");
                            // The description is CDATA for the same reason as the playlist name:
                            // the reader takes it from the CDATA node inside Beschreibung.
                            xw.WriteCData(e.Beschreibung);
                            xw.WriteEndElement();
                        }
                        // Stream Ende
                        xw.WriteEndElement();
                    }
                    //Playlist Ende
                    xw.WriteEndElement();
                }
                // Wurzel-Element Ende
                xw.WriteEndElement();
                // WriteEndDocument closes any element still open. The file is released by Close
                // here and again by the Dispose at the end of the using block.
                xw.WriteEndDocument();
                xw.Flush();
                xw.Close();
            }
        }

        /// <summary>
        /// Text der Streamdatei auslesen (gibt eine leere Playlist zurück, falls keine Datei vorhanden ist).
        /// </summary>
        /// <returns>Daten</returns>
        public List<Playlist.Playlist> Streams_auslesen()
        {
            // Without a file the caller still gets a list with one new, empty playlist. An
            // existing file without any Playlist element gives an empty list instead.
            if (!File.Exists(Streamdateipfad))
            {
                return new List<Playlist.Playlist> { new Playlist.Playlist() };
            }
            List<Playlist.Playlist> playlists = new List<Playlist.Playlist>();
            using (XmlReader xml = XmlReader.Create(Streamdateipfad))
            {
                // The flags record which elements the reader is inside: the root, a Playlist, a
                // Stream, Name and Beschreibung. They let short names such as Name or Adresse be
                // matched only in their proper place.
                bool Startpunkt_gefunden = false,
                    Playlist_gefunden = false,
                    Stream_gefunden = false,
                    Playlistname_gefunden = false,
                    Beschreibung_gefunden = false;
                // Read visits every node in document order, and each pass tests the current node
                // as start tag, then as CDATA section, then as end tag. ReadString moves the
                // reader forward, so any test that follows a ReadString call in the same pass sees
                // the node where the reader stopped.
                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        // Startpunkt der Steams finden
                        if (xml.Name == "Miniwebradioplayerstreams")
                        {
                            Startpunkt_gefunden = true;
                        }

                        // Nach Playlists suchen
                        if (Startpunkt_gefunden)
                        {
                            // Every Playlist start tag appends a new playlist. All names and
                            // streams that follow are written into the last element of the list
                            // until the next Playlist start tag appears.
                            if (xml.Name == "Playlist")
                            {
                                // Beginn einer Playlist
                                Playlist_gefunden = true;
                                playlists.Add(new Playlist.Playlist());
                            }
                            // Ist Playlist gefunden
                            if (Playlist_gefunden)
                            {
                                // Nach Playlistnamen suchen
                                if (xml.Name == "Name")
                                {
                                    // Set while inside Name, so the CDATA branch below knows the
                                    // text is the playlist name.
                                    Playlistname_gefunden = true;
                                }

                                // Nach Streams suchen
                                if (xml.Name == "Stream")
                                {
                                    // Beginn eines Streams
                                    Stream_gefunden = true;
                                    // The new Eintrag is placed at the index equal to the
                                    // playlist's current Anzahl_Einträge. The Adresse and
                                    // Beschreibung reads address it as Anzahl_Einträge - 1, which
                                    // relies on this call raising that count.
                                    playlists[playlists.Count - 1].Set_Eintrag(playlists[playlists.Count - 1].Anzahl_Einträge, new Eintrag());
                                }
                                // Ist Stream gefunden
                                if (Stream_gefunden)
                                {
                                    // Ist die gültige Adresse des Streams gefunden
                                    if (xml.Name == "Adresse")
                                    {
                                        // ReadString returns the element's text and moves the
                                        // reader past it, so the Beschreibung test below sees a
                                        // different node in this pass.
                                        playlists[playlists.Count - 1].Einträge[playlists[playlists.Count - 1].Anzahl_Einträge - 1].Adresse = xml.ReadString();
                                    }

                                    // Ist die Beschreibung des Streams gefunden
                                    if (xml.Name == "Beschreibung")
                                    {
                                        // Only marks the element; the description itself arrives
                                        // as the following CDATA node.
                                        Beschreibung_gefunden = true;
                                    }
                                }
                            }
                        }
                    }
                    if (xml.NodeType == XmlNodeType.CDATA)
                    {
                        // A CDATA node counts as the playlist name only while the Name flag is
                        // set, which keeps descriptions from overwriting names.
                        if (Playlistname_gefunden)
                        {
                            playlists[playlists.Count - 1].Name = xml.ReadString();
                        }

                        if (Beschreibung_gefunden)
                        {
                            // The description goes to the entry added by the most recent Stream
                            // start tag of the last playlist.
                            playlists[playlists.Count - 1].Einträge[playlists[playlists.Count - 1].Anzahl_Einträge - 1].Beschreibung = xml.ReadString();
                        }
                    }
                    // Ende eines Elements gefunden
                    if (xml.NodeType == XmlNodeType.EndElement)
                    {
                        // Leaving the root stops all matching of start tags, so elements after the
                        // root's end tag are ignored.
                        if (xml.Name == "Miniwebradioplayerstreams")
                        {
                            Startpunkt_gefunden = false;
                        }

                        if (Playlist_gefunden)
                        {
                            // Ende der Playlist gefunden
                            if (xml.Name == "Playlist")
                            {
                                // Null_check runs once per playlist, at its end tag, after all of
                                // its streams have been read.
                                playlists[playlists.Count - 1].Null_check();
                                Playlist_gefunden = false;
                            }

                            // Ende des Playlistnamens gefunden
                            if (xml.Name == "Name")
                            {
                                // Cleared here so later CDATA sections in the same playlist are
                                // not taken as its name.
                                Playlistname_gefunden = false;
                            }

                            // Ist Stream gefunden
                            if (Stream_gefunden)
                            {
                                // Ende eines Streams gefunden
                                if (xml.Name == "Stream")
                                {
                                    // After a Stream ends, Adresse and Beschreibung tags are no
                                    // longer matched until the next Stream start tag.
                                    Stream_gefunden = false;
                                }

                                // Ende der Beschreibung des Streams gefunden
                                if (xml.Name == "Beschreibung")
                                {
                                    // Ends description capture, so a later CDATA section is not
                                    // mistaken for it.
                                    Beschreibung_gefunden = false;
                                }
                            }
                        }
                    }
                }
                xml.Close();
            }
            // A malformed file makes the reader throw an XmlException, which is not caught here
            // and reaches the caller.
            return playlists;
        }
        #endregion

        #region Einstellungen
        /// <summary>
        /// Die Funktion schreibt die gegebenen Einstellungen in die Konfigurationsdatei.
        /// gleiche Dateien im Ordner werden überschreiben!
        /// </summary>
        public void Einstellungen_schreiben(Einstellungen playereinstellungen)
        {
            if (!File.Exists(Einstellungsdateipfad))
            {
                // Same pattern as for the stream file: the empty file is created and its handle
                // released before the writer opens the path and overwrites it.
                File.Create(Einstellungsdateipfad).Close();
            }
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xw = XmlWriter.Create(Einstellungsdateipfad, settings))
            {
                xw.WriteStartDocument();

                // This root and the Einstellungen element below it must match what
                // Einstellungen_lesen checks before it reads any value.
                xw.WriteStartElement("Miniwebradioplayer");

                // Einstellungenknoten
                xw.WriteStartElement("Einstellungen");
                {
                    // Playlist
                    xw.WriteStartElement("Gewählte_Playlist");
                    // Decimal values are written with a decimal point under every culture;
                    // Einstellungen_lesen also reads the decimal comma of older files.
                    xw.WriteString(playereinstellungen.Playlistnummer.ToString());
                    xw.WriteEndElement();
                    // Stream
                    xw.WriteStartElement("Gewählter_Stream");
                    xw.WriteString(playereinstellungen.Streamnummer.ToString());
                    xw.WriteEndElement();
                    // Lautstärke
                    xw.WriteStartElement("Lautstärke");
                    // For example, a volume of 87.5 is stored as "87.5" on a German system as well
                    // as on an English one.
                    xw.WriteString(playereinstellungen.Lautstärke.ToString(CultureInfo.InvariantCulture));
                    xw.WriteEndElement();
                    // Immer_im_Vordergrund
                    xw.WriteStartElement("Immer_im_Vordergrund");
                    // bool.ToString writes True or False, which bool.Parse in Einstellungen_lesen
                    // reads back.
                    xw.WriteString(playereinstellungen.Immer_im_Vordergrund.ToString());
                    xw.WriteEndElement();
                    // Stream beim Start starten
                    xw.WriteStartElement("Stream_beim_Playerstart_starten");
                    xw.WriteString(playereinstellungen.Stream_beim_Playerstart_starten.ToString());
                    xw.WriteEndElement();

                    // Spektrumsdaten
                    // Spektrumknoten
                    xw.WriteStartElement("Spektrum");
                    {
                        // Anzeigen
                        xw.WriteStartElement("Anzeigen");
                        // The five spectrum values sit inside their own Spektrum element. The
                        // reader matches their short names only while inside it.
                        xw.WriteString(playereinstellungen.Spektrum_anzeigen.ToString());
                        xw.WriteEndElement();
                        //Schatten
                        xw.WriteElementString("Schatten", playereinstellungen.Spektrum_Schatten_anzeigen.ToString());
                        // FPS
                        xw.WriteStartElement("FPS");
                        xw.WriteString(playereinstellungen.Spektrum_FPS.ToString());
                        xw.WriteEndElement();
                        //Modus
                        xw.WriteElementString("Modus", playereinstellungen.Spektrum_Modus.ToString());
                        //Reglerabhängig
                        xw.WriteElementString("Reglerabhängig", playereinstellungen.Spektrum_reglerabhängig.ToString());
                    }
                    // Closes Spektrum; the values written after it are children of Einstellungen
                    // again.
                    xw.WriteEndElement();

                    // Transparenz
                    xw.WriteStartElement("Transparenz");
                    // Transparenz is written like Lautstärke, so the default 0.8 is stored as
                    // "0.8".
                    xw.WriteString(playereinstellungen.Transparenz.ToString(CultureInfo.InvariantCulture));
                    xw.WriteEndElement();

                    // Sprache
                    xw.WriteStartElement("Sprache");
                    // The language is taken from Sprachlader.Geladene_Sprache, not from the
                    // Sprache field of the passed settings. It is stored as CDATA, whose content
                    // ReadString returns when the file is read.
                    xw.WriteCData(Sprachlader.Geladene_Sprache);
                    xw.WriteEndElement();
                }
                // Einstellungenknotenende
                xw.WriteEndElement();

                // Wurzelknotenende
                xw.WriteEndElement();

                // The root was closed explicitly above, so the document's elements are all closed
                // before Flush writes them out.
                xw.Flush();
                xw.Close();
            }
        }

        /// <summary>
        /// Einstellungen Struktur
        /// </summary>
        public struct Einstellungen
        {
            /// <summary>
            /// Anzahl des Playlist-Index
            /// </summary>
            public int Playlistnummer;
            /// <summary>
            /// Anzahl der Stream-Index
            /// </summary>
            public int Streamnummer;
            /// <summary>
            /// Anzahl der Hardwarelautstärke
            /// </summary>
            public double Lautstärke;
            /// <summary>
            /// immer im Vordergrund?
            /// </summary>
            public bool Immer_im_Vordergrund;
            /// <summary>
            /// Spektrum Anzeigen?
            /// </summary>
            public bool Spektrum_anzeigen;
            /// <summary>
            /// Spektrum Schatten Anzeigen?
            /// </summary>
            public bool Spektrum_Schatten_anzeigen;
            /// <summary>
            /// Spektrum soll reglerabhängig sein?
            /// </summary>
            public bool Spektrum_reglerabhängig;
            /// <summary>
            /// Spektrum Fps?
            /// </summary>
            public int Spektrum_FPS;
            /// <summary>
            /// Spektrum Modus?
            /// </summary>
            public byte Spektrum_Modus;
            /// <summary>
            /// Transparenz?
            /// </summary>
            public double Transparenz;
            /// <summary>
            /// Stream starten?
            /// </summary>
            public bool Stream_beim_Playerstart_starten;
            /// <summary>
            /// geladene Sprache?
            /// </summary>
            public string Sprache;

            /// <summary>
            /// Gibt die Standardwerte zurück.
            /// </summary>
            /// <returns></returns>
            public static Einstellungen Erstelle()
            {
                // Defaults in parameter order: Playlistnummer 0, Streamnummer 1, Lautstärke 100.0,
                // Immer_im_Vordergrund false, Spektrum_anzeigen, Spektrum_Schatten_anzeigen and
                // Spektrum_reglerabhängig true, Spektrum_FPS 30, Spektrum_Modus 0, Transparenz
                // 0.8, Stream_beim_Playerstart_starten false and Sprache empty.
                return Erstelle(0, 1, 100.0, false, true, true, true, 30, 0, 0.8, false,"");
            }

            /// <summary>
            /// Gibt die aus den übergebenen Daten erzeugten Einstellungen zurück.
            /// </summary>
            /// <param name="Playlistnummer"></param>
            /// <param name="Streamnummer"></param>
            /// <param name="Lautstärke"></param>
            /// <param name="Immer_im_Vordergrund"></param>
            /// <param name="Spektrum_anzeigen"></param>
            /// <param name="Spektrum_Schatten_anzeigen"></param>
            /// <param name="Spektrum_reglerabhängig"></param>
            /// <param name="Spektrum_FPS"></param>
            /// <param name="Spektrum_Modus"></param>
            /// <param name="Transparenz"></param>
            /// <param name="Stream_beim_Playerstart_starten"></param>
            /// <param name="Sprache"></param>
            /// <returns></returns>
            public static Einstellungen Erstelle(
                int Playlistnummer,
                int Streamnummer,
                double Lautstärke,
                bool Immer_im_Vordergrund,
                bool Spektrum_anzeigen,
                bool Spektrum_Schatten_anzeigen,
                bool Spektrum_reglerabhängig,
                int Spektrum_FPS,
                byte Spektrum_Modus,
                double Transparenz,
                bool Stream_beim_Playerstart_starten,
                string Sprache
                )
            {
                // On each line of the initializer, the name left of = is the struct field and the
                // name right of it is the parameter of the same name. Every parameter therefore
                // reaches its own field whatever order the lines are in.
                return new Einstellungen
                {
                    Playlistnummer = Playlistnummer,
                    Streamnummer = Streamnummer,
                    Lautstärke = Lautstärke,
                    Immer_im_Vordergrund = Immer_im_Vordergrund,
                    Spektrum_anzeigen = Spektrum_anzeigen,
                    Spektrum_Schatten_anzeigen = Spektrum_Schatten_anzeigen,
                    Spektrum_reglerabhängig = Spektrum_reglerabhängig,
                    Spektrum_FPS = Spektrum_FPS,
                    Transparenz = Transparenz,
                    Stream_beim_Playerstart_starten = Stream_beim_Playerstart_starten,
                    Spektrum_Modus = Spektrum_Modus,
                    Sprache = Sprache
                };
            }
        }

        /// <summary>
        /// Die Funktion liest die Einstellungen aus der Konfigurationsdatei.
        /// </summary>
        public Einstellungen Einstellungen_lesen()
        {
            // Datei vorhanden?
            if (!File.Exists(Einstellungsdateipfad))
            {
                // Without a settings file, every value is the default from Erstelle.
                return Einstellungen.Erstelle();
            }

            // Reading starts from the defaults, so any element missing from the file keeps its
            // default; for example, a file without a Spektrum element still gives Spektrum_FPS 30.
            Einstellungen Lesebuffer = Einstellungen.Erstelle();

            using (XmlReader xml = XmlReader.Create(Einstellungsdateipfad))
            {
                // The flags mark the root, the Einstellungen element and the Spektrum element. A
                // value is only read while the flags of all its enclosing elements are set.
                bool Wurzelknoten_Start_gefunden = false,
                    Punkt_gefunden = false,
                    Spektrumpunkt_gefunden = false;
                // Durchlauf von Dateianfang bis Dateiende
                while (xml.Read())
                {
                    // Nur hineinspringen in die Elemente
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        // Einstellungenstart gefunden
                        if (xml.Name == "Miniwebradioplayer")
                        {
                            Wurzelknoten_Start_gefunden = true;
                        }
                        // Ist Einstellungenknoten gefunden
                        if (Wurzelknoten_Start_gefunden)
                        {
                            // Einstellungenknoten
                            if (xml.Name == "Einstellungen")
                            {
                                Punkt_gefunden = true;
                            }
                            // Ist Einstellungenknoten gefunden
                            if (Punkt_gefunden)
                            {
                                // Playlist
                                if (xml.Name == "Gewählte_Playlist")
                                {
                                    // int.Parse, bool.Parse and byte.Parse throw on text they
                                    // cannot read, such as an empty element or a byte above 255.
                                    // Nothing here catches it, so one bad value ends the whole
                                    // read.
                                    Lesebuffer.Playlistnummer = int.Parse(xml.ReadString());
                                }
                                // Stream
                                if (xml.Name == "Gewählter_Stream")
                                {
                                    Lesebuffer.Streamnummer = int.Parse(xml.ReadString());
                                }
                                // Lautstärke
                                if (xml.Name == "Lautstärke")
                                {
                                    // A decimal point, or the decimal comma of older files.
                                    Lesebuffer.Lautstärke = double.Parse(xml.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                                }
                                // Immer_im_Vordergrund
                                if (xml.Name == "Immer_im_Vordergrund")
                                {
                                    // bool.Parse accepts True and False in any letter case.
                                    Lesebuffer.Immer_im_Vordergrund = bool.Parse(xml.ReadString());
                                }
                                // Stream_beim_Playerstart
                                if (xml.Name == "Stream_beim_Playerstart_starten")
                                {
                                    Lesebuffer.Stream_beim_Playerstart_starten = bool.Parse(xml.ReadString());
                                }
                                // Spektrumknoten
                                if (xml.Name == "Spektrum")
                                {
                                    Spektrumpunkt_gefunden = true;
                                }
                                // Ist Spektrumknoten gefunden
                                if (Spektrumpunkt_gefunden)
                                {
                                    // Anzeigen, Schatten, FPS, Modus and Reglerabhängig are
                                    // matched only inside Spektrum, so these short names are not
                                    // read from elsewhere in Einstellungen.
                                    if (xml.Name == "Anzeigen")
                                    {
                                        Lesebuffer.Spektrum_anzeigen = bool.Parse(xml.ReadString());
                                    }
                                    if (xml.Name == "Schatten")
                                    {
                                        Lesebuffer.Spektrum_Schatten_anzeigen = bool.Parse(xml.ReadString());
                                    }
                                    if (xml.Name == "FPS")
                                    {
                                        Lesebuffer.Spektrum_FPS = int.Parse(xml.ReadString());
                                    }
                                    if (xml.Name == "Modus")
                                    {
                                        // Spektrum_Modus is a byte, so the stored text must be a
                                        // whole number from 0 to 255.
                                        Lesebuffer.Spektrum_Modus = byte.Parse(xml.ReadString());
                                    }
                                    if (xml.Name == "Reglerabhängig")
                                    {
                                        Lesebuffer.Spektrum_reglerabhängig = bool.Parse(xml.ReadString());
                                    }
                                }
                                // Transparenz
                                if (xml.Name == "Transparenz")
                                {
                                    // As with Lautstärke, commas become points first, so an older
                                    // "0,8" and a newer "0.8" both parse to 0.8.
                                    Lesebuffer.Transparenz = double.Parse(xml.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                                }
                                // Sprache
                                if (xml.Name == "Sprache")
                                {
                                    // ReadString returns the CDATA content written by
                                    // Einstellungen_schreiben. Without a Sprache element, the
                                    // default empty string stays.
                                    Lesebuffer.Sprache = xml.ReadString();
                                }
                            }
                        }
                    }
                    // Ende eines Elements gefunden
                    if (xml.NodeType == XmlNodeType.EndElement)
                    {
                        // Einstellungenende gefunden
                        if (xml.Name == "Miniwebradioplayer")
                        {
                            // Closing the root stops all matching of start tags, so elements after
                            // it are ignored.
                            Wurzelknoten_Start_gefunden = false;
                        }
                        // Ist Einstellungenknoten gefunden
                        if (Wurzelknoten_Start_gefunden)
                        {
                            // Einstellungenknotenende
                            if (xml.Name == "Einstellungen")
                            {
                                // After Einstellungen closes, no setting names are matched even if
                                // they appear again inside the root.
                                Punkt_gefunden = false;
                            }

                            // Ist der Einstellungenknoten gefunden
                            if (Punkt_gefunden)
                            {
                                // Spektrumknotenende
                                if (xml.Name == "Spektrum")
                                {
                                    // Clearing this stops the short spectrum names from matching
                                    // in the rest of Einstellungen.
                                    Spektrumpunkt_gefunden = false;
                                }
                            }
                        }
                    }
                }
                xml.Close();
            }
            return Lesebuffer;
        }
        #endregion
    }
}
