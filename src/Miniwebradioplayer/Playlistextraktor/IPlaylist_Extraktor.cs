using System.Collections.Generic;

namespace Miniwebradioplayer.Playlistextraktor
{
    /// <summary>
    /// Liest die Streams aus einer Playlistdatei eines Formats.
    /// </summary>
    public interface IPlaylist_Extraktor
    {
        /// <summary>
        /// Passt die Dateiendung zum Extraktor?
        /// </summary>
        bool Check_Dateiendung(string Playlistdateipfad);

        /// <summary>
        /// Die Einträge der Datei, oder null, wenn keine gefunden wurden.
        /// </summary>
        List<Dateistrukturen.Eintrag> Suche_Einträge(string Playlistdateiname);
    }
}
