using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Numerics;

namespace Biomorphs
{
    /// <summary>
    /// Form that demonstrates asynchronous generation of biomorph images.
    /// </summary>
    public partial class frmBio : Form
    {
        /// <summary>
        /// Indicates whether the generation loop should stop.
        /// </summary>
        private bool _stopBio = false;

        /// <summary>
        /// Coordinate limits for each formula.
        /// </summary>
        private double[,] _limits = new double[,]
        {
            { 2.0, 4.0, -5.0, -3.0 },
            { -2.0, 2.0, -2.0, 2.0 },
            { -1.7, 1.7, -1.7, 1.7 },
            { -3.0, 3.0, -3.0, 3.0 },
            { -5.0, 5.0, -5.0, 5.0 },
            { -10.0, 10.0, -10.0, 10.0 },
            { -3.0, 3.0, -3.0, 3.0 },
            { -1.5, 1.5, -1.5, 1.5 },
            { -1.2, 1.2, -1.2, 1.2 },
            { -8.0, 8.0, -8.0, 8.0 }
        };

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public frmBio()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Evaluates the biomorph function.
        /// </summary>
        /// <param name="z">Complex input.</param>
        /// <param name="c">Complex parameter.</param>
        /// <param name="f">Formula index.</param>
        /// <returns>The result of the function.</returns>
        private Complex Fz(Complex z, Complex c, int f)
        {
            // Any index outside 0 to 8 uses the default formula.
            switch (f)
            {
                case 0:
                    return Complex.Sin(z) + Complex.Pow(z, 2) + c;
                case 1:
                    return Complex.Pow(z, 2) + Complex.Pow(z, 6) + c;
                case 2:
                    return Complex.Pow(z, 2) + Complex.Pow(z, 5) + c;
                case 3:
                    return Complex.Pow(z, 3) + c;
                case 4:
                    return Complex.Sin(z) + Complex.Pow(z, 5) + c;
                case 5:
                    return Complex.Sin(z) - Complex.Cos(z) + Complex.Pow(z, 2) + c;
                case 6:
                    return Complex.Pow(z, 3) - Complex.Cos(z) + Complex.Pow(z, 2) + c;
                case 7:
                    return Complex.Pow(z, 6) - Complex.Pow(z, 4) + Complex.Sinh(z) + c;
                case 8:
                    return Complex.Pow(z, 10) - Complex.Sinh(z) + c;
                default:
                    return Complex.Cos(z) + Complex.Pow(z, 4) + c;
            }
        }

        /// <summary>
        /// Asynchronous wait implemented as a busy loop on a background task.
        /// </summary>
        /// <param name="ms">Milliseconds to wait.</param>
        /// <returns>Task representing the wait.</returns>
        private Task WaitmsAsync(int ms)
        {
            return Task.Run(() =>
            {
                DateTime t0 = DateTime.Now;
                while (DateTime.Now.Subtract(t0).TotalMilliseconds < ms)
                { }
            });
        }

        /// <summary>
        /// Creates a biomorph image asynchronously.
        /// </summary>
        /// <param name="c">Complex parameter for the formula.</param>
        /// <param name="f">Formula index.</param>
        /// <returns>Task containing the generated bitmap.</returns>
        private Task<Bitmap> BiomorphAsync(Complex c, int f)
        {
            return Task.Run(() =>
            {
                int[] pixels = new int[640 * 480];

                // Initialize background white
                for (int i = 0; i < pixels.Length; i++)
                {
                    pixels[i] = Color.White.ToArgb();
                }

                // Each _limits row holds x from, x to, y from, y to; row 0 spans x 2 to 4 and y -5
                // to -3.
                double ux = _limits[f, 0];
                double vx = _limits[f, 1];
                double uy = _limits[f, 2];
                double vy = _limits[f, 3];

                // Dividing by 639 rather than 640 puts x = 639 exactly on vx; for formula 1 the
                // step is 4 / 639 ≈ 0.00626.
                double dx = (vx - ux) / 639.0;
                double dy = (vy - uy) / 479.0;

                for (int x = 0; x < 640; x++)
                {
                    for (int y = 0; y < 480; y++)
                    {
                        Complex z = new Complex(ux + x * dx, uy + y * dy);

                        // Runs at most 49 iterations and stops early once the magnitude passes
                        // 100.
                        for (int t = 1; t < 50; t++)
                        {
                            z = Fz(z, c, f);
                            if (z.Magnitude > 100)
                                break;
                        }

                        // Either part staying under 100 is enough, so points that escaped along
                        // only one axis are still marked black.
                        if (Math.Abs(z.Real) < 100 || Math.Abs(z.Imaginary) < 100)
                        {
                            // Rows are flipped so y = 0 (the low end uy) lands on the bottom row;
                            // with 640 four-byte pixels per row, index x + 640 * row matches the
                            // bitmap's row-major layout.
                            pixels[x + 640 * (479 - y)] = Color.Black.ToArgb();
                        }
                    }
                }

                Bitmap bmp = new Bitmap(640, 480);
                BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, 640, 480),
                    ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
                // A straight copy of all 307,200 ints works because a 640-pixel 32bpp row is 2,560
                // bytes with no padding.
                Marshal.Copy(pixels, 0, bmpData.Scan0, pixels.Length);
                bmp.UnlockBits(bmpData);

                return bmp;
            });
        }

        /// <summary>
        /// Handles form load and starts generating biomorphs.
        /// </summary>
        private async void frmBio_Load(object sender, EventArgs e)
        {
            _stopBio = false;
            Random rnd = new Random();
            // The flag is checked only between pictures, so closing ends the loop after the
            // current image and wait finish.
            while (!_stopBio)
            {
                // Next(10) yields formulas 0 to 9, and each part of c falls in [0, 3), never
                // negative. The picture shown before is disposed once the new one replaces it.
                Image previous = pbImage.Image;
                pbImage.Image = await BiomorphAsync(
                    new Complex(rnd.NextDouble() * (rnd.Next(3) + 1), rnd.NextDouble() * (rnd.Next(3) + 1)),
                    rnd.Next(10));
                previous?.Dispose();

                await WaitmsAsync(1000);
            }
        }

        /// <summary>
        /// Stops the generation loop when the form closes.
        /// </summary>
        private void frmBio_FormClosing(object sender, FormClosingEventArgs e)
        {
            _stopBio = true;
        }
    }
}
