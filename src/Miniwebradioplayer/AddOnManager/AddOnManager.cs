using System;
using System.Collections.Generic;
using System.IO;

namespace Miniwebradioplayer.AddOnManager
{
    /// <summary>
    /// Lädt die Add-ons aus einem Ordner und reicht Aufrufe des Players an alle weiter.
    /// </summary>
    class AddOnManager
    {
        private List<Plugin> plugins = new List<Plugin>(); //nur gültige Plugins, in der Reihenfolge, in der sie gefunden wurden

        /// <summary>
        /// Jede DLL im Ordner wird geladen; nur gültige Add-ons werden behalten. Ein fehlender
        /// Ordner ergibt keine Plugins.
        /// </summary>
        public void Suche_Plugins(String Ordner)
        {
            if (!Directory.Exists(Ordner))
            {
                return;
            }

            foreach (String Dll_Pfad in Directory.GetFiles(Ordner, "*.dll"))
            {
                Plugin plugin = new Plugin();
                plugin.Laden(Dll_Pfad);
                if (plugin.Ist_gültig)
                {
                    plugins.Add(plugin);
                }
            }
        }

        public void Initialisiere_alle_Plugins()
        {
            foreach (Plugin plugin in plugins)
            {
                plugin.Init();
            }
        }

        public Plugin[] Get_Plugins()
        {
            return plugins.ToArray();
        }

        public Plugin Get_Plugin(int Index)
        {
            return plugins[Index];
        }

        /// <summary>
        /// Wahr, solange irgendein Plugin das Spektrum verwendet.
        /// </summary>
        public Boolean Wird_Spektrum_genutzt
        {
            get
            {
                return plugins.Exists(plugin => plugin.Wird_Spektrum_verwendet);
            }
        }

        /// <summary>
        /// Nur Plugins, die das Spektrum verwenden, bekommen die Daten.
        /// </summary>
        public void Spektrum_update_an_alle(float[] data)
        {
            foreach (Plugin plugin in plugins)
            {
                if (plugin.Wird_Spektrum_verwendet)
                {
                    plugin.Spektrum_Update(data);
                }
            }
        }

        public void Close_alle_Plugins()
        {
            foreach (Plugin plugin in plugins)
            {
                plugin.Close();
            }
        }
    }
}
