/*
 * Compiles small C# sources at run time into DLLs in a Plugins folder below the current directory
 * and checks that AddOnManager and Plugin keep only assemblies with a fitting Plugin class. The
 * first test loads a valid add-on beside an unrelated DLL, then drives it through init, start,
 * stop, spectrum updates and close, reading the add-on's own fields by reflection to see which
 * calls arrived. The second expects nothing from a missing folder, and the third hands four broken
 * DLLs straight to Plugin.Laden.
 */
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Miniwebradioplayer.AddOnManager;
using Xunit;

namespace Miniwebradioplayer.Tests
{
    public class AddOnManagerTests : Arbeitsordner
    {
        /// <summary>
        /// The third test builds invalid variants with string Replace on "public void Stop()" and
        /// "public string Display_Text"; if this text is reworded, Replace matches nothing, a valid
        /// DLL is built and that test fails.
        /// </summary>
        private const string Addon_Quelltext = @"
public class Plugin
{
    public bool Ist_aktiv;
    public string Display_Text = ""Testplugin"";
    public bool Wird_Spektrum_verwendet;
    public bool Initialisiert, Geschlossen;
    public float[] Spektrum;
    public void Init() { Initialisiert = true; }
    public void Start() { Ist_aktiv = true; }
    public void Stop() { Ist_aktiv = false; }
    public void Close() { Geschlossen = true; }
    public void Spektrum_Update(float[] data) { Spektrum = data; }
}";

        /// <summary>
        /// Übersetzt den Quelltext in eine DLL im Plugins-Ordner des Arbeitsordners.
        /// </summary>
        private static string Baue_Dll(string Name, string Quelltext)
        {
            Directory.CreateDirectory("Plugins");
            string pfad = Path.GetFullPath(Path.Combine("Plugins", Name + ".dll"));
            // CompilerParameters defaults to a library, so the output is a DLL that references
            // only the default assemblies.
            CompilerResults ergebnis = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = pfad }, Quelltext);
            // Compile errors fail here instead of showing up later as a plugin that was not found.
            Assert.False(ergebnis.Errors.HasErrors);
            return pfad;
        }

        private static object Feld(Plugin plugin, string Name)
        {
            // The add-on type is unknown to the test assembly at compile time, so its fields are
            // read by name; a misspelt name makes GetField return null and the call throw.
            return plugin.Plugin_Type.GetField(Name).GetValue(plugin.Plugin_object);
        }

        [Fact]
        public void Nur_Addons_werden_geladen_und_vom_Player_gesteuert()
        {
            Baue_Dll("Testplugin", Addon_Quelltext);
            // A DLL with no Plugin class at all; Assert.Single below shows it is not kept.
            Baue_Dll("Werkzeug", "public class Werkzeug { }");
            AddOnManager.AddOnManager manager = new AddOnManager.AddOnManager();

            manager.Suche_Plugins("Plugins");
            manager.Initialisiere_alle_Plugins();

            Plugin plugin = Assert.Single(manager.Get_Plugins());
            // Get_Plugins copies the list into an array of the same references, so both calls give
            // the same object.
            Assert.Same(plugin, manager.Get_Plugin(0));
            Assert.Equal("Testplugin", plugin.Display_Text);
            Assert.True((bool)Feld(plugin, "Initialisiert"));

            plugin.Start();
            Assert.True(plugin.Ist_aktiv);
            plugin.Stop();
            Assert.False(plugin.Ist_aktiv);

            float[] daten = new float[256];
            // While no add-on sets Wird_Spektrum_verwendet, the update reaches no add-on and its
            // Spektrum field stays null.
            Assert.False(manager.Wird_Spektrum_genutzt);
            manager.Spektrum_update_an_alle(daten);
            Assert.Null(Feld(plugin, "Spektrum"));

            // Setting the field on the loaded object must be seen at once, so the test expects the
            // flag to be read at each call rather than cached when loading.
            plugin.Plugin_Type.GetField("Wird_Spektrum_verwendet").SetValue(plugin.Plugin_object, true);
            Assert.True(manager.Wird_Spektrum_genutzt);
            manager.Spektrum_update_an_alle(daten);
            // Same, not Equal: the array is expected to be handed on by reference.
            Assert.Same(daten, Feld(plugin, "Spektrum"));

            manager.Close_alle_Plugins();
            Assert.True((bool)Feld(plugin, "Geschlossen"));
        }

        [Fact]
        public void Ohne_Pluginordner_gibt_es_keine_Plugins()
        {
            AddOnManager.AddOnManager manager = new AddOnManager.AddOnManager();

            // Passes only if the current directory holds no Plugins folder at this point.
            manager.Suche_Plugins("Plugins");

            Assert.Empty(manager.Get_Plugins());
            Assert.False(manager.Wird_Spektrum_genutzt);
        }

        [Fact]
        public void Ungültige_Addons_werden_abgewiesen()
        {
            Directory.CreateDirectory("Plugins");
            File.WriteAllText(Path.Combine("Plugins", "Kaputt.dll"), "keine Assembly");
            // Four ways to fail: a file that is no assembly, a Plugin class inside a namespace, a
            // Stop that is not public, and a Display_Text that is not public.
            string[] ungültige =
            {
                Path.GetFullPath(Path.Combine("Plugins", "Kaputt.dll")),
                Baue_Dll("Ohne_Plugintyp", "namespace N { public class Plugin { public void Init() { } } }"),
                Baue_Dll("Ohne_Stop", Addon_Quelltext.Replace("public void Stop()", "void Stop()")),
                Baue_Dll("Ohne_Display_Text", Addon_Quelltext.Replace("public string Display_Text", "string Display_Text")),
            };

            foreach (string pfad in ungültige)
            {
                Plugin plugin = new Plugin();
                plugin.Laden(pfad);
                // The path is the failure message, so a failing case names its DLL.
                Assert.False(plugin.Ist_gültig, pfad);
            }
        }
    }
}
