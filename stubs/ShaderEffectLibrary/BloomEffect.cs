// Platzhalter (Stand-in) für den Bloom-Effekt der ShaderEffectLibrary: er zeichnet sein
// Eingangsbild unverändert, durch einen Pixelshader, der nur den Eingang abtastet.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace ShaderEffectLibrary
{
    public class BloomEffect : ShaderEffect
    {
        /// <summary>
        /// ps_2_0: dcl t0.xy; dcl_2d s0; texld r0, t0, s0; mov oC0, r0
        /// </summary>
        private static readonly uint[] Durchreichen =
        {
            0xFFFF0200,
            0x0200001F, 0x80000000, 0xB0030000,
            0x0200001F, 0x90000000, 0xA00F0800,
            0x03000042, 0x800F0000, 0xB0E40000, 0xA0E40800,
            0x02000001, 0x800F0800, 0x80E40000,
            0x0000FFFF
        };

        /// <summary>
        /// Das Eingangsbild in Sampler s0, ohne Angabe das Element, auf dem der Effekt liegt.
        /// </summary>
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(BloomEffect), 0);

        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        public BloomEffect()
        {
            MemoryStream shader = new MemoryStream();
            BinaryWriter schreiber = new BinaryWriter(shader);
            foreach (uint wort in Durchreichen)
            {
                schreiber.Write(wort);
            }
            shader.Position = 0;
            PixelShader = new PixelShader();
            PixelShader.SetStreamSource(shader);
            UpdateShaderValue(InputProperty);
        }
    }
}
