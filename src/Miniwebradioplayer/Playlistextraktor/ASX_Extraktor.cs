/*
 * Reads ASX playlists into stream entries. Check_Dateiendung accepts a path by its extension, and
 * Suche_Einträge loads the whole file and hands the text to asx_auslesen. That method walks the
 * text line by line and buffers the http or https addresses and the title of each entry block in
 * the private Eintrag class. When the block closes, it turns that buffer into
 * Dateistrukturen.Eintrag objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

namespace Miniwebradioplayer.Playlistextraktor
{
    public class ASX_Extraktor : IPlaylist_Extraktor
    {
        public const string Endung = ".asx";
        #region IPlaylist_Extraktor Member

        /// <summary>
        /// An empty path is rejected before Path.GetExtension. Otherwise the extension is
        /// lower-cased, so "Radio.ASX" matches, while "radio.asx.txt" yields ".txt" and does not.
        /// </summary>
        public bool Check_Dateiendung(string Playlistdateipfad)
        {
            if (Playlistdateipfad == "")
                return false;
            if (Path.GetExtension(Playlistdateipfad).ToLower() == Endung)
                return true;
            return false;
        }

        /// <summary>
        /// Returns null rather than an empty list when the file is missing, empty or yields no http
        /// or https entries, so callers must test for null.
        /// </summary>
        public List<Dateistrukturen.Eintrag> Suche_Einträge(string Playlistdateiname)
        {
            List<Dateistrukturen.Eintrag> Liste = new List<Dateistrukturen.Eintrag>();
            bool Fehler = false;
            if (File.Exists(Playlistdateiname))
            {
                string Temp = "";
                // The reader detects the encoding from a byte order mark and otherwise falls back
                // to its default, UTF-8.
                using (StreamReader Reader = new StreamReader(Playlistdateiname, true))
                {
                    Temp = Reader.ReadToEnd();
                    Reader.Close();
                }
                if (Temp == "")
                    Fehler = true;
                else
                    Liste = asx_auslesen(Temp);
            }
            else
                Fehler = true;

            if (Liste.Count == 0 || Fehler)
                Liste = null;
            return Liste;
        }



        /// <summary>
        /// Only the text from the first '&lt;' of a line is examined, so each tag must begin its
        /// own line. Tags are matched case-insensitively through the lower-cased copy, while the
        /// original text keeps the address's case. Lines outside an entry block are ignored, so a
        /// playlist-level title is not used.
        /// </summary>
        private List<Dateistrukturen.Eintrag> asx_auslesen(string Inhalt)
        {
            List<Dateistrukturen.Eintrag> Erg = new List<Dateistrukturen.Eintrag>();
            using (StringReader Reader = new StringReader(Inhalt))
            {
                string Temp = "";
                string KleinesTemp = "";
                // True from a line starting with "<entry" until the "</entry" line; only in
                // between are ref and title lines read.
                bool EntryOderRepeatEntry = false;
                // Buffer for the current entry block; it is null between blocks and is created by
                // the first kept address or title inside one.
                List<Eintrag> EinträgeTemp = null;
                Temp = Reader.ReadLine();
                while (Temp != null)
                {
                    if (Temp.Contains('<'))
                    {
                        Temp = Temp.Substring(Temp.IndexOf('<'));
                        KleinesTemp = Temp.ToLower();
                        if (KleinesTemp.StartsWith("<entry"))
                            EntryOderRepeatEntry = true;

                        if (EntryOderRepeatEntry)
                        {
                            if (KleinesTemp.StartsWith("</entry"))
                            {//Ende eines Entrys
                                // Every buffered item is emitted with its own address and
                                // description. The buffer and the flag are then reset, so the next
                                // block starts empty.
                                if (EinträgeTemp != null)
                                    foreach (Eintrag TempEintrag in EinträgeTemp)
                                        Erg.Add(Dateistrukturen.Eintrag.Erstelle(TempEintrag.Stream, TempEintrag.Beschreibung));
                                EinträgeTemp = null;
                                EntryOderRepeatEntry = false;
                            }
                            else if (KleinesTemp.StartsWith("<ref"))
                            {
                                // The address may stand in double or single quotes or in none; an
                                // address that ends only on a later line is not matched and skipped.
                                Match Adresse = Regex.Match(Temp, "href\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s\"'>]+?)(?=\\s|/?>|$))", RegexOptions.IgnoreCase);
                                Temp = Adresse.Groups[1].Value + Adresse.Groups[2].Value + Adresse.Groups[3].Value;

                                // Only http: and https: addresses are kept; an entry whose refs are
                                // all other schemes adds nothing.
                                if (Temp.ToLower().StartsWith("http:") || Temp.ToLower().StartsWith("https:"))//andere Protokolle wie rtsp(Real-Protokoll) werden nich unterstützt
                                {
                                    if (EinträgeTemp == null)
                                        EinträgeTemp = new List<Eintrag>();
                                    if (EinträgeTemp.Count == 0)
                                        EinträgeTemp.Add(new Eintrag());
                                    // Reuses the first slot without an address, such as one a
                                    // preceding title created, and otherwise appends a new slot.
                                    // Example: title "X" followed by two refs; the title makes
                                    // slot 0 with no address and the first ref fills it. The
                                    // second ref finds no free slot, so it appends slot 1 and
                                    // copies "X" from slot 0.
                                    int index = -1;
                                    for (int i = 0; i < EinträgeTemp.Count; i++)
                                        if (EinträgeTemp[i].Stream == "")
                                        {
                                            index = i;
                                            break;
                                        }
                                    if (index == -1)
                                    {
                                        EinträgeTemp.Add(new Eintrag());
                                        index = EinträgeTemp.Count - 1;
                                    }
                                    EinträgeTemp[index].Stream = Temp;
                                    EinträgeTemp[index].Beschreibung = EinträgeTemp[0].Beschreibung;
                                }
                            }
                            else if (KleinesTemp.StartsWith("<title"))
                            {
                                // Keeps the text between the first '>' and the last "</"; the lines
                                // up to a closing tag on a later line are joined to the title.
                                Temp = Temp.Substring(Temp.IndexOf('>') + 1);
                                string Zeile;
                                while (!Temp.Contains("</") && (Zeile = Reader.ReadLine()) != null)
                                    Temp = (Temp.Trim() + " " + Zeile.Trim()).Trim();
                                if (Temp.Contains("</"))
                                    Temp = Temp.Substring(0, Temp.LastIndexOf("</")).TrimEnd();
                                // The title is set on every buffered item, so it also applies to
                                // addresses read earlier in the same block.
                                if (EinträgeTemp == null)
                                    EinträgeTemp = new List<Eintrag>();
                                if (EinträgeTemp.Count == 0)
                                    EinträgeTemp.Add(new Eintrag());
                                for (int i = 0; i < EinträgeTemp.Count; i++)
                                    EinträgeTemp[i].Beschreibung = Temp;
                            }
                        }
                    }

                    Temp = Reader.ReadLine();
                }
                try
                {
                    Reader.Close();
                }
                catch { }
            }
            return Erg;
        }

        #endregion

        /// <summary>
        /// Hilfsklasse zum Vermeiden von doppelten Einträgen innerhalb der Extraktorklasse
        /// </summary>
        private class Eintrag
        {
            public bool Gültig = false;
            /// <summary>
            /// An empty Stream marks a slot that holds only a description and is free for the next
            /// address.
            /// </summary>
            public string Stream = "";
            public string Beschreibung = "";
            public Eintrag()
            {
            }
        }
    }
}
