/*
 * Pairs a language file's display name with its path; the parameterless factory fills both with
 * empty strings, and ToString returns the name for display in lists.
 */
namespace Miniwebradioplayer.Sprachverwaltung
{
    public class Sprachdatei
    {
        public string Name;
        public string Pfad;

        public static Sprachdatei Erstelle()
        {
            return Erstelle("", "");
        }

        public static Sprachdatei Erstelle(string Name, string Pfad)
        {
            return new Sprachdatei() { Name = Name, Pfad = Pfad };
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
