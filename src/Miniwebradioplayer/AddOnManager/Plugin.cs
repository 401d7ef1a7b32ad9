using System;
using System.Reflection;

namespace Miniwebradioplayer.AddOnManager
{
    /// <summary>
    /// Wraps one add-on loaded through reflection. Callers should check Ist_gültig before use,
    /// because a failed load leaves it false.
    /// </summary>
    class Plugin
    {

        public Type Plugin_Type; //Typinformationen des Plugins
        public object Plugin_object; //Objekt des Plugins

        private MethodInfo method_Init; //Methode Init im in den DLL programierte Addon muss in public sein, //ist auf bereit wenn gültig true ist
        private MethodInfo method_Start; //Methode Start im in den DLL programierte Addon muss in public sein, //ist auf bereit wenn gültig true ist
        private MethodInfo method_Stop; //Methode Stop im in den DLL programierte Addon muss in public sein, //ist auf bereit wenn gültig true ist
        private MethodInfo method_Close; //Methode close im in den DLL programierte Addon muss in public sein, //ist auf bereit wenn gültig true ist
        private MethodInfo method_Show_Gui; //Methode Show_Gui im in den DLL programierte Addon muss in public sein, //ist auf bereit wenn gültig true ist
        private MethodInfo method_Spektrum_Update; //Methode Spektrum_Update im in den DLL programierte Addon muss in public sein, nur wenn Spektrum aktiviert werden soll

        private FieldInfo field_Ist_aktiv; //Ist das Addon aktiv (ob es zB einen Fenster öffnen soll),variable muss in public sein, //ist auf bereit wenn gültig true ist
        private FieldInfo field_Display_Text; //Text vom Addon im in den DLL programierte Addon muss in public sein,//ist auf bereit wenn gültig true ist
        private FieldInfo field_Wird_Spektrum_verwendet;//Soll/Wird das Addon das Spektrumanzeige benutzen im in den DLL programierte Addon muss in public sein, nur wenn Spektrum aktiviert werden soll

        private bool ist_gültig; //Wenn das Plugin benutzt werden sollte auf true setzen, Variablen sind alle in den Addon benutet worden also alles richtig


        public Plugin()
        {

        }

        /// <summary>
        /// Each step that fails sets ist_gültig to false and returns, so a half-loaded add-on is
        /// never marked valid.
        /// </summary>
        public void Laden(string Dll_Pfad)
        {
            Assembly Plugin;
            try
            {
                Plugin = Assembly.LoadFrom(Dll_Pfad);
            }
            catch
            {
                ist_gültig = false;
                return;
            }
            if (Plugin == null)
            {
                ist_gültig = false;
                return;
            }

            Type Typ_Plugin;
            try
            {
                // GetType takes the full type name, so the add-on's class must be called Plugin
                // and sit outside any namespace. A missing type gives null, not an exception.
                Typ_Plugin = Plugin.GetType("Plugin");
            }
            catch
            {
                ist_gültig = false;
                return;
            }
            if (Typ_Plugin == null)
            {
                ist_gültig = false;
                return;
            }

            object Plugin_Instanz;
            try
            {
                // Needs a public parameterless constructor. Anything thrown while constructing
                // marks the load as invalid.
                Plugin_Instanz = Activator.CreateInstance(Typ_Plugin);
            }
            catch
            {
                ist_gültig = false;
                return;
            }
            if (Plugin_Instanz == null)
            {
                ist_gültig = false;
                return;
            }

            // These must be set before methoden_und_felder_laden, which looks members up on
            // Plugin_Type. If that lookup then fails, the instance stays assigned but ist_gültig
            // is false.
            this.Plugin_object = Plugin_Instanz;
            this.Plugin_Type = Typ_Plugin;


            if (methoden_und_felder_laden() == false)
            {
                ist_gültig = false;
                return;
            }

            ist_gültig = true;
        }

