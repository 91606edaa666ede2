using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Biomorphs.Tests
{
    /// <summary>
    /// Tests of the three jobs of the biomorph window and the drawing rules they rest on.
    /// </summary>
    public class FrmBioTests
    {
        /// <summary>
        /// The two colours of a biomorph.
        /// </summary>
        private static readonly int Black = Color.Black.ToArgb(), White = Color.White.ToArgb();

        /// <summary>
        /// The picture that the form's pbImage shows.
        /// </summary>
        private static Image Shown(Form form)
        {
            FieldInfo field = typeof(frmBio).GetField("pbImage", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((PictureBox)field.GetValue(form)).Image;
        }

        /// <summary>
        /// Runs the message loop that run starts, closing the first open form once done holds
        /// for it or after 30 seconds.
        /// </summary>
        private static void RunUntil(Func<Form, bool> done, Action run)
        {
            DateTime deadline = DateTime.Now.AddSeconds(30);
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                    if (form != null && (done(form) || DateTime.Now > deadline))
                        form.Close();
                };
                timer.Start();
                run();
            }
        }

        /// <summary>
        /// The entry point opens the Biomorphs window and returns once it is closed.
        /// </summary>
        [Fact]
        public void StartOpensTheBiomorphsWindowAndReturnsOnceItIsClosed()
        {
            string title = null;
            RunUntil(form => (title = form.Text) == "Biomorphs" && Shown(form) != null,
                () => typeof(frmBio).Assembly.EntryPoint.Invoke(null, null));

            Assert.Equal("Biomorphs", title);
            Assert.Empty(Application.OpenForms);
        }

        /// <summary>
        /// Once shown, the form draws one black-and-white 640x480 biomorph after another.
        /// </summary>
        [Fact]
        public void DrawShowsANewBlackAndWhiteBiomorphAfterTheFirst()
        {
            // Each picture is read while shown, as the form disposes it once the next replaces it.
            Image last = null;
            var sizes = new List<Size>();
            var colours = new List<int[]>();
            RunUntil(form =>
            {
                Bitmap bmp = (Bitmap)Shown(form);
                if (bmp != null && bmp != last)
                {
                    last = bmp;
                    sizes.Add(bmp.Size);
                    colours.Add(Enumerable.Range(0, bmp.Width * bmp.Height).Select(i => bmp.GetPixel(i % bmp.Width, i / bmp.Width).ToArgb())
                        .Distinct().OrderBy(c => c).ToArray());
                }
                return sizes.Count == 2;
            }, () => Application.Run(new frmBio()));

            Assert.Equal(new[] { new Size(640, 480), new Size(640, 480) }, sizes);
            foreach (int[] found in colours)
                Assert.Equal(new[] { Black, White }, found);
        }

        /// <summary>
        /// Closing the form ends the drawing loop.
        /// </summary>
        [Fact]
        public void CloseEndsTheDrawingLoop()
        {
            var form = new frmBio();
            Image last = null;
            RunUntil(f => (last = Shown(f)) != null, () => Application.Run(form));

            // A loop that went on would show its next picture within the wait and one drawing;
            // the closed form's picture box may have dropped the last one.
            DateTime until = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }

            Image now = Shown(form);
            Assert.NotNull(last);
            Assert.True(now == null || now == last);
        }

        /// <summary>
        /// BiomorphAsync colours bounded and escaping orbits, flips rows and falls back to the
        /// default formula.
        /// </summary>
        [Fact]
        public void BiomorphPaintsBoundedOrbitsBlackAndEscapesWhiteWithRowsFlipped()
        {
            using (var form = new frmBio())
            {
                MethodInfo biomorph = typeof(frmBio).GetMethod("BiomorphAsync", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<Complex, int, Bitmap> draw = (c, f) => ((Task<Bitmap>)biomorph.Invoke(form, new object[] { c, f })).Result;

                // z^3 + 0.5i over -3 to 3: the point at x = 240, y = 120 stays small, its mirror at
                // y = 359 escapes; y = 120 lands on row 359.
                Bitmap cube = draw(new Complex(0, 0.5), 3);
                Assert.Equal(Black, cube.GetPixel(240, 359).ToArgb());
                Assert.Equal(White, cube.GetPixel(240, 120).ToArgb());

                // Index 9 is cos z + z^4 + c over -8 to 8; another formula or row gives other colours.
                Bitmap fallback = draw(new Complex(0.5, 0.5), 9);
                Assert.Equal(Black, fallback.GetPixel(64, 431).ToArgb());
                Assert.Equal(White, fallback.GetPixel(0, 479).ToArgb());
            }
        }
    }
}
