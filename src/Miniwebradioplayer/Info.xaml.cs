/*
 * Shows an info window whose labels are filled from the localized
 * Sprachverwaltung.Texte.Infofenster strings and whose text box lists BASS audio details. The
 * constructor keeps the plugin handle, and Window_Loaded sets the labels and then calls
 * Technische_Infos_füllen. That method queries BASS for output devices, the plugin's info and
 * BASS_INFO. It writes each value through the Write and WriteLine helpers, which format the text
 * with string.Format and append it to Technische_Infos_TextBox.
 */
using System.Windows;
using Miniwebradioplayer;
using Un4seen.Bass;

namespace Miniwebradioplayer
{
    /// <summary>
    /// Interaktionslogik für Info.xaml
    /// </summary>
    public partial class Info : Window
    {
        /// <summary>
        /// Plugin handle set by the constructor; Technische_Infos_füllen prints it and passes it to
        /// Bass.BASS_PluginGetInfo.
        /// </summary>
        int AAC_BASS_HANDEL = 0;//Handle auf das Pluigin
        public Info(int AAC_BASS_HANDEL)
        {
            this.AAC_BASS_HANDEL = AAC_BASS_HANDEL;
            InitializeComponent();
        }

        /// <summary>
        /// Each localized text is a format string, and the names are inserted as its first
        /// argument; the version comes from the static MainWindow.Versionsnummer. The text box is
        /// filled last, after all labels.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = Sprachverwaltung.Texte.Infofenster.Titel;
            Programmierer_Label.Content = string.Format(Sprachverwaltung.Texte.Infofenster.Programmierer, "Nachtfalke");
            Version_Text_Label.Content = string.Format(Sprachverwaltung.Texte.Infofenster.Version, MainWindow.Versionsnummer.ToString());
            Grafik_und_Idee_Label.Content = string.Format(Sprachverwaltung.Texte.Infofenster.Grafik_und_Idee, "Sturmwind");
            Tester_Label.Content = string.Format(Sprachverwaltung.Texte.Infofenster.Tester, "Morgentau, Sturmwind, Nachtfalke");
            Bass_Credit_Label.Content = Sprachverwaltung.Texte.Infofenster.BassCredits;
            Erste_Version_Label.Content = Sprachverwaltung.Texte.Infofenster.Erste_Version;
            Technische_Infos_Label.Content = Sprachverwaltung.Texte.Infofenster.Technische_Infos;
            Technische_Infos_füllen();
        }

