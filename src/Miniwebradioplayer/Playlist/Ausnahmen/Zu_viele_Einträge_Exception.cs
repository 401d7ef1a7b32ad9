using System;
using System.Runtime.Serialization; //WICHTIG!

namespace Miniwebradioplayer.Playlist.Ausnahmen
{
    /// <summary>
    /// Meldet, dass eine Playlist zu viele Einträge hat. Ein Maximum von x Einträgen pro Playlist ist festgelegt.
    /// </summary>
    [Serializable]
    public class Zu_viele_Einträge_Exception : Exception
    {
        #region Konstruktor
        /// <summary>
        /// Default Konstruktor.
        /// </summary>
        public Zu_viele_Einträge_Exception() : base() { }

        /// <summary>
        /// Konstruktor mit zusätzlicher ausgabe einer Fehlermeldung.
        /// </summary>
        /// <param name="message">auszugebene Fehlermeldung</param>
        public Zu_viele_Einträge_Exception(string message) : base(message) { }

        /// <summary>
        /// Konstruktor mit zusätzlicher ausgabe von einer Fehlermeldung und inneren Exception.
        /// </summary>
        /// <param name="message">auszugebene Fehlermeldung</param>
        /// <param name="inner">innere Exception</param>
        public Zu_viele_Einträge_Exception(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Konstruktor mit SerializationInfo und StreamingContext zum Serialzieren von Exception-Informationen.
        /// </summary>
        /// <param name="info">Serialzierungdaten</param>
        /// <param name="context">Serialisierungskontext</param>
        protected Zu_viele_Einträge_Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
