// Platzhalter (Stand-in) für die Audiobibliothek BASS und ihre .NET-Hülle Bass.Net: ein Gerät,
// das keinen Ton ausgibt. Gerät 0 ist "No sound", Gerät 1 das Standardgerät. Ein Stream aus einer
// absoluten http-Adresse liefert Stille, die beim Erstellen schon ganz im Puffer liegt; das Netz
// wird nicht gefragt. Nur die Mitglieder, die der Player aufruft.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Un4seen.Bass
{
    public static class BassNet
    {
        /// <summary>
        /// Nimmt die Registrierung entgegen; der Platzhalter prüft nichts und ändert nichts.
        /// </summary>
        public static void Registration(string eMail, string Registrierungsschlüssel)
        {
        }
    }

    public delegate void DOWNLOADPROC(IntPtr buffer, int length, IntPtr user);

    [Flags]
    public enum BASSInit
    {
        BASS_DEVICE_DEFAULT = 0
    }

    public enum BASSConfig
    {
        BASS_CONFIG_GVOL_STREAM,
        BASS_CONFIG_NET_AGENT,
        BASS_CONFIG_NET_PREBUF,
        BASS_CONFIG_NET_PLAYLIST
    }

    [Flags]
    public enum BASSFlag
    {
        BASS_DEFAULT = 0,
        BASS_STREAM_STATUS = 1,
        BASS_STREAM_AUTOFREE = 2,
        BASS_STREAM_BLOCK = 4
    }

    public enum BASSActive
    {
        BASS_ACTIVE_STOPPED,
        BASS_ACTIVE_PLAYING
    }

    public enum BASSStreamFilePosition
    {
        BASS_FILEPOS_CURRENT,
        BASS_FILEPOS_DOWNLOAD,
        BASS_FILEPOS_END
    }

    /// <summary>
    /// Negativ, damit eine Datenanfrage nicht mit einer Byteanzahl verwechselt wird.
    /// </summary>
    public enum BASSData
    {
        BASS_DATA_FFT512 = -512
    }

    [Flags]
    public enum BASSDeviceInfo
    {
        BASS_DEVICE_NONE = 0,
        BASS_DEVICE_ENABLED = 1,
        BASS_DEVICE_DEFAULT = 2,
        BASS_DEVICE_INIT = 4
    }

    public class BASS_DEVICEINFO
    {
        public string name;
        public string driver;
        public BASSDeviceInfo flags;

        public bool IsEnabled { get { return (flags & BASSDeviceInfo.BASS_DEVICE_ENABLED) != 0; } }
        public bool IsDefault { get { return (flags & BASSDeviceInfo.BASS_DEVICE_DEFAULT) != 0; } }
        public bool IsInitialized { get { return (flags & BASSDeviceInfo.BASS_DEVICE_INIT) != 0; } }

        public override string ToString()
        {
            return name;
        }
    }

    public class BASS_PLUGINFORM
    {
        public string name;
        public string exts;

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, exts);
        }
    }

    public class BASS_PLUGININFO
    {
        public int version;
        public int formatc;
        public BASS_PLUGINFORM[] formats;

        public override string ToString()
        {
            return string.Join(", ", formats.Select(f => f.ToString()));
        }
    }

    /// <summary>
    /// Beschreibt das initialisierte Gerät; der Platzhalter mischt in Software, ohne Hardware.
    /// </summary>
    public class BASS_INFO
    {
        public int dsver;
        public bool eax;
        public int flags;
        public int free3d;
        public int freesam;
        public int freq;
        public int hwfree;
        public int hwsize;
        public BASSInit initflags;
        public int latency;
        public int maxrate;
        public int minbuf;
        public int minrate;
        public int speakers;
        public bool IsCertified;
        public bool Supports16BitSamples = true;
        public bool Supports8BitSamples = true;
        public bool SupportsContinuousRate = true;
        public bool SupportsDirectSound;
        public bool SupportsMonoSamples = true;
        public bool SupportsStereoSamples = true;

        public override string ToString()
        {
            return string.Format("Speakers={0}, Freq={1}", speakers, freq);
        }
    }

    public static class Bass
    {
        private class Kanal
        {
            public int Gerät;
            public BASSFlag Flags;
            public BASSActive Zustand = BASSActive.BASS_ACTIVE_STOPPED;
        }

        private const int Standardgerät = 1;
        private const int Puffergröße = 65536;
        private const int Versionsnummer = 0x02040000;

        private static readonly string[] Gerätenamen = { "No sound", "Default" };
        private static readonly bool[] Initialisiert = new bool[2];
        private static int aktuelles_Gerät = -1;
        private static int Frequenz;
        private static BASSInit Initflags;
        private static readonly Dictionary<BASSConfig, object> Konfiguration = new Dictionary<BASSConfig, object>();
        private static readonly Dictionary<int, Kanal> Kanäle = new Dictionary<int, Kanal>();
        private static readonly HashSet<int> Plugins = new HashSet<int>();
        private static int nächstes_Handle = 1;

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            if (device == -1)
            {
                device = Standardgerät;
            }
            if (device < 0 || device >= Gerätenamen.Length || Initialisiert[device])
            {
                return false;
            }
            Initialisiert[device] = true;
            aktuelles_Gerät = device;
            Frequenz = freq;
            Initflags = flags;
            return true;
        }

        public static bool BASS_Free()
        {
            if (aktuelles_Gerät < 0)
            {
                return false;
            }
            foreach (int handle in Kanäle.Where(k => k.Value.Gerät == aktuelles_Gerät).Select(k => k.Key).ToList())
            {
                Kanäle.Remove(handle);
            }
            Initialisiert[aktuelles_Gerät] = false;
            aktuelles_Gerät = -1;
            return true;
        }

        public static bool BASS_Stop()
        {
            foreach (Kanal kanal in Kanäle.Values.Where(k => k.Gerät == aktuelles_Gerät))
            {
                kanal.Zustand = BASSActive.BASS_ACTIVE_STOPPED;
            }
            return aktuelles_Gerät >= 0;
        }

        public static bool BASS_SetDevice(int device)
        {
            if (!Ist_initialisiert(device))
            {
                return false;
            }
            aktuelles_Gerät = device;
            return true;
        }

        private static bool Ist_initialisiert(int device)
        {
            return device >= 0 && device < Gerätenamen.Length && Initialisiert[device];
        }

        public static int BASS_GetDevice()
        {
            return aktuelles_Gerät;
        }

        public static int BASS_GetDeviceCount()
        {
            return Gerätenamen.Length;
        }

        public static BASS_DEVICEINFO BASS_GetDeviceInfo(int device)
        {
            if (device < 0 || device >= Gerätenamen.Length)
            {
                return null;
            }
            BASSDeviceInfo flags = BASSDeviceInfo.BASS_DEVICE_ENABLED;
            if (device == Standardgerät)
            {
                flags |= BASSDeviceInfo.BASS_DEVICE_DEFAULT;
            }
            if (Initialisiert[device])
            {
                flags |= BASSDeviceInfo.BASS_DEVICE_INIT;
            }
            return new BASS_DEVICEINFO { name = Gerätenamen[device], driver = "", flags = flags };
        }

        public static BASS_DEVICEINFO[] BASS_GetDeviceInfos()
        {
            return Enumerable.Range(0, Gerätenamen.Length).Select(BASS_GetDeviceInfo).ToArray();
        }

        /// <summary>
        /// Any value is stored and never read again, so settings such as BASS_CONFIG_NET_PREBUF or
        /// BASS_CONFIG_GVOL_STREAM change nothing here, whereas BASS applies them to later streams
        /// and output volume.
        /// </summary>
        public static bool BASS_SetConfig(BASSConfig option, int newvalue)
        {
            Konfiguration[option] = newvalue;
            return true;
        }

        public static bool BASS_SetConfigPtr(BASSConfig option, IntPtr newvalue)
        {
            Konfiguration[option] = newvalue;
            return true;
        }

        /// <summary>
        /// Kennt nur das AAC-Add-on, das in diesem Platzhalter steckt (Un4seen.Bass.AddOn.Aac).
        /// </summary>
        public static int BASS_PluginLoad(string file)
        {
            // Only the file name is checked and the file is never opened, so a missing
            // bass_aac.dll still gives a handle; BASS loads the library and returns 0 if it
            // cannot.
            if (file == null || !file.EndsWith("bass_aac.dll", StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }
            int handle = nächstes_Handle++;
            Plugins.Add(handle);
            return handle;
        }

        /// <summary>
        /// Handle 0 gibt alle Plugins frei.
        /// </summary>
        public static bool BASS_PluginFree(int handle)
        {
            if (handle == 0)
            {
                Plugins.Clear();
                return true;
            }
            return Plugins.Remove(handle);
        }

        public static BASS_PLUGININFO BASS_PluginGetInfo(int handle)
        {
            if (!Plugins.Contains(handle))
            {
                return null;
            }
            return new BASS_PLUGININFO
            {
                version = Versionsnummer,
                formatc = 1,
                formats = new[] { new BASS_PLUGINFORM { name = "AAC", exts = "*.aac;*.m4a;*.mp4" } }
            };
        }

        public static BASS_INFO BASS_GetInfo()
        {
            if (aktuelles_Gerät < 0)
            {
                return null;
            }
            // speakers is fixed at 2, while BASS reports the speaker count of the initialized
            // device.
            return new BASS_INFO { freq = Frequenz, initflags = Initflags, speakers = 2 };
        }

        public static int BASS_GetVersion()
        {
            return Versionsnummer;
        }

        public static System.Version BASS_GetVersion(int fields)
        {
            int[] teile = { (Versionsnummer >> 24) & 0xFF, (Versionsnummer >> 16) & 0xFF, (Versionsnummer >> 8) & 0xFF, Versionsnummer & 0xFF };
            return System.Version.Parse(string.Join(".", teile.Take(Math.Max(2, Math.Min(4, fields)))));
        }

        /// <summary>
        /// offset, proc and user are ignored: the DOWNLOADPROC is never called, while BASS passes
        /// downloaded data to it. Only http and https give a handle, whereas BASS also accepts ftp
        /// addresses; flags are kept only for the AUTOFREE check in BASS_ChannelStop.
        /// </summary>
        public static int BASS_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user)
        {
            Uri adresse;
            if (aktuelles_Gerät < 0 || !Uri.TryCreate(url, UriKind.Absolute, out adresse) || (adresse.Scheme != Uri.UriSchemeHttp && adresse.Scheme != Uri.UriSchemeHttps))
            {
                return 0;
            }
            int handle = nächstes_Handle++;
            Kanäle[handle] = new Kanal { Gerät = aktuelles_Gerät, Flags = flags };
            return handle;
        }

        public static bool BASS_StreamFree(int handle)
        {
            return Kanäle.Remove(handle);
        }

        public static long BASS_StreamGetFilePosition(int handle, BASSStreamFilePosition mode)
        {
            if (!Kanäle.ContainsKey(handle))
            {
                return -1;
            }
            return mode == BASSStreamFilePosition.BASS_FILEPOS_CURRENT ? 0 : Puffergröße;
        }

        /// <summary>
        /// restart is ignored; the channel only switches to playing, while BASS starts again from
        /// the beginning when restart is true.
        /// </summary>
        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            Kanal kanal;
            if (!Kanäle.TryGetValue(handle, out kanal))
            {
                return false;
            }
            kanal.Zustand = BASSActive.BASS_ACTIVE_PLAYING;
            return true;
        }

        public static bool BASS_ChannelStop(int handle)
        {
            Kanal kanal;
            if (!Kanäle.TryGetValue(handle, out kanal))
            {
                return false;
            }
            kanal.Zustand = BASSActive.BASS_ACTIVE_STOPPED;
            if ((kanal.Flags & BASSFlag.BASS_STREAM_AUTOFREE) != 0)
            {
                Kanäle.Remove(handle);
            }
            return true;
        }

        public static BASSActive BASS_ChannelIsActive(int handle)
        {
            Kanal kanal;
            return Kanäle.TryGetValue(handle, out kanal) ? kanal.Zustand : BASSActive.BASS_ACTIVE_STOPPED;
        }

        public static bool BASS_ChannelSetDevice(int handle, int device)
        {
            Kanal kanal;
            if (!Kanäle.TryGetValue(handle, out kanal) || !Ist_initialisiert(device))
            {
                return false;
            }
            kanal.Gerät = device;
            return true;
        }

        /// <summary>
        /// Schreibt Stille: 256 Nullwerte für eine FFT512-Anfrage, sonst length Nullbytes.
        /// </summary>
        public static int BASS_ChannelGetData(int handle, IntPtr buffer, int length)
        {
            if (!Kanäle.ContainsKey(handle))
            {
                return -1;
            }
            int bytes = length == (int)BASSData.BASS_DATA_FFT512 ? 256 * sizeof(float) : length;
            Marshal.Copy(new byte[bytes], 0, buffer, bytes);
            return bytes;
        }
    }
}

namespace Un4seen.Bass.AddOn.Aac
{
    public static class BassAac
    {
        public static int BASS_AAC_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user)
        {
            return Bass.BASS_StreamCreateURL(url, offset, flags, proc, user);
        }
    }
}