        void Technische_Infos_füllen()
        {
            // Device indices run from 0 to count minus 1; with a count of 0 both loops below do
            // nothing and only the headings are written.
            int anzahldevices = Bass.BASS_GetDeviceCount();
            WriteLine("Number of outputdevices = {0}", anzahldevices);
            // Device infos are fetched once into this list, so the detailed pass reads them back
            // instead of querying BASS again.
            System.Collections.Generic.List<BASS_DEVICEINFO> liste = new System.Collections.Generic.List<BASS_DEVICEINFO>(anzahldevices);
            BASS_DEVICEINFO device;
            for (int i = 0; i < anzahldevices; i++)
            {
                device = Bass.BASS_GetDeviceInfo(i);
                liste.Add(device);
                WriteLine("{0}: {1}", i, device.name);
            }
            WriteLine();

            WriteLine("::::More detailed information::::");
            for (int i = 0; i < anzahldevices; i++)
            {
                WriteLine("Number.......: {0}", i);
                WriteLine("Name.........: {0}", liste[i].name);
                WriteLine("Driver.......: {0}", liste[i].driver);
                WriteLine("isDefault....: {0}", liste[i].IsDefault);
                WriteLine("IsEnabled....: {0}", liste[i].IsEnabled);
                WriteLine("IsInitialized: {0}", liste[i].IsInitialized);
                WriteLine("ToString()...: {0}", liste[i].ToString());
                WriteLine("Flags........: {0}", liste[i].flags);
                // Draws a 100-dash line between devices but not after the last one: with 3
                // devices, indices 0 and 1 get a line and index 2 does not.
                if (i < anzahldevices - 1)
                {
                    for (int j = 0; j < 100; j++)
                        Write('-');
                    WriteLine();
                }
            }
            WriteLine();
            WriteLine();
            for (int i = 0; i < 100; i++)
                Write('-');
            WriteLine();
            WriteLine("::::More specific information::::");
            for (int i = 0; i < 100; i++)
                Write('-');
            WriteLine();
            WriteLine();
            WriteLine();

            // Queries the plugin loaded under the stored handle; its format count, formats and
            // version are printed below.
            BASS_PLUGININFO aac_plugin = Bass.BASS_PluginGetInfo(AAC_BASS_HANDEL);
            WriteLine("::::AAC Plugin Infos::::");
            WriteLine("Handel....: {0}", AAC_BASS_HANDEL);
            WriteLine("formatc...: {0}", aac_plugin.formatc);
            WriteLine("formats...: {0}", (object[])aac_plugin.formats);
            WriteLine("version...: {0}", aac_plugin.version);
            WriteLine("ToString(): {0}", aac_plugin.ToString());
            WriteLine();
            WriteLine("::::BASS_INFO::::");
            BASS_INFO baseinfo = Bass.BASS_GetInfo();
            WriteLine("dsver: {0}", baseinfo.dsver);
            WriteLine("eax: {0}", baseinfo.eax);
            WriteLine("flags: {0}", baseinfo.flags);
            WriteLine("free3d: {0}", baseinfo.free3d);
            WriteLine("freesam: {0}", baseinfo.freesam);
            WriteLine("freq: {0}", baseinfo.freq);
            WriteLine("hwfree: {0}", baseinfo.hwfree);
            WriteLine("hwsize: {0}", baseinfo.hwsize);
            WriteLine("initflags: {0}", baseinfo.initflags);
            WriteLine("IsCertified: {0}", baseinfo.IsCertified);
            WriteLine("latency: {0}", baseinfo.latency);
            WriteLine("maxrate: {0}", baseinfo.maxrate);
            WriteLine("minbuf: {0}", baseinfo.minbuf);
            WriteLine("minrate: {0}", baseinfo.minrate);
            WriteLine("speakers: {0}", baseinfo.speakers);
            WriteLine("Supports16BitSamples: {0}", baseinfo.Supports16BitSamples);
            WriteLine("Supports8BitSamples: {0}", baseinfo.Supports8BitSamples);
            WriteLine("SupportsContinuousRate: {0}", baseinfo.SupportsContinuousRate);
            WriteLine("SupportsDirectSound: {0}", baseinfo.SupportsDirectSound);
            WriteLine("SupportsMonoSamples: {0}", baseinfo.SupportsMonoSamples);
            WriteLine("SupportsStereoSamples: {0}", baseinfo.SupportsStereoSamples);
            WriteLine("ToString(): {0}", baseinfo.ToString());
            WriteLine("Version: {0}", Bass.BASS_GetVersion());
            WriteLine("Version: {0}", Bass.BASS_GetVersion(4).ToString());
        }

        /// <summary>
        /// Routes a single character through the string overload, so it is also treated as a format
        /// string.
        /// </summary>
        void Write(char c)
        {
            Write(c.ToString());
        }

        /// <summary>
        /// All output lands here. Text is appended and never cleared, so each call of
        /// Technische_Infos_füllen adds to what is already shown. Text always passes through
        /// string.Format, so any literal braces in it must be doubled.
        /// </summary>
        void Write(string Text, params object[] obj)
        {
            Technische_Infos_TextBox.AppendText(string.Format(Text, obj));
        }

        /// <summary>
        /// The newline is added before formatting, so WriteLine("{0}: {1}", 2, "Speakers") appends
        /// "2: Speakers" followed by a line break.
        /// </summary>
        void WriteLine(string Text, params object[] obj)
        {
            Write(Text + "\n", obj);
        }

        /// <summary>
        /// Uses an empty format string, so only the line break is appended.
        /// </summary>
        void WriteLine()
        {
            WriteLine("");
        }

    }//Info
}//namespace
