/*
 * Draws a 256-value spectrum as a WPF element by writing BGRA pixels straight into a memory
 * section that backs an InteropBitmap, then showing that bitmap through a child DrawingVisual.
 * Callers assign Daten and call Start. Each DispatcherTimer tick resamples the range
 * Data_Start..Data_Ende to one value per pixel column, works out how far the previous frame's
 * alpha fades, and paints either vertical bars or a centred change line. It then replaces the
 * displayed visual. The section and bitmap are rebuilt on Loaded and on every size change, and a
 * valid double click cycles the display mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Timers;
using System.Windows.Input;


namespace SyriLor
{
    public class Spektrum : FrameworkElement
    {
        #region "Deklarationen"

        #region "WinApi"
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpAttributes, int flProtect, int dwMaximumSizeLow, int dwMaximumSizeHigh, string lpName);
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject,
                                                    uint dwDesiredAccess,
                                                    uint dwFileOffsetHigh,
                                                    uint dwFileOffsetLow,
                                                    uint dwNumberOfBytesToMap);
        #endregion "WinApi"

        #region "Properties"

        /// <summary>
        /// This backing field is public, so code that writes it directly skips the check in
        /// Multiplikator.
        /// </summary>
        public float multiplikator = 10;
        [System.ComponentModel.Category("Allgemein")]
        [System.ComponentModel.DefaultValue(10f)]
        [System.ComponentModel.Browsable(true)]
        public float Multiplikator
        {
            get
            {
                return multiplikator;
            }
            set
            {
                // Negative values are silently ignored and the previous value stays.
                if (value < 0)
                {
                    return;
                }
                multiplikator = value;
            }
        }

        [System.ComponentModel.Category("Allgemein")]
        [System.ComponentModel.DefaultValue(10f)]
        [System.ComponentModel.Browsable(true)]
        public TimeSpan Updateintervall
        {
            get
            {
                // The timer is created in the constructor, so these null branches only apply if it
                // is missing. In that case the interval reads as zero and writes are dropped.
                if (UpdateTimer == null)
                {
                    return TimeSpan.Zero;
                }
                return UpdateTimer.Interval;
            }
            set
            {
                if (UpdateTimer == null)
                {
                    return;
                }
                UpdateTimer.Interval = value;
            }
        }

        public float[] Daten
        {
            get
            {
                return daten;
            }
            set
            {

                // Null, or any array not exactly 256 long, is dropped without error and the old
                // data is kept. A valid array is stored by reference, so the caller's later writes
                // to it show up on the next tick.
                if (value == null)
                {
                    return;
                }

                if (value.Length != 256)
                {
                    return;
                }

                if (daten == null)
                {
                    daten = new float[0];
                }
                daten = value;

            }
        }

        private Color farbe = Colors.Orange;
        /// <summary>
        /// Diese Property legt die " Ansteuerungsfarbe "(wenn man das denn so nennen kann) fest
        /// die Farbe muss als Color-Objekt angegeben werden
        /// sie kann z.B. definiert werden indem man eine Variable dim t as color = color.aqua schreibt und dann an diese Stelle "t" übergibt
        /// oder man schreibt hier direkt Color.aqua - wichtig ist nur das hier ein Color-Objekt übergebn wird.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Allgemein")]
        public Color Farbe
        {
            get
            {
                return farbe;
            }
            set
            {
                farbe = value;
            }
        }


        private int data_Start = 0;
        [System.ComponentModel.Category("Allgemein")]
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        public int Data_Start
        {
            get
            {
                return data_Start;
            }
            set
            {
                // Values outside 0..255 throw at once. The order against Data_Ende is only checked
                // later, when Datenlänge is read during a tick.
                if (value > 255)
                {
                    throw new Exception("Der Wert darf nicht größer als 255 sein.");
                }
                else if (value < 0)
                {
                    throw new Exception("Der Wert darf nicht kleiner 0 sein.");
                }
                data_Start = value;
            }
        }
        private int data_Ende = 255;
        [System.ComponentModel.Category("Allgemein")]
        [System.ComponentModel.DefaultValue(255)]
        [System.ComponentModel.Browsable(true)]
        public int Data_Ende
        {
            get
            {
                return data_Ende;
            }
            set
            {
                // Same 0..255 limit as Data_Start. A value below Data_Start is accepted here and
                // only throws on the next tick.
                if (value > 255)
                {
                    throw new Exception("Der Wert darf nicht größer als 255 sein.");
                }
                else if (value < 0)
                {
                    throw new Exception("Der Wert darf nicht kleiner 0 sein.");
                }
                data_Ende = value;
            }
        }

        /// <summary>
        /// Gibt an ob die Daten "gebündelt" werden sollen.
        /// </summary>
        private bool daten_bündeln = true;

        [System.ComponentModel.Category("Allgemein")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        public bool Daten_bündeln
        {
            get
            {
                return daten_bündeln;
            }
            set
            {
                daten_bündeln = value;
            }
        }
        private Spektrummodus modus = Spektrummodus.Balken;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Allgemein")]
        [System.ComponentModel.DefaultValue(Spektrummodus.Balken)]
        public Spektrummodus Modus
        {
            get
            {
                return modus;
            }
            set
            {
                // The reset runs before the new value is stored, so Temporäre_Varaibeln_resetten
                // sees the old mode.
                if (modus != value)
                {
                    Temporäre_Varaibeln_resetten();
                }

                modus = value;
            }
        }
        private bool schatten_anzeigen = true;

        [System.ComponentModel.Category("Allgemein")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        public bool Schatten_anzeigen
        {
            get
            {
                return schatten_anzeigen;
            }
            set
            {
                schatten_anzeigen = value;
            }
        }
        /// <summary>
        /// Declaration order sets the double-click cycle in Modus_wechseln: Balken, then Line1,
        /// then back to Balken.
        /// </summary>
        public enum Spektrummodus : byte
        {
            Balken = 0,
            Line1 = 1
        }

        public BitmapSource AnzeigeBitmap
        {
            get
            {
                // Invalidate makes WPF reread the memory section, so pixels written through map
                // since the last frame become visible.
                anzeigeBitmap.Invalidate();
                return anzeigeBitmap;
            }
        }

        private int Datenlänge
        {
            get
            {
                if (Data_Start > Data_Ende)
                {
                    throw new Exception("Der \"Data_Start\"-Wert darf nicht größer als der \"Data_End\"-Wert sein.");
                }
                // This is the distance between the two ends, not the number of values: the default
                // range 0..255 gives 255.
                return Data_Ende - data_Start;

            }
        }
        #endregion "Properties"
        /// <summary>
        /// map is the mapped view of the section hSection. Both are replaced whenever the bitmap is
        /// rebuilt.
        /// </summary>
        private IntPtr map = IntPtr.Zero;
        private IntPtr hSection = IntPtr.Zero;

        private DateTime Letzter_LeftButtonKlick = DateTime.Now;
        #region "statische Variablen"
        /// <summary>
        /// Amount subtracted from each shadow pixel's alpha per frame. It stays at 10 until two
        /// updates have been timed.
        /// </summary>
        private int Ausfadewert = 10;
        private DateTime? LastUpdate = null;
        private DateTime Aktuelle_Updatezeit = DateTime.Now;

        #endregion "statische Variablen"
        #endregion "Deklarationen"
        public Spektrum()
        {
            this.MouseLeftButtonDown += Spektrum_MouseLeftButtonDown;
            Loaded += Spektrum_Loaded;
            // An empty array lets Daten_umrechnen compare lengths and resize on the first tick.
            this.priv_daten = new float[0];

            this.visuals = new List<System.Windows.Media.Visual>();
            visuals.Clear();

            // The timer is created but not running, so nothing is drawn until Start is called.
            UpdateTimer = new DispatcherTimer();
            UpdateTimer.Tick += UpdateTimer_Tick;

            // Its interval equals the system double-click time, so it fires once that window has
            // passed since the last click.
            ClickTimer = new System.Timers.Timer(System.Windows.Forms.SystemInformation.DoubleClickTime);
            // Elapsed kommt aus dem Threadpool; ausgewertet wird im UI-Thread, der auch zeichnet.
            ClickTimer.Elapsed += (s, e) => Dispatcher.Invoke(() => ClickTimer_Elapsed(s, e));




        }
        void Spektrum_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            // Stopping here and restarting at the end makes the timer measure from the latest
            // click.
            ClickTimer.Stop();

            //Doppelklicks und Mehrfachklicks
            ClickCounter += 1;
            Point currentPosition = e.GetPosition((IInputElement)sender);
            Gültig = false;
            // On the second click, the pair is judged against the system double-click rectangle
            // and time, and the counter is reset. ClickTimer_Elapsed then sees 0 with Gültig true
            // for a real double click, and 1 with Gültig false for a lone click.
            if (ClickCounter > 1)
            {
                if (Math.Abs(Letzte_Klickposition.X - currentPosition.X) > System.Windows.Forms.SystemInformation.DoubleClickSize.Width || Math.Abs(Letzte_Klickposition.Y - currentPosition.Y) > System.Windows.Forms.SystemInformation.DoubleClickSize.Height
    || (DateTime.Now.Subtract(Letzter_LeftButtonKlick).TotalMilliseconds > System.Windows.Forms.SystemInformation.DoubleClickTime))
                {
                    Gültig = false;
                }
                else
                {
                    Gültig = true;
                }
                ClickCounter = 0;
            }
            Letzte_Klickposition = new Point(currentPosition.X, currentPosition.Y);
            Letzter_LeftButtonKlick = DateTime.Now;




            ClickTimer.Start();
        }

        void Spektrum_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }


        private System.Timers.Timer ClickTimer;
        private int ClickCounter = 0;
        private Point Letzte_Klickposition = new Point();
        private bool Gültig;
        private void ClickTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            ClickTimer.Stop();

            // The mode changes only for a valid double click; a single click leaves ClickCounter
            // at 1 and is ignored.
            if (this.ClickCounter != 1 && Gültig)
            {
                Modus_wechseln();
            }

            ClickCounter = 0;
        }

        void Modus_wechseln()
        {



            // Finds the current mode's position among the enum values and moves to the next one,
            // wrapping from the last back to the first. Assigning through Modus triggers the reset
            // of the previous-frame data.
            System.Array Alle_Modi = System.Enum.GetValues(typeof(Spektrummodus));
            for (int i = 0; i < Alle_Modi.Length; i++)
            {
                if (modus == (Spektrummodus)Alle_Modi.GetValue(i))
                {

                    if (i < Alle_Modi.Length - 1)
                    {
                        Modus = (Spektrummodus)(Alle_Modi.GetValue(i + 1));
                    }
                    else
                    {
                        Modus = (Spektrummodus)(Alle_Modi.GetValue(0));
                    }
                    break;
                }

            }

        }

        void Spektrum_Loaded(object sender, RoutedEventArgs e)
        {
            Initialisieren();
        }

        void UpdateTimer_Tick(object sender, EventArgs e)
        {
            // Nothing happens until Daten has been set to a valid 256-value array.
            if (daten == null)
            {
                return;
            }
            Daten_geändert();
        }


        void Initialisieren()
        {
            // The bitmap is built here as well as in OnRenderSizeChanged, covering a size that is
            // already known at Loaded.
            Erstelle_SpektrumBitMap();

            if (visuals == null)
            {
                visuals = new List<System.Windows.Media.Visual>();
            }

            // Removes visuals from an earlier load so children are not added twice.
            visuals.ForEach(v => this.RemoveVisualChild(v));
            visuals.Clear();

            DrawingVisual DrawVisual = null;
            DrawVisual = new DrawingVisual();
            // The background visual draws nothing itself. It only serves as parent for the bitmap
            // visual that Bitmap_malen swaps on each tick.
            using (DrawingContext dc = DrawVisual.RenderOpen())
            {

            }
            this.draw_Hintergrund = DrawVisual;
            visuals.Add(DrawVisual);


            visuals.ForEach(v => this.AddVisualChild(v));
        }
        void Erstelle_SpektrumBitMap()
        {
            double width = this.RenderSize.Width;
            double height = this.RenderSize.Height;
            // With no usable size, rendering is disabled through Bitmap_erstellt and the old
            // section is kept.
            if (width < 1 || height < 1)
            {
                Bitmap_erstellt = false;
            }
            else
            {
                Bitmap_Width = Convert.ToInt32(width);
                Bitmap_Height = Convert.ToInt32(height);

                // Four bytes per pixel for Bgra32. The zero-filled array is copied into the new
                // view so the bitmap starts fully transparent.
                Pixelarray = new byte[Bitmap_Width * Bitmap_Height * (PixelFormats.Bgra32.BitsPerPixel / 8)];
                    int imgSize = Bitmap_Width  * Bitmap_Height * PixelFormats.Bgra32.BitsPerPixel / 8;
                    // Die Ansicht und der Abschnitt der vorherigen Größe werden freigegeben; die alte
                    // InteropBitmap hält ihre eigene Ansicht.
                    if (map != IntPtr.Zero)
                    {
                        UnmapViewOfFile(map);
                        CloseHandle(hSection);
                    }
                    // A file handle of -1 asks for a section backed by the paging file rather than
                    // a disk file. The bitmap below reads its pixels from this same section, so
                    // writes through map change the image without copying.
                    hSection = CreateFileMapping(new IntPtr(-1), IntPtr.Zero, 0x04, 0, imgSize, null);
                    map = MapViewOfFile(hSection, 0xF001F, 0, 0, (uint)imgSize);
              Marshal.Copy(Pixelarray, 0, map, imgSize);
                    // The stride is width times four bytes, matching the 4 * (y * Bitmap_Width +
                    // x) offsets used when painting.
                    anzeigeBitmap = Imaging.CreateBitmapSourceFromMemorySection(hSection, Bitmap_Width, Bitmap_Height, PixelFormats.Bgra32, (Bitmap_Width * PixelFormats.Bgra32.BitsPerPixel / 8), 0) as InteropBitmap;
                    Bitmap_erstellt = true;
           
          
                

            }
        }



        /// <summary>
        /// Together with GetVisualChild, this exposes the visuals list as the element's visual
        /// children; after Initialisieren it holds the background visual.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return visuals.Count;
            }
        }

        protected override System.Windows.Media.Visual GetVisualChild(int index)
        {
            if (visuals == null)
            {
                throw new Exception("Visuals=null");
            }
            if (index < 0 || index >= visuals.Count)
            {
                throw new Exception("Index");
            }
            return visuals[index];
        }

        void Daten_geändert()
        {
            // Order matters: values must be resampled and the fade step known before pixels are
            // written, and the bitmap is shown last.
            Daten_umrechnen();
            Ausfadewert_berechnen();
            Rendern();
            Bitmap_malen();
        }

        /// <summary>
        /// Diese Sub zeichnet die sichtbaren Werte neu
        /// </summary>
        private void Rendern()
        {


            // Any other mode value leaves the bitmap untouched.
            switch (this.modus)
            {
                case Spektrummodus.Balken:
                    Balken_in_Bitmap_eintragen();
                    break;
             
                case Spektrummodus.Line1:
                    Line1_in_Bitmap_eintragen();
                    break;
                default:
                    return;
            }

        }

        public void Start()
        {
            if (this.UpdateTimer == null)
            {
                return;
            }
            // Only the timer is toggled; the bitmap, fade timing and last frame are kept. The
            // first tick after a pause therefore computes a large fade step from the gap.
            UpdateTimer.IsEnabled = true;
            UpdateTimer.Start();
        }
        public void Stop()
        {
            if (this.UpdateTimer == null)
            {
                return;
            }
            UpdateTimer.IsEnabled = false;
            UpdateTimer.Stop();
        }
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Rendering is disabled before the layout update. Erstelle_SpektrumBitMap re-enables
            // it only if the new size is at least one pixel each way.
            this.Bitmap_erstellt = false;
            base.OnRenderSizeChanged(sizeInfo);
            Erstelle_SpektrumBitMap();
        }
        /// <summary>
        /// One value per pixel column after Daten_umrechnen, capped at 1.
        /// </summary>
        private float[] priv_daten;
        private bool Bitmap_erstellt = false;
        private void Daten_umrechnen()
        {
            // The array is reallocated only when the bitmap width changes.
            if (Bitmap_Width != priv_daten.Length)
            {
                priv_daten = new float[Bitmap_Width];
            }

            // Every branch clamps values above 1 to 1 so a full bar reaches the top row; values
            // below 0 are not clamped.
            if (priv_daten.Length == Datenlänge)
            {
                // prüfen, ob die Daten einfach reinkopiert werden können.
                for (int i = Data_Start; i < Data_Ende; i++)
                {
                    priv_daten[i - Data_Start] = Daten[i];
                    if (priv_daten[i - Data_Start] > 1)
                    {
                        priv_daten[i - Data_Start] = 1;
                    }
                }
            }
            else if (priv_daten.Length > Datenlänge)
            {
                //prüfen, ob die Daten gestrecht werden müssen
                double sample = (double)Datenlänge / priv_daten.Length;
                // Steps through the source by Datenlänge / width and takes the nearest source
                // index for each column. With range 0..255 and 510 columns, sample is 0.5, so each
                // source value fills about two columns. Convert.ToInt32 rounds halves to even, and
                // the index stops at Data_Ende.
                double index = Data_Start;

                for (int i = 0; i < priv_daten.Length; i++)
                {

                    priv_daten[i] = Daten[Convert.ToInt32(index)];
                    index += sample;
                    if (Convert.ToInt32(index) > Data_Ende)
                    {
                        index = Data_Ende;
                    }
                    if (priv_daten[i] > 1)
                    {
                        priv_daten[i] = 1;
                    }
                }



            }

            else if (priv_daten.Length < Daten.Length)
            {
                //Prüfen ob die Daten gestaucht werden müssen


                double sample = (double)Datenlänge / priv_daten.Length;
                // Reached for widths below 256 that the branches above did not take. The step is
                // then above 1, for example 255 / 128 ≈ 1.99 for 128 columns.
                double index = Data_Start;


                int ii;

                if (Daten_bündeln == false)
                {
                    for (ii = 0; ii < priv_daten.Length; ii++)
                    {



                        // Each column reads at the position set in the previous pass. Columns 0
                        // and 1 therefore both take Daten[Data_Start], and column ii takes about
                        // (ii - 1) * sample + Data_Start.
                        priv_daten[ii] = Daten[Convert.ToInt32(index)];
                        index = ii * sample + Data_Start;
                        if (index > Data_Ende)
                        {
                            index = Data_Ende;
                        }
                        if (priv_daten[ii] > 1)
                        {
                            priv_daten[ii] = 1;
                        }

                    }
                }
                else
                {
                    float Summe = 0;
                    double aktuellen_Wert = 0;
                    int AlterIndex = -1;
                    int Neuer_Index = -1;
                    int Anz_gemittelt = 0;
                    // Each column averages the distinct rounded indices from the previous column's
                    // position up to i * sample + Data_Start; with sample ≈ 1.99, column 1
                    // averages Daten[0] and Daten[1]. Column 0 covers an empty span and becomes 0.
                    // AlterIndex stops an index shared by two spans from being counted twice.
                    for (int i = 0; i < priv_daten.Length; i++)
                    {
                        //Achtung: dieser Code muss auf unterschidelichen Plattformen/Systemen laufen (da kein CB.Range-Like-Modifikator zur Verfügung steht.

                        aktuellen_Wert = i * sample + Data_Start;
                        Anz_gemittelt = 0;
                        Summe = 0;
                        for (double ii2 = index; ii2 < aktuellen_Wert; ii2++)
                        {
                            Neuer_Index = Convert.ToInt32(ii2);
                            if (Neuer_Index == AlterIndex)
                            {
                                continue;
                            }
                            Summe += Daten[Neuer_Index];
                            AlterIndex = Neuer_Index;
                            Anz_gemittelt += 1;


                        }
                        index = aktuellen_Wert;

                        // Dividing by 1 when nothing was summed avoids 0 / 0 giving NaN.
                        priv_daten[i] = Summe / (Anz_gemittelt > 0 ? Anz_gemittelt : 1);
                        if (priv_daten[i] > 1)
                        {
                            priv_daten[i] = 1;
                        }
                    }

                }
            }
        }


        private void Ausfadewert_berechnen()
        {
            // Without shadow, a step of 255 clears the alpha of every non-bar pixel in one frame,
            // so nothing trails.
            if (schatten_anzeigen == false)
            {
                Ausfadewert = 255;
                return;
            }


            Aktuelle_Updatezeit = DateTime.Now;
            if (LastUpdate.HasValue == false || LastUpdate == null)
            {
                Ausfadewert = 10;
            }
            else
            {
                try
                {
                    // The step grows with elapsed time: a 50 ms gap gives 50 / 1.45 ≈ 34.5,
                    // rounded to 34. Slower ticks therefore fade more per frame, and trails last
                    // about the same wall-clock time. If the conversion throws, the previous step
                    // is kept.
                    Ausfadewert = Convert.ToInt32(Aktuelle_Updatezeit.Subtract(LastUpdate.Value).TotalMilliseconds / 1.45);
                }
                catch
                {
                    // wenn der Ausfadewert einen ungültigen Wert bekommt (vermutlich wird so der Sollwert gesetzt - wird aber nur max ein Mal gebraucht.)
                }

                if (Ausfadewert > 255)
                {
                    Ausfadewert = 255;
                }

            }

            LastUpdate = Aktuelle_Updatezeit;
        }
        private int Bitmap_Width;
        private int Bitmap_Height;
        private unsafe void Balken_in_Bitmap_eintragen()
        {
            if (!Bitmap_erstellt)
            {
                return;
            }

                // map points at the section shared with anzeigeBitmap, so these writes go straight
                // into the displayed image.
                byte* pixelPointer = (byte*)map.ToPointer();
            
                
                for (x = 0; x < Bitmap_Width; x++)
                {

                    // Row 0 is the top, so the bar occupies rows lY to height - 1. With height 100
                    // and a value of 0.3, lY is 70 and rows 70 to 99 take the colour.
                    int lY = Convert.ToInt32(Bitmap_Height - Bitmap_Height * (double)priv_daten[x]);
                    // Negative Werte haben keine Untergrenze; der Balken bleibt in der Bitmap
                    if (lY > Bitmap_Height)
                    {
                        lY = Bitmap_Height;
                    }

                    // Above the bar, colour channels are zeroed and alpha is lowered by
                    // Ausfadewert down to 0, so earlier, taller bars fade out as a shadow.
                    for (y = 0; y < lY; y++)
                    {

                        Anzusteuernder_subpixel = 4 * ((y*Bitmap_Width) + x);
                        pixelPointer[Anzusteuernder_subpixel] = 0; //b
                        pixelPointer[++Anzusteuernder_subpixel] = 0; //g
                        pixelPointer[++Anzusteuernder_subpixel] = 0; //r
                        // The index is incremented before the right-hand side is read, so both
                        // sides address the alpha byte.
                        pixelPointer[++Anzusteuernder_subpixel] = pixelPointer[Anzusteuernder_subpixel] <= Ausfadewert ? (byte)0 : (byte)(pixelPointer[Anzusteuernder_subpixel] - Ausfadewert);

                    }
                    for (y = lY; y < Bitmap_Height; y++)
                    {
                        Anzusteuernder_subpixel = 4 * ((y * Bitmap_Width) + x);
                        pixelPointer[Anzusteuernder_subpixel] = farbe.B; //b
                        pixelPointer[++Anzusteuernder_subpixel] = farbe.G; //g
                        pixelPointer[++Anzusteuernder_subpixel] = farbe.R; //r
                        pixelPointer[++Anzusteuernder_subpixel] = farbe.A; // Alpha                    
                    }


                }

        }
        /// <summary>
        /// Loop counters and pixel offset, shared as fields by both render methods.
        /// </summary>
        private int x;
        private int y;
        private int Anzusteuernder_subpixel;
        private unsafe void Line1_in_Bitmap_eintragen()
        {
            // Drawing needs the previous frame at the same width. Otherwise this call only stores
            // priv_daten, so the first Line1 tick after a reset or a resize draws nothing.
            if (Bitmap_erstellt && Letzte_daten != null && priv_daten != null && Letzte_daten.Length == priv_daten.Length)
            {
                double sy = Bitmap_Height / 2d;

                byte* pixelPointer = (byte*)map.ToPointer();
                for (x = 0; x < Bitmap_Width; x++)
                {
                    // The offset from the middle row follows the change since the last frame. With
                    // height 100, a value rising from 0.2 to 0.6 gives 100 - (50 + 50 * -0.4) =
                    // 70, so rows 50 to 70 are coloured. Results are clamped to 0..height.
                    int lY = Convert.ToInt32(Bitmap_Height - (sy + sy * ((double)Letzte_daten[x] - (double)priv_daten[x])));
                    if (lY > Bitmap_Height)
                    {
                        lY = Bitmap_Height;
                    }
                    else if (lY < 0)
                    {
                        lY = 0;
                    }
                    for (y = 0; y < Bitmap_Height; y++)
                    {

                        Anzusteuernder_subpixel = 4 * ((y * Bitmap_Width) + x);
                        // Colours the rows between the middle row and lY in either direction. All
                        // other rows fade like the shadow in bar mode.
                        if (((lY >= sy && y <= lY && y >= sy) || (lY <= sy && y >= lY && y <= sy)))
                        {
                            pixelPointer[Anzusteuernder_subpixel] = farbe.B; //b
                            pixelPointer[++Anzusteuernder_subpixel] = farbe.G; //g
                            pixelPointer[++Anzusteuernder_subpixel] = farbe.R; //r
                            pixelPointer[++Anzusteuernder_subpixel] = farbe.A; // Alpha
                        }
                        else
                        {
                        pixelPointer[Anzusteuernder_subpixel] = 0; //b
                        pixelPointer[++Anzusteuernder_subpixel] = 0; //g
                        pixelPointer[++Anzusteuernder_subpixel] = 0; //r
                        pixelPointer[++Anzusteuernder_subpixel] = pixelPointer[Anzusteuernder_subpixel] <= Ausfadewert ? (byte)0 : (byte)(pixelPointer[Anzusteuernder_subpixel] - Ausfadewert);
                        }
                      



                    }


                }
            }

            if (priv_daten != null)
            {
                // A copy is needed because Daten_umrechnen overwrites priv_daten in place on the
                // next tick.
                Letzte_daten = (float[])priv_daten.Clone();
            }
        }


        #region "temporäre Variablen"
        private float[] Letzte_daten;
        private void Temporäre_Varaibeln_resetten()
        {
            // Called while the old mode is still set, so leaving Balken clears the previous frame
            // while leaving Line1 keeps it.
            if (modus != Spektrummodus.Line1)
            {
                Letzte_daten = null;
            }
        }
        #endregion

        private void Bitmap_malen()
        {
            // Width and Height are the explicit layout values. When unset they are NaN, which
            // fails both tests, so drawing continues.
            if(this.Height <= 0 || this.Width <= 0)
            {
                return;
            }
            if (this.draw_Hintergrund == null)
            {
                return;
            }
            if (this.anzeigeBitmap == null)
            {
                return;
            }

            // Only one bitmap visual stays under the background: the one from the last tick is
            // removed before the new one is added.
            if (draw_Balken != null)
            {
                this.draw_Hintergrund.Children.Remove(this.draw_Balken);
            }
            DrawingVisual DrawVisual = null;
            DrawVisual = new DrawingVisual();
            using (DrawingContext dc = DrawVisual.RenderOpen())
            {
                double drawWidth = this.Bitmap_Width;
                double drawHeight = this.Bitmap_Height;

                // Reading AnzeigeBitmap invalidates it, so the freshly written pixels are drawn at
                // the bitmap's pixel size.
                dc.DrawImage(AnzeigeBitmap, new Rect(0, 0, drawWidth, drawHeight));


            }
            this.draw_Hintergrund.Children.Add(DrawVisual);

            this.draw_Balken = DrawVisual;

        }

        private List<System.Windows.Media.Visual> visuals;
        private DrawingVisual draw_Hintergrund;
        private DrawingVisual draw_Balken = null;
        /// <summary>
        /// Calls Daten_geändert on the element's dispatcher thread while started.
        /// </summary>
        DispatcherTimer UpdateTimer;
        private float[] daten;

        private InteropBitmap anzeigeBitmap = null;
        /// <summary>
        /// Used only to seed each new section with zeros; painting writes through map instead.
        /// </summary>
        private byte[]  Pixelarray;

    }
}
