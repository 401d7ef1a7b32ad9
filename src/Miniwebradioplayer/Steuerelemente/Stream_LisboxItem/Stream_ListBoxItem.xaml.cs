/*
 * A WPF user control that shows a stream address and a description in two labels, each with a
 * fixed prefix. The Stream and Beschreibung setters write the formatted text into their label and
 * keep the raw value in a backing field, which the getters return. A value set before
 * InitializeComponent has created the labels is dropped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;  //Für DefaultValue & Category

namespace Miniwebradioplayer.Steuerelemente.Stream_LisboxItem
{
    /// <summary>
    /// Interaktionslogik für Stream_ListBoxItem.xaml.
    /// </summary>
    public partial class Stream_ListBoxItem : System.Windows.Controls.UserControl
    {
        #region Member

        #region Stream
        /// <summary>
        /// Ausgabeformat des Streamwertes.
        /// </summary>
        private const string Stream_formatstring = "Stream: {0}";

        /// <summary>
        /// Stream-Wert.
        /// </summary>
        private string stream_wert = "";

        /// <summary>
        /// DefaultValue only informs the designer; the backing field starts empty and the label
        /// stays unset until the first assignment.
        /// </summary>
        [DefaultValue("Stream: ")]
        [Category("Allgemein")]
        [Browsable(true)]
        public String Stream
        {
            get
            { return stream_wert; }
            set
            {
                // Without the label the value is discarded entirely, so the getter keeps returning
                // the previous value, initially an empty string.
                if (Stream_Label == null)
                { return; }
                // For the value "abc" the label shows "Stream: abc", while the getter returns just
                // "abc".
                Stream_Label.Content = String.Format(Stream_formatstring, value);
                stream_wert = value;
            }
        }
        #endregion

        #region Beschreibung
        /// <summary>
        /// Ausgabeformat des Beschreibungswertes.
        /// </summary>
        private const string Beschreibung_formatstring = "Beschreibung: {0}";

        /// <summary>
        /// Beschreibung-Wert.
        /// </summary>
        private string beschreibung_wert = "";

        [Browsable(true)]
        [DefaultValue("Beschreibung: ")]
        [Category("Allgemein")]
        public String Beschreibung
        {
            get
            { return beschreibung_wert; }
            set
            {
                // Same guard as for Stream: a value set before the label exists is lost.
                if (Beschreibung_Label == null)
                { return; }
                Beschreibung_Label.Content = String.Format(Beschreibung_formatstring, value);
                beschreibung_wert = value;
            }
        }
        #endregion

        #endregion

        #region Konstruktor
        /// <summary>
        /// Zuständig für die Initialisierung.
        /// </summary>
        public Stream_ListBoxItem()
        {
            // Creates Stream_Label and Beschreibung_Label, so property assignments made after
            // construction take effect.
            InitializeComponent();
        }
        #endregion

        #region Methoden
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion
    }
}
