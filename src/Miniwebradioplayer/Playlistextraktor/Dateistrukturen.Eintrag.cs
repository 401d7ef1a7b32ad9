namespace Miniwebradioplayer.Playlistextraktor.Dateistrukturen
{
    /// <summary>
    /// Ein Stream aus einer Playlistdatei mit seiner Beschreibung
    /// </summary>
    public class Eintrag
    {
        public string Stream;
        public string Beschreibung;

        public static Eintrag Erstelle(string Stream, string Beschreibung)
        {
            return new Eintrag() { Stream = Stream, Beschreibung = Beschreibung };
        }
    }
}