        /// <summary>
        /// Init, Start, Stop, Close, Ist_aktiv and Display_Text are required. The first one missing
        /// ends the check with false.
        /// </summary>
        private bool methoden_und_felder_laden()
        {
            //Methoden laden

            if (methode_laden(ref this.method_Init, "Init") == false)
            {
                return false;
            }
            if (methode_laden(ref this.method_Start, "Start") == false)
            {
                return false;
            }
            if (methode_laden(ref this.method_Stop, "Stop") == false)
            {
                return false;
            }
            if (methode_laden(ref this.method_Close, "Close") == false)
            {
                return false;
            }

            if (Feld_laden(ref this.field_Ist_aktiv, "Ist_aktiv") == false)
            {
                return false;
            }

            if (Feld_laden(ref this.field_Display_Text, "Display_Text") == false)
            {
                return false;
            }


            #region Optionelle Methoden
            // Results are ignored here. A missing optional member leaves its field null, which the
            // wrappers below treat as do nothing or false.
            methode_laden(ref this.method_Show_Gui, "Show_Gui");
            methode_laden(ref this.method_Spektrum_Update, "Spektrum_Update");


            Feld_laden(ref this.field_Wird_Spektrum_verwendet, "Wird_Spektrum_verwendet");
            #endregion

            return true;
        }


        private bool methode_laden(ref MethodInfo methode, String Name)
        {
            try
            {
                // Only public members are found. Overloads with the same name make GetMethod throw
                // an ambiguity error, which counts as missing.
                methode = Plugin_Type.GetMethod(Name);
            }
            catch
            {
                return false;
            }
            if (methode == null)
            {
                return false;
            }

            return true;
        }


        private bool Feld_laden(ref FieldInfo Feld, String Name)
        {

            try
            {
                Feld = Plugin_Type.GetField(Name);
            }
            catch
            {
                return false;
            }
            if (Feld == null)
            {
                return false;
            }
            return true;
        }




        public void Init()
        {
            // Passing null makes the parameter array itself null, which Invoke accepts for a
            // method without parameters.
            methodenaufruf(method_Init, null);
        }

        public void Start()
        {
            methodenaufruf(method_Start, null);
        }

        public void Stop()
        {
            methodenaufruf(method_Stop, null);
        }

        public void Close()
        {
            methodenaufruf(method_Close, null);
        }

        public void Show_Gui()
        {
            methodenaufruf(method_Show_Gui, null);
        }
        public void Spektrum_Update(float[] data)
        {
            // A float[] does not convert to object[], so params wraps data as the single argument
            // of the add-on's method.
            methodenaufruf(method_Spektrum_Update, data);
        }





        /// <summary>
        /// A null method is skipped silently. Exceptions thrown inside the add-on are not caught
        /// here and reach the caller wrapped by Invoke.
        /// </summary>
        private void methodenaufruf(MethodInfo methode, params object[] Übergabeparameter)
        {
            if (methode != null)
            {
                methode.Invoke(Plugin_object, Übergabeparameter);
            }
        }


        public String Display_Text
        {
            get
            {
                return feldwert_hohlen_string(this.field_Display_Text);
            }
        }

        public Boolean Ist_aktiv
        {
            get
            {
                return feldwert_hohlen_bool(this.field_Ist_aktiv);
            }
        }

        public Boolean Wird_Spektrum_verwendet
        {
            get
            {
                return feldwert_hohlen_bool(this.field_Wird_Spektrum_verwendet);
            }
        }


        /// <summary>
        /// Returns "Error" for a missing field, a null value or a value that is not a string.
        /// </summary>
        private String feldwert_hohlen_string(FieldInfo feldinfo)
        {
            object a = feldwert_hohlen_object(feldinfo);
            if (a == null)
            {
                return "Error";
            }
            try
            {
                return (String)a;
            }
            catch
            {
                return "Error";
            }

        }


        /// <summary>
        /// Returns false for a missing field, a null value or a value that is not a bool.
        /// Wird_Spektrum_verwendet is therefore false when the add-on does not declare it.
        /// </summary>
        private Boolean feldwert_hohlen_bool(FieldInfo feldinfo)
        {
            object a = feldwert_hohlen_object(feldinfo);
            if (a == null)
            {
                 return false;
            }
            try
            {
                return (Boolean)a;
            }
            catch
            {
                return false;
            }

        }
        
        private object feldwert_hohlen_object(FieldInfo feldinfo)
        {
            if (feldinfo == null)
            {
                return null;
            }
            try
            {
                return feldinfo.GetValue(this.Plugin_object);
            }
            catch
            {
                return null;
            }
        }

        public bool Ist_gültig
        {
            get
            {
                return ist_gültig;
            }
        }
    }
}
