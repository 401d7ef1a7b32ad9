using System;
using System.Runtime.Serialization; //WICHTIG!

namespace Miniwebradioplayer.Playlist.Ausnahmen
{
    /// <summary>
    /// Meldet, dass ein zu kleiner Index für die Playlist angegeben wurde.
    /// </summary>
    [Serializable]
    public class Zu_kleiner_Index_für_Playlist_Exception : Exception
    {
        #region Konstruktor
        /// <summary>
        /// Default Konstruktor.
        /// </summary>
        public Zu_kleiner_Index_für_Playlist_Exception() : base() { }

        /// <summary>
        /// Konstruktor mit zusätzlicher ausgabe einer Fehlermeldung.
        /// </summary>
        /// <param name="message">auszugebene Fehlermeldung</param>
        public Zu_kleiner_Index_für_Playlist_Exception(string message) : base(message) { }

        /// <summary>
        /// Konstruktor mit zusätzlicher ausgabe von einer Fehlermeldung und inneren Exception.
        /// </summary>
        /// <param name="message">auszugebene Fehlermeldung</param>
        /// <param name="inner">innere Exception</param>
        public Zu_kleiner_Index_für_Playlist_Exception(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Konstruktor mit SerializationInfo und StreamingContext zum Serialzieren von Exception-Informationen.
        /// </summary>
        /// <param name="info">Serialzierungdaten</param>
        /// <param name="context">Serialisierungskontext</param>
        protected Zu_kleiner_Index_für_Playlist_Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
