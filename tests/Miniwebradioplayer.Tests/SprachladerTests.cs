/*
 * Checks that the shipped language files are found, load their texts into the static fields of
 * Texte and raise Sprache_geändert. The constructor copies those files into Sprachdateienordner
 * inside the empty working folder, so the relative folder name resolves there. Texte and the event
 * are static, so the tests share that state, which is why the assembly runs tests one after
 * another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Miniwebradioplayer.Sprachverwaltung;
using Xunit;

namespace Miniwebradioplayer.Tests
{
    public class SprachladerTests : Arbeitsordner
    {
        public SprachladerTests()
        {
            // Die mitgelieferten Sprachdateien, wie sie neben dem Programm liegen
            Directory.CreateDirectory(Sprachlader.Sprachdateienordner);
            // The source is the same folder name under the base directory of the test run.
            foreach (string datei in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Sprachlader.Sprachdateienordner)))
            {
                File.Copy(datei, Path.Combine(Sprachlader.Sprachdateienordner, Path.GetFileName(datei)));
            }
        }

        [Fact]
        public void Die_mitgelieferten_Sprachen_werden_gefunden_und_geladen()
        {
            File.WriteAllText(Path.Combine(Sprachlader.Sprachdateienordner, "Fremd.xml"), "<Language Name=\"Fremd\"></Language>");
            Sprachlader.Suche_Sprachdateien();

            // Fremd.xml is added, but only Deutsch and English are expected, so a file like it,
            // which holds no texts, must not be listed.
            Assert.Equal(new[] { "Deutsch", "English" }, Sprachlader.Sprachdateien.Select(d => d.Name).OrderBy(n => n));

            int geändert = 0;
            Sprachlader.Sprache_geändert_delegate zähler = () => geändert++;
            // The handler counts events, so each load must raise Sprache_geändert exactly once.
            Sprachlader.Sprache_geändert += zähler;
            try
            {
                Sprachlader.Lade_Sprachdatei(Sprachlader.Sprachdateien.Single(d => d.Name == "English"));
                Assert.Equal(1, geändert);
                Assert.Equal("English", Sprachlader.Geladene_Sprache);
                Assert.Equal("Playlists", Texte.Player.Kontextmenü.Playlisten);
                Assert.Equal("Output devices", Texte.Player.Kontextmenü.Ausgabegeräte.Text);
                Assert.Equal("Refresh", Texte.Player.Kontextmenü.Plugins.Aktualisieren);
                Assert.Equal("Stream window", Texte.Thumbnail.Streamfenster);
                Assert.Equal("Update", Texte.Updateloader.Updaten);
                Assert.Equal("Info", Texte.Infofenster.Titel);
                // The version text is a format string whose {0} takes the version number.
                Assert.Equal("Version 1.3.2.0", string.Format(Texte.Infofenster.Version, "1.3.2.0"));

                Sprachlader.Lade_Sprachdatei(Sprachlader.Sprachdateien.Single(d => d.Name == "Deutsch"));
                Assert.Equal(2, geändert);
                Assert.Equal("Playlisten", Texte.Player.Kontextmenü.Playlisten);
                Assert.Equal("Ausgabegeräte", Texte.Player.Kontextmenü.Ausgabegeräte.Text);
                Assert.Equal("Streamfenster", Texte.Thumbnail.Streamfenster);
                Assert.Equal("Updaten", Texte.Updateloader.Updaten);
            }
            finally
            {
                // The event is static, so the handler is removed even if an assertion fails,
                // keeping it out of later tests.
                Sprachlader.Sprache_geändert -= zähler;
            }
        }

        [Fact]
        public void Jede_Sprachdatei_setzt_jeden_Text()
        {
            Sprachlader.Suche_Sprachdateien();
            foreach (Sprachdatei datei in Sprachlader.Sprachdateien)
            {
                // Every text is first set to a dash, so any text the file leaves unset is still a
                // dash afterwards.
                Alle_Texte_setzen("-");
                // mit vollem Pfad, damit die zuletzt geladene Datei nicht übersprungen wird
                Sprachlader.Lade_Sprachdatei(Sprachdatei.Erstelle(datei.Name, Path.GetFullPath(datei.Pfad)));
                // Each value is compared whole, so a text that merely contains a dash still
                // passes.
                Assert.DoesNotContain("-", Alle_Texte().Select(f => (string)f.GetValue(null)));
            }
        }

        private static IEnumerable<System.Reflection.FieldInfo> Alle_Texte(Type Klasse = null)
        {
            Klasse = Klasse ?? typeof(Texte);
            // Collects the public fields of the class and, recursively, of all its nested classes,
            // and GetValue(null) and the string cast rely on these being static strings.
            return Klasse.GetFields().Concat(Klasse.GetNestedTypes().SelectMany(Alle_Texte));
        }

        private static void Alle_Texte_setzen(string Wert)
        {
            foreach (System.Reflection.FieldInfo feld in Alle_Texte())
            {
                feld.SetValue(null, Wert);
            }
        }
    }
}
