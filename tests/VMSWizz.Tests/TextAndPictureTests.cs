/*
 * Checks the ways text and pictures become dots on the grid: dot-font text with and without
 * centring and overlay, loading bitmaps as they are and fitted, lighting cells under pure white,
 * and text in a Windows font. Expected grids are compared as rows from Window.dots. The glyphs
 * helper builds expected dot-font pictures from clsFont.fontData itself, so glyph shapes are not
 * written into the tests.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace VMSWizz.Tests
{
    public class TextAndPictureTests
    {
        /// <summary>
        /// A 48 by 16 grid with the given glyphs of the dot font drawn in red at (x, y).
        /// </summary>
        static string[] glyphs(params (char glyph, int x, int y)[] placed)
        {
            // Sixteen rows of 48 unlit cells, to be marked where glyph bits are set.
            var rows = Enumerable.Range(0, 16).Select(r => new StringBuilder(new string('.', 48))).ToArray();
            foreach (var p in placed)
                for (var r = 0; r < 7; r++)
                {
                    // Entries are indexed by character code minus 33, so '!' is entry 0; rows 1 to
                    // 7 of an entry are strings of '0' and '1', one per glyph row.
                    var bits = clsFont.fontData[p.glyph - 33, r + 1];
                    for (var c = 0; c < bits.Length; c++)
                        if (bits[c] == '1') rows[p.y + r][p.x + c] = '4';
                }
            return rows.Select(r => r.ToString()).ToArray();
        }

        [Fact]
        public void DotFontTextWritesLinesLeftOrCentredAndOverlayTextKeepsDotsUnderZeroBits()
        {
            var form = Window.open();
            var grid = Window.grid(form);
            // A preset colour-3 dot at (1, 1) does not survive a plain write, since the expected
            // grid holds only glyph dots.
            Window.find<TextBox>(form, "txtText").Lines = new[] { "Hi", "1" };
            grid.setPixelData(1, 1, 3);
            Window.click(form, "btnDotText");
            Assert.Equal(glyphs(('H', 0, 0), ('I', 6, 0), ('1', 0, 8)), Window.dots(grid));

            // Centred: "HI" is 5 + 1 + 3 + 1 = 10 columns wide, "1" 6.
            Window.click(form, "btnEraseAll");
            grid.setPixelData(20, 1, 3);
            Window.find<CheckBox>(form, "chkCentre").Checked = true;
            // The setting is restored in finally so later tests see overlay off even if the click
            // throws.
            Properties.Settings.Default["OverlayText"] = true;
            try
            {
                Window.click(form, "btnDotText");
            }
            finally
            {
                Properties.Settings.Default["OverlayText"] = false;
            }
            // Centring on 48 columns: (48 − 10) / 2 = 19 for the first line and (48 − 6) / 2 = 21
            // for "1".
            var expected = glyphs(('H', 19, 0), ('I', 25, 0), ('1', 21, 8));
            // With overlay on, the colour-3 dot at (20, 1) survives where it lies under a zero bit
            // of 'H'.
            expected[1] = expected[1].Substring(0, 20) + "3" + expected[1].Substring(21);
            Assert.Equal(expected, Window.dots(grid));

            // Written at column 3, row 1, each line starts at column 3.
            Window.click(form, "btnEraseAll");
            // Called directly with start (3, 1), colour 4 and LEFT, each following line starts
            // again at column 3, 8 rows lower.
            grid.doText(3, 1, clsFont.fontData, new[] { "I", "1" }, 4, "LEFT");
            Assert.Equal(glyphs(('I', 3, 1), ('1', 3, 9)), Window.dots(grid));

            // Ten glyphs side by side are too wide for 48 columns, so doText throws.
            var ex = Assert.Throws<Exception>(() => grid.doText(0, 0, clsFont.fontData, new[] { "ABCDEFGHIJ" }, 4, "LEFT"));
            Assert.StartsWith("doText error.", ex.Message);
            form.Close();
        }

        [Fact]
        public void LoadPictureMapsColoursAndATooBigPictureWarnsButShowsItsVisiblePart()
        {
            var form = Window.open();
            var grid = Window.grid(form);
            grid.setPixelData(1, 0, 2);
            var bmp = new Bitmap(3, 1);
            // Expected result "5.2": the first pixel becomes colour 5, black clears the preset dot
            // at (1, 0), and the third becomes colour 2.
            bmp.SetPixel(0, 0, Color.FromArgb(200, 30, 200));
            bmp.SetPixel(1, 0, Color.FromArgb(0, 0, 0));
            bmp.SetPixel(2, 0, Color.FromArgb(128, 129, 0));
            grid.loadPicto(bmp, false);
            Assert.Equal("5.2", Window.dots(grid)[0].Substring(0, 3));

            // 50 by 17 is larger than the 48 by 16 grid: the load throws a warning yet every grid
            // cell still shows the red picture as colour 4.
            var big = new Bitmap(50, 17);
            using (var g = Graphics.FromImage(big)) g.Clear(Color.Red);
            var ex = Assert.Throws<Exception>(() => grid.loadPicto(big, false));
            Assert.Equal("Warning. Picture too big for grid.", ex.Message);
            Assert.All(Window.dots(grid), row => Assert.Equal(new string('4', 48), row));

            // Fitted, a 96 by 64 picture is scaled by 0.25 to 24 by 16.
            Window.click(form, "btnEraseAll");
            // 0.25 is 16/64, smaller than 48/96, so the picture fits by height and the right 24
            // columns stay dark.
            var tall = new Bitmap(96, 64);
            using (var g = Graphics.FromImage(tall)) g.Clear(Color.Blue);
            grid.loadPicto(tall, true);
            Assert.All(Window.dots(grid), row => Assert.Equal(new string('1', 24) + new string('.', 24), row));
            form.Close();
        }

        [Fact]
        public void CreateBitmapLightsExactlyTheCellsUnderPureWhite()
        {
            // The bitmap matches the grid's 100 by 90 size, so cell bounds fall straight onto
            // picture pixels.
            var grid = new clsPixel.PixelGridControl(4, 3) { Width = 100, Height = 90 };
            var bmp = new Bitmap(100, 90);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                // Only a 3 by 3 white patch at the corner of cell (1, 1) is white; cell (2, 2) is
                // filled one step short of white in red and must stay dark.
                g.FillRectangle(Brushes.White, new Rectangle(grid.pixels[1, 1].Bounds.Location, new Size(3, 3)));
                g.FillRectangle(new SolidBrush(Color.FromArgb(254, 255, 255)), grid.pixels[2, 2].Bounds);
            }
            // The brush is static and set here directly, so cells lit by createBitmap take colour
            // 6.
            clsPixel.PaintBrush.brush = new SolidBrush(clsPixel.colors[6]);
            clsPixel.PaintBrush.pixelnumber = 6;
            grid.createBitmap(bmp);
            Assert.Equal(new[] { "....", ".6..", "...." }, Window.dots(grid));
        }

        [Fact]
        public void WindowsFontTextLightsTheCellsUnderTheTextInTheBrushColour()
        {
            var form = Window.open();
            // A fixed client size and DoEvents let the window lay out its grid before the text is
            // drawn onto it.
            form.ClientSize = new Size(420, 200);
            Application.DoEvents();
            Window.find<TextBox>(form, "txtText").Lines = new[] { "I" };
            var grid = Window.grid(form);
            form.windowsFontText(new Font(FontFamily.GenericSansSerif, 40, FontStyle.Bold, GraphicsUnit.Pixel));
            // Some cells light and all of them in brush colour 4, while the top-right cell stays
            // dark.
            var lit = string.Concat(Window.dots(grid));
            Assert.Contains("4", lit);
            Assert.Equal("4", string.Concat(lit.Distinct().Where(c => c != '.')));
            Assert.Equal('.', Window.dots(grid)[0][47]);
            form.Close();
        }
    }
}
