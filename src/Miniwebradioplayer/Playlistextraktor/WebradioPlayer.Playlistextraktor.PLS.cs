using System;
using System.Collections.Generic;
using System.IO;

namespace Miniwebradioplayer.Playlistextraktor
{
    public class PLS_Extraktor : IPlaylist_Extraktor
    {
        /// <summary>
        /// die Dateiendung
        /// </summary>
        public const string Endung = ".pls";

        /// <summary>
        /// die Prüfung, ob die Dateiendung zum Extraktor passt
        /// </summary>
        /// <param name="Playlistdateipfad">Dateipfad der Playlist</param>
        /// <returns></returns>
        public bool Check_Dateiendung(string Playlistdateipfad)
        {
            if (Playlistdateipfad == "")
            {
                return false;
            }
            else if (Path.GetExtension(Playlistdateipfad).ToLower() == Endung)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// sucht nach den Einträgen in der Playlist
        /// </summary>
        /// <param name="Playlistdateiname">Name der Playlist</param>
        public List<Dateistrukturen.Eintrag> Suche_Einträge(string Playlistdateiname)
        {
            // The result is null, never an empty list, when the file is missing, empty or yields
            // no entries, so callers must check for null.
            List<Dateistrukturen.Eintrag> eintraege = new List<Dateistrukturen.Eintrag>();
            bool fehler = false;
            if (File.Exists(Playlistdateiname))
            {
                string inhalt = "";
                using (StreamReader sr = new StreamReader(Playlistdateiname))
                {
                    inhalt = sr.ReadToEnd();
                    sr.Close();
                }

                if (inhalt == "")
                {
                    fehler = true;
                }
                else if (inhalt.StartsWith("[playlist]"))
                {
                    // Only content whose very first characters are "[playlist]" takes this path;
                    // everything else is scanned line by line.
                    eintraege = pls_auslesen(inhalt);
                }
                else
                {
                    eintraege = pls_streams_auslesen(inhalt);
                }
            }
            else
            {
                fehler = true;
            }

            if ((eintraege.Count == 0) || (fehler))
            {
                eintraege = null;
            }

            return eintraege;
        }

        /// <summary>
        /// liest die einzelnen Einträge in der PLS-Datei aus
        /// </summary>
        /// <param name="Inhalt">Inhalt der Datei, deren Einträge extrahiert werden sollen</param>
        /// <returns>Einträge der Playlist</returns>
        private List<Dateistrukturen.Eintrag> pls_auslesen(string Inhalt)
        {
            List<Dateistrukturen.Eintrag> w_liste = new List<Dateistrukturen.Eintrag>();
            using (StringReader sr_inhalt = new StringReader(Inhalt))
            {
                List<Eintrag> werte = new List<Eintrag>();
                string zeile = sr_inhalt.ReadLine();
                string zeile_teil = "";
                while (zeile != null)
                {
                    if (zeile.StartsWith("File"))
                    {
                        zeile_teil = zeile.Substring(4);
                        int zeichenpos = zeile_teil.IndexOf('=');

                        // A line such as "File=x", "FileX=x" or one without '=' makes Substring or
                        // int.Parse throw, and the exception leaves Suche_Einträge.
                        int nr = int.Parse(zeile_teil.Substring(0, zeichenpos));
                        // File and Title lines may come in any order; they are paired only through
                        // their number N.
                        int vorhanden = eintrag_vorhanden(nr, werte);
                        if (vorhanden == -1)
                        {
                            werte.Add(new Eintrag());
                            vorhanden = werte.Count - 1;
                            werte[vorhanden].Nr = nr;
                        }

                        // A later line with the same number overwrites the earlier value.
                        werte[vorhanden].Stream = zeile_teil.Substring(zeichenpos + 1);
                    }
                    else if (zeile.StartsWith("Title"))
                    {
                        zeile_teil = zeile.Substring(5);
                        int zeichenpos = zeile_teil.IndexOf('=');

                        int nr = int.Parse(zeile_teil.Substring(0, zeichenpos));
                        int vorhanden = eintrag_vorhanden(nr, werte);
                        if (vorhanden == -1)
                        {
                            werte.Add(new Eintrag());
                            vorhanden = werte.Count - 1;
                            werte[vorhanden].Nr = nr;
                        }

                        werte[vorhanden].Beschreibung = zeile_teil.Substring(zeichenpos + 1);
                    }

                    zeile = sr_inhalt.ReadLine();
                }
                // Entries keep the order in which each number was first seen, not numeric order; a
                // number with only a Title line yields a null stream.
                foreach (Eintrag w in werte)
                {
                    w_liste.Add(Dateistrukturen.Eintrag.Erstelle(w.Stream, w.Beschreibung));
                }

                sr_inhalt.Close();
            }

            return w_liste;
        }

        /// <summary>
        /// prüft, ob ein Stream-Eintrag bereits im Vorfeld vorhanden ist
        /// </summary>
        /// <param name="Nr">Streamnummer</param>
        /// <param name="Liste">Liste der bisher gefundenen Streamnummern</param>
        /// <returns></returns>
        private int eintrag_vorhanden(int Nr, List<Eintrag> Liste)
        {
            for (int i = 0; i < Liste.Count; i++)
            {
                if (Liste[i].Nr == Nr)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// private Klasse, die nur exklusiv zur Hilfe der Auslesung dient,
        /// einen Webradiostream nebst seiner Beschreibung annehmen kann
        /// und auch die eigentliche Nummer des Eintrags speichert
        /// </summary>
        private class Eintrag
        {
            /// <summary>
            /// The number N from FileN or TitleN, used only to pair those two lines.
            /// </summary>
            public int Nr;

            /// <summary>
            /// die Adresse des Stream
            /// </summary>
            public string Stream;

            /// <summary>
            /// die Beschreibung des Stream
            /// </summary>
            public string Beschreibung;
        }

        /// <summary>
        /// liest alle in der Datei gefundenen Streamadressen aus
        /// </summary>
        /// <param name="Inhalt">Inhalt, der analysiert werden soll</param>
        /// <returns>Einträge der Playlist</returns>
        private List<Dateistrukturen.Eintrag> pls_streams_auslesen(string Inhalt)
        {
            List<Dateistrukturen.Eintrag> w_liste = new List<Dateistrukturen.Eintrag>();
            using (StringReader sw = new StringReader(Inhalt))
            {
                string zeile = sw.ReadLine();
                while (zeile != null)
                {
                    if (zeile.StartsWith("http://") || zeile.StartsWith("https://"))
                    {
                        w_liste.Add(Dateistrukturen.Eintrag.Erstelle(zeile, ""));
                    }
                    zeile = sw.ReadLine();
                }
                sw.Close();
            }
            return w_liste;
        }
    }
}
