/*
 * Checks the M3U, PLS and ASX extractors against small playlist files written into the temporary
 * working folder. Each test writes a file, picks the extractor by its extension and flattens the
 * found entries into address|description strings, so a missing description shows as a trailing
 * bar. Further tests cover files that yield null and the extension check.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Miniwebradioplayer.Playlistextraktor;
using Xunit;

namespace Miniwebradioplayer.Tests
{
    public class PlaylistextraktorTests : Arbeitsordner
    {
        /// <summary>
        /// The order matters for the helper below, which takes the first extractor whose extension
        /// check passes.
        /// </summary>
        private static readonly IPlaylist_Extraktor[] Extraktoren = { new M3U_Extraktor(), new PLS_Extraktor(), new ASX_Extraktor() };

        /// <summary>
        /// Wählt den Extraktor wie Playlistextraktor_Window: den ersten, dessen Endung passt.
        /// </summary>
        private static string[] Einträge(string Dateiname, string Inhalt)
        {
            File.WriteAllText(Dateiname, Inhalt);
            IPlaylist_Extraktor extraktor = Extraktoren.First(e => e.Check_Dateiendung(Dateiname));
            // First throws if no extractor accepts the name, so the helper is only used with known
            // extensions.
            return extraktor.Suche_Einträge(Dateiname).Select(e => e.Stream + "|" + e.Beschreibung).ToArray();
        }

        [Fact]
        public void M3U_einfach_und_erweitert()
        {
            Assert.Equal(new[] { "http://a.example/1|", "http://a.example/2|" },
                Einträge("einfach.m3u", "http://a.example/1\r\n# Kommentar\r\nhttp://a.example/2\r\n"));
            // The extension check ignores case. An EXTINF title names only the address right after
            // it, so the first address has none, and the empty line after Verwaist leaves the
            // third address without one.
            Assert.Equal(new[] { "http://a.example/0|", "http://a.example/1|Sender Eins", "http://a.example/2|" },
                Einträge("erweitert.M3U", "#EXTM3U\nhttp://a.example/0\n#EXTINF:-1,Sender Eins\nhttp://a.example/1\n#EXTINF:-1,Verwaist\n\nhttp://a.example/2\n"));
            // verschlüsselte Adressen zählen wie http
            Assert.Equal(new[] { "https://a.example/3|" }, Einträge("sicher.m3u", "https://a.example/3\n"));
            Assert.Equal(new[] { "https://a.example/4|Sender Vier" }, Einträge("sicher_erweitert.m3u", "#EXTM3U\n#EXTINF:-1,Sender Vier\nhttps://a.example/4\n"));
        }

        [Fact]
        public void PLS_paart_File_und_Title_über_die_Nummer()
        {
            // Title lines pair with File lines by number, not by order, and Length lines add
            // nothing.
            Assert.Equal(new[] { "http://b.example/1|Eins", "http://b.example/2|Zwei" },
                Einträge("liste.pls", "[playlist]\nNumberOfEntries=2\nFile1=http://b.example/1\nTitle2=Zwei\nTitle1=Eins\nFile2=http://b.example/2\nLength1=-1\n"));
            // Without a [playlist] header, bare address lines still count as entries.
            Assert.Equal(new[] { "http://b.example/3|", "https://b.example/4|" },
                Einträge("ohne_kopf.pls", "http://b.example/3\nhttps://b.example/4\n"));
        }

        [Fact]
        public void ASX_nimmt_http_Refs_mit_dem_Titel_ihres_Entrys()
        {
            string asx = "<asx version=\"3.0\">\n<title>Liste</title>\n"
                + "<entry>\n<title>Sender A</title>\n<ref href=\"http://c.example/a\"/>\n<ref href=\"mms://c.example/a\"/>\n<ref href=\"http://c.example/a2\"/>\n</entry>\n"
                + "<Entry>\n<Ref HREF=\"http://c.example/b\"/>\n<Title>Sender B</Title>\n</Entry>\n</asx>\n";

            // The mms reference is dropped, each http reference takes its entry's title, and tag
            // names match in any case, with the title allowed after the reference.
            Assert.Equal(new[] { "http://c.example/a|Sender A", "http://c.example/a2|Sender A", "http://c.example/b|Sender B" },
                Einträge("liste.asx", asx));

            // einfache und fehlende Anführungszeichen, ein Titel über mehrere Zeilen, eine Adresse,
            // die erst in der nächsten Zeile endet
            asx = "<asx version=\"3.0\">\n<entry>\n<title>\nSender C\n</title>\n<ref href='https://c.example/c'/>\n"
                + "<ref href=http://c.example/d />\n<ref href=\"http://c.example/\ne\"/>\n</entry>\n</asx>\n";
            // The title spanning lines is trimmed to Sender C, and the address split by a line
            // break yields no entry.
            Assert.Equal(new[] { "https://c.example/c|Sender C", "http://c.example/d|Sender C" }, Einträge("mehr.asx", asx));
        }

        [Fact]
        public void Fehlende_leere_oder_streamlose_Dateien_geben_null()
        {
            File.WriteAllText("leer.m3u", "");
            File.WriteAllText("ohne.pls", "[playlist]\nNumberOfEntries=0\n");
            // Each extractor is called directly, bypassing the extension choice, and must return
            // null rather than an empty result.
            foreach (IPlaylist_Extraktor extraktor in Extraktoren)
            {
                Assert.Null(extraktor.Suche_Einträge("fehlt.m3u"));
                Assert.Null(extraktor.Suche_Einträge("leer.m3u"));
            }
            Assert.Null(new PLS_Extraktor().Suche_Einträge("ohne.pls"));
        }

        [Fact]
        public void Jeder_Extraktor_erkennt_nur_seine_Endung()
        {
            string[] dateien = { "a.m3u", "b.PLS", "c.Asx", "d.txt", "" };
            bool[][] erwartet =
            {
                new[] { true, false, false, false, false },
                new[] { false, true, false, false, false },
                new[] { false, false, true, false, false },
            };
            for (int i = 0; i < Extraktoren.Length; i++)
            {
                // Each extractor accepts exactly one row: its own extension in any case, never a
                // foreign or empty name.
                Assert.Equal(erwartet[i], dateien.Select(Extraktoren[i].Check_Dateiendung).ToArray());
            }
        }
    }
}
