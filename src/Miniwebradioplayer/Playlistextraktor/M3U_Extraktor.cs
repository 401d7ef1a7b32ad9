using System.Collections.Generic;
using Miniwebradioplayer.Playlistextraktor.Dateistrukturen;
using System;
using System.IO;

namespace Miniwebradioplayer.Playlistextraktor
{
    /// <summary>
    /// Extrahiert Daten aus m3u-Dateien.
    /// </summary>
    public class M3U_Extraktor : IPlaylist_Extraktor
    {
        /// <summary>
        /// Die Dateiendung mit dem Punkt. (z.B. ".m3u")
        /// </summary>
        public const string Endung = ".m3u";

        /// <summary>
        /// Den übergebenen Dateinamen auf passende Endung prüfen.
        /// </summary>
        /// <param name="Playlistdateipfad">Der zuprüfende Dateipfad.</param>
        /// <returns></returns>
        public bool Check_Dateiendung(string Playlistdateipfad)
        {
            // An empty path is rejected before Path.GetExtension runs.
            if (Playlistdateipfad == "")
            {
                return false;
            }
            // The extension is lower-cased first, so "radio.M3U" yields ".m3u" and matches.
            if (Path.GetExtension(Playlistdateipfad).ToLower() == Endung)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bestimmung der Einträge in der übergebenen Playlistdatei.
        /// </summary>
        /// <param name="Playlistdateiname">der Pfad zur Datei</param>
        /// <returns>Liste mit Web-Adressen (Pfade) zu Streams und Beschreibung</returns>
        public List<Eintrag> Suche_Einträge(string Playlistdateiname)
        {
            List<Eintrag> Einträge = new List<Eintrag>();
            bool Null_check = false;
            if (File.Exists(Playlistdateiname))
            {
                // Textdatei dem String Inhalt zugeordnet
                string Inhalt = "";
                using (StreamReader sr = new StreamReader(Playlistdateiname))
                {

                    Inhalt = sr.ReadToEnd();
                    sr.Close();
                }
                if (Inhalt == "")
                {
                    Null_check = true;
                }
                else if (Inhalt.StartsWith("#EXTM3U"))
                {
                    // Files beginning with #EXTM3U go to the parser that also reads #EXTINF
                    // descriptions; all others are read as plain lists of addresses.
                    Einträge = erweiterte_m3u_auslesen(Inhalt);
                }
                else
                {
                    Einträge = einfache_m3u_auslesen(Inhalt);
                }
            }
            else
            {
                Null_check = true;
            }
            // A missing file, an empty file and a file with no http or https lines all end as
            // null, so callers must test for null rather than for an empty list.
            if (Einträge.Count == 0 || Null_check)
            {
                Einträge = null;
            }
            return Einträge;
        }

        private List<Eintrag> einfache_m3u_auslesen(string Inhalt)
        {
            List<Eintrag> Einträge = new List<Eintrag>();

            // StringReader für Durchlauf
            using (StringReader reader = new StringReader(Inhalt))
            {
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (line.StartsWith("http://") || line.StartsWith("https://"))
                    { Einträge.Add(Eintrag.Erstelle(line, "")); }
                    line = reader.ReadLine();
                }
                reader.Close();
            }

            return Einträge;
        }

        private List<Eintrag> erweiterte_m3u_auslesen(string Inhalt)
        {
            List<Eintrag> Einträge = new List<Eintrag>();

            // StringReader für Durchlauf
            using (StringReader reader = new StringReader(Inhalt))
            {
                string line = reader.ReadLine();
                string Stream_beschreibung = "";
                // The counter is 0 on an #EXTINF line and is raised at the end of every pass, so
                // only the line right after it sees 1 and takes the description. Starting at 2
                // means an address before any #EXTINF gets none. A blank line between #EXTINF and
                // its address makes the counter 2, and the description is dropped.
                int Beschreibung = 2;
                while (line != null)
                {
                    if (line.StartsWith("#EXTINF:"))
                    {
                        Beschreibung = 0;
                        // For "#EXTINF:-1,Radio X", the comma is at index 10 and the description
                        // is "Radio X". Without a comma, IndexOf gives -1, and Substring(0) keeps
                        // the whole line.
                        int i = line.IndexOf(',');
                        Stream_beschreibung = line.Substring(i + 1);
                    }
                    else if (line.StartsWith("http://") || line.StartsWith("https://"))
                    {
                        Einträge.Add(Eintrag.Erstelle(line, Beschreibung == 1 ? Stream_beschreibung : ""));
                    }
                    Beschreibung++;
                    line = reader.ReadLine();
                }
                reader.Close();
            }

            return Einträge;
        }
    }
}
