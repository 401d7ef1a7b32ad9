using Miniwebradioplayer.Playlist.Ausnahmen;

namespace Miniwebradioplayer.Playlist
{
    /// <summary>
    /// Playlist mit Namen und höchstens sieben Einträgen, einem je Streambutton
    /// </summary>
    public class Playlist
    {
        /// <summary>
        /// Höchstzahl der Einträge pro Playlist
        /// </summary>
        public const int Maximale_Anzahl_Einträge = 7;

        /// <summary>
        /// Name der Playlist
        /// </summary>
        private string name;

        /// <summary>
        /// Die Einträge der Playlist
        /// </summary>
        private Eintrag[] einträge;

        /// <summary>
        /// Anzahl der bisher gesetzten Einträge
        /// </summary>
        private int anzahl_Einträge;

        /// <summary>
        /// Erstellt eine Playlist ohne Namen mit sieben leeren Einträgen
        /// </summary>
        public Playlist()
            : this("")
        {
        }

        /// <summary>
        /// Erstellt eine Playlist mit sieben leeren Einträgen
        /// </summary>
        /// <param name="Name">Name der Playlist</param>
        public Playlist(string Name)
        {
            name = Name;
            einträge = new Eintrag[Maximale_Anzahl_Einträge];
            Null_check();
        }

        /// <summary>
        /// gibt den Namen bzw. setzt ihn neu
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Die Einträge der Playlist
        /// </summary>
        public Eintrag[] Einträge
        {
            get { return einträge; }
        }

        /// <summary>
        /// Anzahl der bisher gesetzten Einträge (höchster gesetzter Index + 1)
        /// </summary>
        public int Anzahl_Einträge
        {
            get { return anzahl_Einträge; }
        }

        /// <summary>
        /// gibt den Eintrag am Index (0 bis 6)
        /// </summary>
        public Eintrag Get_Eintrag(int Index)
        {
            Index_prüfen(Index);
            return einträge[Index];
        }

        /// <summary>
        /// setzt den Eintrag am Index; ein achter Eintrag ist zu viel
        /// </summary>
        public void Set_Eintrag(int Index, Eintrag Eintrag)
        {
            if (Index >= Maximale_Anzahl_Einträge)
            {
                throw new Zu_viele_Einträge_Exception("Eine Playlist hat höchstens " + Maximale_Anzahl_Einträge + " Einträge.");
            }
            Index_prüfen(Index);
            einträge[Index] = Eintrag;
            if (Index >= anzahl_Einträge)
            {
                anzahl_Einträge = Index + 1;
            }
        }

        /// <summary>
        /// setzt die Adresse des Eintrags am Index neu
        /// </summary>
        public void Set_Adresse(int Index, string Adresse)
        {
            Get_Eintrag(Index).Adresse = Adresse;
        }

        /// <summary>
        /// setzt die Beschreibung des Eintrags am Index neu
        /// </summary>
        public void Set_Beschreibung(int Index, string Beschreibung)
        {
            Get_Eintrag(Index).Beschreibung = Beschreibung;
        }

        /// <summary>
        /// füllt jeden leeren Platz mit einem Eintrag ohne Inhalt
        /// </summary>
        public void Null_check()
        {
            for (int i = 0; i < einträge.Length; i++)
            {
                if (einträge[i] == null)
                {
                    einträge[i] = new Eintrag();
                }
            }
        }

        /// <summary>
        /// Der Name wird in Listen angezeigt
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        private void Index_prüfen(int Index)
        {
            if (Index < 0)
            {
                throw new Zu_kleiner_Index_für_Playlist_Exception("Der Index " + Index + " ist kleiner als 0.");
            }
            if (Index >= Maximale_Anzahl_Einträge)
            {
                throw new Zu_hoher_Index_für_Playlist_Exception("Der Index " + Index + " ist größer als " + (Maximale_Anzahl_Einträge - 1) + ".");
            }
        }
    }
}
