namespace Miniwebradioplayer.Playlist
{
    /// <summary>
    /// Eintrag innerhalb einer Playlist, bestehend aus Adresse + Beschreibung
    /// </summary>
    public class Eintrag
    {
        /// <summary>
        /// Adresse des Streams
        /// </summary>
        private string adresse;

        /// <summary>
        /// Beschreibung des Streams
        /// </summary>
        private string beschreibung;

        /// <summary>
        /// Erstellt einen Eintrag ohne Inhalt
        /// </summary>
        public Eintrag()
            : this("", "")
        {
        }

        /// <summary>
        /// Erstellt einen Eintrag mit den gegebenen Parametern
        /// </summary>
        /// <param name="Adresse">Streamadresse</param>
        public Eintrag(string Adresse)
            : this(Adresse, "")
        {
        }

        /// <summary>
        /// Erstellt einen Eintrag mit den gegebenen Parametern
        /// </summary>
        /// <param name="Adresse">Streamadresse</param>
        /// <param name="Beschreibung">Streambeschreibung</param>
        public Eintrag(string Adresse, string Beschreibung)
        {
            // Values are stored exactly as given, with no trimming or checking; the constructors
            // with fewer arguments pass empty strings, so those fields start non-null.
            adresse = Adresse;
            beschreibung = Beschreibung;
        }

        /// <summary>
        /// gibt die Adresse bzw. setzt sie neu
        /// </summary>
        public string Adresse
        {
            get { return adresse; }
            set { adresse = value; }
        }

        /// <summary>
        /// gibt die Beschreibung bzw. setzt sie neu
        /// </summary>
        public string Beschreibung
        {
            get { return beschreibung; }
            set { beschreibung = value; }
        }

        /// <summary>
        /// Ist die Adresse vorhanden oder nicht?
        /// </summary>
        public bool Ist_Adresse_vorhanden
        {
            // Only the length counts, so an address made of spaces still reports as present while
            // a fresh Eintrag() reports false.
            get { return (adresse.Length > 0); }
        }

        /// <summary>
        /// Ist die Beschreibung vorhanden oder nicht?
        /// </summary>
        public bool Ist_Beschreibung_vorhanden
        {
            // Same rule as for the address: any non-empty text, whitespace included, counts as a
            // description.
            get { return (beschreibung.Length > 0); }
        } 
    }
}
