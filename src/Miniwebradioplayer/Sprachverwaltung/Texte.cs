/*
 * Holds every interface text as a public static string field, grouped in nested static classes by
 * window or menu. Because the fields are writable, one assignment changes the text for every later
 * read anywhere in the program, while a control that already copied a value keeps the old one. The
 * German defaults are set when each nested class is first initialized. Values containing {0} are
 * composite format strings: a replacement must keep the placeholder and write any literal brace as
 * {{ or }}, or string.Format throws a FormatException.
 */
namespace Miniwebradioplayer.Sprachverwaltung
{
    /// <summary>
    /// Alle Texte der Oberfläche. Der Sprachlader überschreibt sie beim Laden einer Sprachdatei;
    /// bis dahin gelten die deutschen Texte.
    /// </summary>
    public static class Texte
    {
        public static class Player
        {
            /// <summary>
            /// Each nested class here is a separate static type; its fields are reached only
            /// through the full path, e.g. Texte.Player.Kontextmenü.Spektrum.Text, so renaming a
            /// class changes every reference.
            /// </summary>
            public static class Kontextmenü
            {
                public static string Playlisten = "Playlisten";
                public static string Autostart = "Stream beim Playerstart starten";

                public static class Anzeige
                {
                    public static string Text = "Anzeige";
                    public static string Immer_im_Vordergrund = "Immer im Vordergrund";
                    public static string Transparenz = "Transparenz";
                    public static string Sprachen = "Sprachen";
                }

                /// <summary>
                /// Aktualisieren exists here and again in Plugins as two independent fields with
                /// the same default, so each can be translated differently without affecting the
                /// other.
                /// </summary>
                public static class Ausgabegeräte
                {
                    public static string Text = "Ausgabegeräte";
                    public static string Aktualisieren = "Aktualisieren";
                }

                public static class Spektrum
                {
                    public static string Text = "Spektrum";
                    public static string Spektrum_anzeigen = "Spektrum anzeigen";
                    public static string Schatten_anzeigen = "Schatten anzeigen";
                    public static string Ausschlag_reglerabhängig = "Ausschlag reglerabhängig";
                    public static string Spektrum_FPS = "Spektrum FPS";
                }

                /// <summary>
                /// Unlike its sibling classes, which name the heading field Text, this class calls
                /// it Titel; a loader that sets fields by name has to use that exact spelling.
                /// </summary>
                public static class Plugins
                {
                    public static string Titel = "Plugins";
                    public static string Aktiv = "Aktiv";
                    public static string Einstellungen = "Einstellungen";
                    public static string Aktualisieren = "Aktualisieren";
                }
            }
        }

        public static class Thumbnail
        {
            public static string Play = "Abspielen";
            public static string Stop = "Stoppen";
            /// <summary>
            /// {0}: Nummer des Streams
            /// </summary>
            public static string Extratext1 = "Stream {0}";
            public static string Streamfenster = "Streamfenster";
        }

        public static class Streamfenster
        {
            /// <summary>
            /// Titel and Streamboxen start with the same value but are distinct fields; overwriting
            /// one leaves the other at "Streams".
            /// </summary>
            public static string Titel = "Streams";
            public static string Streamboxen = "Streams";
            public static string Beschreibung = "Beschreibung";
            public static string Speichern = "Speichern";
            /// <summary>
            /// Same default as Playlistfenster.Titel, yet a separate field, so a translation has to
            /// set both to keep them equal.
            /// </summary>
            public static string Playlistfenster = "Playlistverwaltung";
            public static string Playlist_nutzen = "Playlist nutzen";
            public static string Speichern_Abfrage_Text = "Die Änderungen wurden nicht gespeichert. Jetzt speichern?";
            public static string Speichern_Abfrage_Titel = "Speichern";
        }

        public static class Playlistfenster
        {
            public static string Titel = "Playlistverwaltung";
            public static string Playlistlabel = "Playlisten";
        }

        public static class Playlistextraktor
        {
            public static string Titel = "Playlistextraktor";
            /// <summary>
            /// Abbrechen here and Updateloader.Abbrechen are independent copies of the same word.
            /// </summary>
            public static string Einfügen = "Einfügen";
            public static string Abbrechen = "Abbrechen";
        }

        public static class Updateloader
        {
            public static string Titel = "Update";
            public static string Updaten = "Updaten";
            public static string Abbrechen = "Abbrechen";
            public static string Neue_Version = "Neue Version:";
            public static string Lädt = "Lädt...";
            public static string Error = "Fehler";
        }

        /// <summary>
        /// Programmierer, Grafik_und_Idee, Tester und Version nehmen ihren Wert als {0}.
        /// </summary>
        public static class Infofenster
        {
            public static string Titel = "Info";
            /// <summary>
            /// Programmierer, Grafik_und_Idee, Tester and Version expect exactly one argument; a
            /// translation that uses {1} would make string.Format throw when only one value is
            /// passed.
            /// </summary>
            public static string Programmierer = "Programmierer: {0}";
            public static string Grafik_und_Idee = "Grafik und Idee: {0}";
            public static string Tester = "Tester: {0}";
            /// <summary>
            /// BassCredits, Erste_Version and Technische_Infos contain no placeholder and are used
            /// as plain text.
            /// </summary>
            public static string BassCredits = "BASS";
            public static string Erste_Version = "Erste Version";
            public static string Technische_Infos = "Technische Infos";
            public static string Version = "Version {0}";
        }
    }
}
