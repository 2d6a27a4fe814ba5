// Stand-in for the ArkoBiometric fingerprint reader SDK and its reader: each StartCapture() takes
// the next image (in name order) of the folder named by the environment variable
// LSM_FINGERPRINT_DIR (from the first again when the variable names another folder), and its
// template is a 16x16 grey-level grid of the picture.
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace ArkoBiometric
{
    public class CapturedSubject
    {
        public CapturedSubject(byte[] image, byte[] template) { Image = image; Template = template; }
        public byte[] Image { get; }
        public byte[] Template { get; }
    }

    public class BiometricClient
    {
        public const int GridSize = 16;
        private static int nextImage;
        private static string lastDir;
        private static readonly object sync = new object();

        public event EventHandler CapturedCompleted;
        public CapturedSubject CapturedSubject { get; private set; }
        public bool HasError { get; private set; }

        /// <summary>Reads the next picture of the reader's folder and reports the capture.</summary>
        public void StartCapture()
        {
            string dir = Environment.GetEnvironmentVariable("LSM_FINGERPRINT_DIR");
            string[] files = Directory.Exists(dir)
                ? Directory.GetFiles(dir).Where(f => f.EndsWith(".png", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f, StringComparer.Ordinal).ToArray()
                : new string[0];
            HasError = files.Length == 0;
            CapturedSubject = null;
            if (!HasError)
            {
                string file;
                lock (sync)
                {
                    if (dir != lastDir)
                        nextImage = 0;
                    lastDir = dir;
                    file = files[nextImage++ % files.Length];
                }
                byte[] image = File.ReadAllBytes(file);
                CapturedSubject = new CapturedSubject(image, ComputeTemplate(image));
            }
            CapturedCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The picture shrunk to a grid of grey levels, row by row.</summary>
        public static byte[] ComputeTemplate(byte[] image)
        {
            using (var ms = new MemoryStream(image))
            using (var source = new Bitmap(ms))
            using (var grid = new Bitmap(source, GridSize, GridSize))
            {
                var template = new byte[GridSize * GridSize];
                for (int y = 0; y < GridSize; y++)
                    for (int x = 0; x < GridSize; x++)
                    {
                        Color c = grid.GetPixel(x, y);
                        template[y * GridSize + x] = (byte)((c.R * 30 + c.G * 59 + c.B * 11) / 100);
                    }
                return template;
            }
        }

        /// <summary>Merges three scans of one finger into one template (their mean).</summary>
        public byte[] Generalize(ref byte[] first, ref byte[] second, ref byte[] third)
        {
            var merged = new byte[first.Length];
            for (int i = 0; i < merged.Length; i++)
                merged[i] = (byte)((first[i] + second[i] + third[i] + 1) / 3);
            return merged;
        }

        /// <summary>Quality of a template, 0..100: the spread of its grey levels.</summary>
        public int GetG(ref byte[] template)
        {
            if (template == null || template.Length == 0)
                return 0;
            double mean = template.Average(b => (double)b);
            double deviation = Math.Sqrt(template.Average(b => (b - mean) * (b - mean)));
            return (int)Math.Min(100, Math.Round(deviation * 100 / 128));
        }
    }
}
