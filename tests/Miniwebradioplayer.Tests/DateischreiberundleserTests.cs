/*
 * Checks the settings and stream file round trips of Dateischreiberundleser inside the empty
 * temporary working folder from Arbeitsordner, so each test starts with no files. Values are
 * written with one handler call and read back with another. When nothing was written, the defaults
 * and a single empty playlist are expected, and a hand-written Streams.xml checks how short
 * playlists are read.
 */
using System.Collections.Generic;
using System.IO;
using Miniwebradioplayer.Playlist;
using Miniwebradioplayer.Sprachverwaltung;
using Xunit;

namespace Miniwebradioplayer.Tests
{
    public class DateischreiberundleserTests : Arbeitsordner
    {
        private readonly Dateischreiberundleser handler = new Dateischreiberundleser();

        [Fact]
        public void Einstellungen_kommen_unverändert_zurück()
        {
            // The loaded language is set to the same name that the settings carry as their last
            // argument.
            Sprachlader.Geladene_Sprache = "English";
            Dateischreiberundleser.Einstellungen geschrieben = Dateischreiberundleser.Einstellungen.Erstelle(2, 5, 42.5, true, false, false, false, 60, 1, 0.6, true, "English");

            handler.Einstellungen_schreiben(geschrieben);

            // Passes only if the settings read back compare equal to the written ones, so every
            // value given to Erstelle must survive the file.
            Assert.Equal(geschrieben, handler.Einstellungen_lesen());
        }

        [Fact]
        public void Ohne_Einstellungsdatei_gelten_die_Standardwerte()
        {
            // With no settings file in the fresh folder, reading must yield what Erstelle gives
            // without arguments.
            Assert.Equal(Dateischreiberundleser.Einstellungen.Erstelle(), handler.Einstellungen_lesen());
        }

        [Fact]
        public void Streams_kommen_mit_Namen_Adressen_und_Beschreibungen_zurück()
        {
            // The ampersand and angle brackets in the name and description are characters that XML
            // must escape or wrap, so they check that text survives the file format.
            Playlist.Playlist rock = new Playlist.Playlist("Rock & Pop");
            rock.Set_Eintrag(0, new Eintrag("http://rock.example/stream", "Rock <live>"));
            rock.Set_Adresse(6, "http://pop.example/stream");
            Playlist.Playlist jazz = new Playlist.Playlist("Jazz");
            jazz.Set_Beschreibung(3, "nur Beschreibung");

            handler.Streams_schreiben(new List<Playlist.Playlist> { rock, jazz });
            List<Playlist.Playlist> gelesen = handler.Streams_auslesen();

            Assert.Equal(new[] { "Rock & Pop", "Jazz" }, gelesen.ConvertAll(p => p.Name));
            // All seven slots are compared, so the empty slots of both playlists and the
            // description-only slot 3 of Jazz must come back unchanged too.
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal(rock.Get_Eintrag(i).Adresse, gelesen[0].Get_Eintrag(i).Adresse);
                Assert.Equal(rock.Get_Eintrag(i).Beschreibung, gelesen[0].Get_Eintrag(i).Beschreibung);
                Assert.Equal(jazz.Get_Eintrag(i).Adresse, gelesen[1].Get_Eintrag(i).Adresse);
                Assert.Equal(jazz.Get_Eintrag(i).Beschreibung, gelesen[1].Get_Eintrag(i).Beschreibung);
            }
        }

        [Fact]
        public void Ohne_Streamdatei_gibt_es_eine_leere_Playlist()
        {
            List<Playlist.Playlist> gelesen = handler.Streams_auslesen();

            // Reading without Streams.xml yields exactly one playlist whose seven slots hold empty
            // strings, not null.
            Playlist.Playlist playlist = Assert.Single(gelesen);
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal("", playlist.Get_Eintrag(i).Adresse);
                Assert.Equal("", playlist.Get_Eintrag(i).Beschreibung);
            }
        }

        [Fact]
        public void Eine_Playlist_mit_wenigen_Streams_wird_auf_sieben_Einträge_aufgefüllt()
        {
            File.WriteAllText("Streams.xml", "<Miniwebradioplayerstreams><Playlist><Name><![CDATA[Kurz]]></Name>"
                + "<Stream><Adresse>http://a.example/</Adresse><Beschreibung><![CDATA[A]]></Beschreibung></Stream>"
                + "<Stream /></Playlist></Miniwebradioplayerstreams>");

            Playlist.Playlist playlist = Assert.Single(handler.Streams_auslesen());

            Assert.Equal("Kurz", playlist.Name);
            // Anzahl_Einträge counts both Stream elements, the empty one too, while every slot of
            // Einträge must still hold an object.
            Assert.Equal(2, playlist.Anzahl_Einträge);
            Assert.Equal("http://a.example/", playlist.Get_Eintrag(0).Adresse);
            Assert.Equal("A", playlist.Get_Eintrag(0).Beschreibung);
            Assert.All(playlist.Einträge, e => Assert.NotNull(e));
        }
    }
}
