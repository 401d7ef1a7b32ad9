// Platzhalter (Stand-in) für das Glasfenster der Windows-Shell: ein gewöhnliches WPF-Fenster,
// das keine Glaskomposition kennt.
using System.Windows;
using System.Windows.Media;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class GlassWindow : Window
    {
        /// <summary>
        /// Der Platzhalter zeichnet kein Glas.
        /// </summary>
        public static bool AeroGlassCompositionEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Ohne Glas bleibt nur der durchsichtige Hintergrund.
        /// </summary>
        public void SetAeroGlassTransparency()
        {
            Background = Brushes.Transparent;
        }
    }
}
