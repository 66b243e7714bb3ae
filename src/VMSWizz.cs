/*
 * Keeps an editable grid of colored cells and stores data in either MySQL or SQL Server.
 * PixelGridControl holds a pixels array indexed [column, row]: OnResize gives each cell its screen
 * rectangle, OnPaint draws lit cells as colored circles, and mouse moves paint or clear cells. The
 * shift, erase, text, image and color-swap methods change the array and then repaint it. Many of
 * these read the static PaintBrush settings, so those must be set first, and every color number is
 * an index into the eight-entry colors table. dataAccess chooses its database client on each call
 * from the mySQL setting and opens its own connection for each operation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace VMSWizz
{
    public class clsPixel
    {
        /// <summary>
        /// Palette indexed by color number. Each index is a 3-bit red/green/blue mask (red 4, green
        /// 2, blue 1), so 0 is black, 5 is red plus blue and 7 is white; loadPicto builds its
        /// numbers the same way, and any number outside 0..7 throws IndexOutOfRangeException
        /// wherever it is looked up.
        /// </summary>
        public static readonly Color[] colors = new Color[]{
         Color.FromArgb(0,0,0),
         Color.FromArgb(0,0,255),
         Color.FromArgb(0,255,0),
         Color.FromArgb(0,255,255),
         Color.FromArgb(255,0,0),
         Color.FromArgb(255,0,255),
         Color.FromArgb(255,255,0),
         Color.FromArgb(255,255,255)
     };

        /// <summary>
        /// One grid cell. Bounds is its rectangle in control coordinates, set only by OnResize.
        /// IsOn decides whether OnPaint draws a circle, and ColorNumber is the palette index
        /// written out by both serializers.
        /// </summary>
        public class Pixel
        {
            public Rectangle Bounds { get; set; }
            public bool IsOn { get; set; }
            public Color PixelColor { get; set; }
            public int ColorNumber { get; set; }
        }

        /// <summary>
        /// Brush settings kept in static members, so every grid in the process shares them.
        /// </summary>
        public class PaintBrush
        {
            /// <summary>
            /// Color used by left-button painting and createBitmap, and compared against by the
            /// shift and erase methods when onlyThisColor is set; it must be assigned before any of
            /// those paths read it, or they throw.
            /// </summary>
            public static SolidBrush brush { get; set; }
            /// <summary>
            /// Palette index stored alongside brush.Color when a cell is painted; it should match
            /// brush's color so that the saved number and the drawn color agree.
            /// </summary>
            public static int pixelnumber { get; set; }
            /// <summary>
            /// When true, the shift and erase methods act only on cells whose PixelColor equals
            /// brush.Color and leave all other cells where they are.
            /// </summary>
            public static bool onlyThisColor { get; set; }
        }

        /// <summary>
        /// Panel that shows and edits a fixed columns × rows grid. The grid size is set once in the
        /// constructor; cell rectangles come from OnResize.
        /// </summary>
        public class PixelGridControl : Panel
        {
            /// <summary>
            /// Indexed [column, row], that is [x, y], in every method here; every index must stay
            /// below _cols and _rows.
            /// </summary>
            internal readonly Pixel[,] pixels;
            /// <summary>
            /// Recounted on each full paint as the number of lit cells whose color is not black; it
            /// is not updated by the editing methods until the next paint.
            /// </summary>
            public double IlluminatedPixels { get; set; }
            /// <summary>
            /// While true, OnPaint skips drawing the cells and only calls the base Panel paint.
            /// </summary>
            public bool isBitmapping {get; set;}

            /// <summary>
            /// Grid width and height in cells. The constructor overwrites these defaults, and the
            /// array is sized from them, so changing them later no longer matches the array.
            /// </summary>
            public int _cols = 10;
            public int _rows = 10;

            public PixelGridControl(int columns, int rows)
            {
                // Double buffering avoids flicker on the frequent repaints. ResizeRedraw repaints
                // the whole control after OnResize has laid out new cell rectangles.
                this.DoubleBuffered = true;
                this.ResizeRedraw = true;

                _cols = columns;
                _rows = rows;

                // Every cell gets its own Pixel object so that later code can set properties
                // without null checks; new cells are off, black in color and have empty Bounds
                // until the first resize.
                pixels = new Pixel[_cols, _rows];

                for (var y = 0; y < _rows; y++)
                {
                    for (var x = 0; x < _cols; x++)
                    {
                        pixels[x, y] = new Pixel();
                    }
                }
            }

            /// <summary>
            /// Sets one cell from a palette index, for example when loading saved data.
            /// </summary>
            public void setPixelData(int xx, int yy, int color)
            {
                pixels[xx, yy].PixelColor = colors[color];
                pixels[xx, yy].ColorNumber = color;
                // Only a nonzero color turns the cell on; color 0 sets black and number 0 but
                // leaves IsOn as it was.
                if (color > 0) pixels[xx, yy].IsOn = true;
            }

            /// <summary>
            /// Shifts lit cells one column left, moving a cell's color and number and clearing its
            /// old position. Cells already in column 0 stay where they are, and a moving cell
            /// overwrites whatever is to its left.
            /// </summary>
            public void moveAllLeft()
            {
                try
                {
                    // Scanning x upward means a cell moved to x-1 lands on a column already
                    // visited, so it moves only one step. For example, lit cells at x=3 and x=4
                    // end at 2 and 3.
                    for (var y = 0; y < _rows; y++)
                    {
                        for (var x = 0; x < _cols; x++)
                        {
                            if (pixels[x, y].IsOn)
                            {
                                if (x - 1 >= 0)
                                {
                                    // With onlyThisColor set, only cells matching the brush color
                                    // move; unlike the else branch, this reads PaintBrush.brush
                                    // and throws if it is null.
                                    if (PaintBrush.onlyThisColor)
                                    {
                                        if (pixels[x, y].PixelColor == PaintBrush.brush.Color)
                                        {
                                            pixels[x - 1, y].IsOn = true;
                                            pixels[x - 1, y].PixelColor = pixels[x, y].PixelColor;
                                            pixels[x - 1, y].ColorNumber = pixels[x, y].ColorNumber;

                                            pixels[x, y].IsOn = false;
                                            pixels[x, y].PixelColor = Color.Black;
                                            pixels[x, y].ColorNumber = 0;
                                        }
                                    }
                                    else
                                    {
                                        pixels[x - 1, y].IsOn = true;
                                        pixels[x - 1, y].PixelColor = pixels[x, y].PixelColor;
                                        pixels[x - 1, y].ColorNumber = pixels[x, y].ColorNumber;

                                        pixels[x, y].IsOn = false;
                                        pixels[x, y].PixelColor = Color.Black;
                                        pixels[x, y].ColorNumber = 0;
                                    }
                                }
                            }
                        }
                    }
                    // Refresh paints at once rather than queuing it, so the shifted grid is
                    // visible before the method returns.
                    this.Refresh();
                }

                catch (Exception ex)
                {
                    // The original exception type is replaced; callers see a plain Exception whose
                    // message starts with this prefix and then the inner message.
                    throw new Exception("MoveLeftError." + ex.Message);
                }
            }

            /// <summary>
            /// Same as moveAllLeft but along rows: lit cells move to y-1. Row 0 stays, and the
            /// upward scan keeps each cell to a single step.
            /// </summary>
            public void moveAllUp()
            {
                try
                {
                    for (var y = 0; y < _rows; y++)
                    {
                        for (var x = 0; x < _cols; x++)
                        {
                            if (pixels[x, y].IsOn)
                            {
                                if (y - 1 >= 0)
                                {
                                    if (PaintBrush.onlyThisColor)
                                    {
                                        if (pixels[x, y].PixelColor == PaintBrush.brush.Color)
                                        {
                                            pixels[x, y - 1].IsOn = true;
                                            pixels[x, y - 1].PixelColor = pixels[x, y].PixelColor;
                                            pixels[x, y - 1].ColorNumber = pixels[x, y].ColorNumber;

                                            pixels[x, y].IsOn = false;
                                            pixels[x, y].PixelColor = Color.Black;
                                            pixels[x, y].ColorNumber = 0;
                                        }
                                    }
                                    else
                                    {
                                        pixels[x, y - 1].IsOn = true;
                                        pixels[x, y - 1].PixelColor = pixels[x, y].PixelColor;
                                        pixels[x, y - 1].ColorNumber = pixels[x, y].ColorNumber;

                                        pixels[x, y].IsOn = false;
                                        pixels[x, y].PixelColor = Color.Black;
                                        pixels[x, y].ColorNumber = 0;
                                    }
                                }
                            }
                        }
                    }
                    this.Refresh();
                }

                catch (Exception ex)
                {
                    throw new Exception("MoveUpError." + ex.Message);
                }
            }

            /// <summary>
            /// Turns cells off, sets them to black and sets number 0; either every cell, or with
            /// onlyThisColor only those whose color equals the brush color.
            /// </summary>
            public void EraseAll()
            {
                try
                {
                    for (var y = 0; y < _rows; y++)
                    {
                        for (var x = 0; x < _cols; x++)
                        {
                            if (PaintBrush.onlyThisColor)
                            {
                                if (pixels[x, y].PixelColor == PaintBrush.brush.Color)
                                {
                                    pixels[x, y].IsOn = false;
                                    pixels[x, y].ColorNumber = 0;
                                    pixels[x, y].PixelColor = Color.Black;
                                }
                            }
                            else
                            {
                                pixels[x, y].IsOn = false;
                                pixels[x, y].ColorNumber = 0;
                                pixels[x, y].PixelColor = Color.Black;
                            }
                        }
                    }
                    this.Refresh();
                }

                catch (Exception ex)
                {
                    throw new Exception("EraseAllError." + ex.Message);
                }
            }

            /// <summary>
            /// Shifts lit cells one column right. The last column stays, and cells moving right
            /// overwrite their neighbor.
            /// </summary>
            public void moveAllRight()
            {
                try
                {
                    // Both loops run backwards so a cell moved to x+1 lands on a column already
                    // visited. Scanning forward would carry one cell across the whole row, for
                    // example from x=0 through to the last column.
                    for (var y = _rows - 1; y >= 0; y--)
                    {
                        for (var x = _cols - 1; x >= 0; x--)
                        {
                            if (pixels[x, y].IsOn)
                            {
                                if (x + 1 < _cols)
                                {
                                    if (PaintBrush.onlyThisColor)
                                    {
                                        if (pixels[x, y].PixelColor == PaintBrush.brush.Color)
                                        {
                                            pixels[x + 1, y].IsOn = true;
                                            pixels[x + 1, y].PixelColor = pixels[x, y].PixelColor;
                                            pixels[x + 1, y].ColorNumber = pixels[x, y].ColorNumber;

                                            pixels[x, y].IsOn = false;
                                            pixels[x, y].PixelColor = Color.Black;
                                            pixels[x, y].ColorNumber = 0;
                                        }
                                    }
                                    else
                                    {
                                        pixels[x + 1, y].IsOn = true;
                                        pixels[x + 1, y].PixelColor = pixels[x, y].PixelColor;
                                        pixels[x + 1, y].ColorNumber = pixels[x, y].ColorNumber;

                                        pixels[x, y].IsOn = false;
                                        pixels[x, y].PixelColor = Color.Black;
                                        pixels[x, y].ColorNumber = 0;
                                    }
                                }
                            }
                        }
                    }

                    this.Refresh();
                }

                catch (Exception ex)
                {
                    throw new Exception("MoveRightError." + ex.Message);
                }
            }

            /// <summary>
            /// Shifts lit cells one row down. The bottom row stays, and the reverse scan keeps each
            /// move to one step, as in moveAllRight.
            /// </summary>
            public void moveAllDown()
            {
                try
                {
                    for (var y = _rows - 1; y >= 0; y--)
                    {
                        for (var x = _cols - 1; x >= 0; x--)
                        {
                            if (pixels[x, y].IsOn)
                            {
                                if (y + 1 < _rows)
                                {
                                    if (PaintBrush.onlyThisColor)
                                    {
                                        if (pixels[x, y].PixelColor == PaintBrush.brush.Color)
                                        {
                                            pixels[x, y + 1].IsOn = true;
                                            pixels[x, y + 1].PixelColor = pixels[x, y].PixelColor;
                                            pixels[x, y + 1].ColorNumber = pixels[x, y].ColorNumber;

                                            pixels[x, y].IsOn = false;
                                            pixels[x, y].PixelColor = Color.Black;
                                            pixels[x, y].ColorNumber = 0;
                                        }
                                    }
                                    else
                                    {
                                        pixels[x, y + 1].IsOn = true;
                                        pixels[x, y + 1].PixelColor = pixels[x, y].PixelColor;
                                        pixels[x, y + 1].ColorNumber = pixels[x, y].ColorNumber;

                                        pixels[x, y].IsOn = false;
                                        pixels[x, y].PixelColor = Color.Black;
                                        pixels[x, y].ColorNumber = 0;
                                    }
                                }
                            }
                        }
                    }

                    this.Refresh();
                }

                catch (Exception ex)
                {
                    throw new Exception("MoveDownError." + ex.Message);
                }
            }

            /// <summary>
            /// Gives every cell its rectangle. Rows begin 10 px from the top and keep 40 px free
            /// below; columns begin at 0 and keep 20 px free on the right.
            /// </summary>
            protected override void OnResize(EventArgs e)
            {
                try
                {
                    var top = 10;
                    for (var row = 0; row < _rows; row++)
                    {
                        // Each row starts at the control's own left edge, 0, in the same
                        // coordinates as the mouse and createBitmap.
                        var left = 0;
                        // Dividing the height still free by the rows still to place spreads the
                        // rounding remainder over the later rows. With Height 250 and 10 rows, the
                        // first row gets (250-10-40)/10 = 20 and the next (250-30-40)/9 = 20.
                        var h = (this.Height - top - 40) / (_rows - row);

                        for (var col = 0; col < _cols; col++)
                        {
                            // The same scheme applied per column. With Width 225 and 10 columns,
                            // the first nine cells get 20 px and the last gets (225-180-20)/1 =
                            // 25.
                            var w = (this.Width - left - 20) / (_cols - col);
                            pixels[col, row].Bounds = new Rectangle(left, top, w, h);
                            left += w;
                        }
                        top += h;
                    }
                    // Panel's own resize handling runs after the cell rectangles are set, so the
                    // redraw from ResizeRedraw paints the new layout.
                    base.OnResize(e);
                }

                catch (Exception ex)
                {
                    throw new Exception("ResizeError." + ex.Message);
                }
            }

            /// <summary>
            /// Draws each cell as a black square; a lit cell also gets an anti-aliased circle in
            /// its own color filling that square.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                try
                {
                    if(!isBitmapping)
                    {
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        // Reset here because the count is rebuilt during this pass; while
                        // isBitmapping is true it keeps its last value.
                        IlluminatedPixels = 0;
                        //draw circles and other
                        for (var y = 0; y < _rows; y++)
                        {
                            for (var x = 0; x < _cols; x++)
                            {
                                if (pixels[x, y].IsOn)
                                {
                                    e.Graphics.FillRectangle(Brushes.Black, pixels[x, y].Bounds);

                                    // A new brush is made and disposed for each lit cell, since
                                    // each cell can have a different color.
                                    var brush = new SolidBrush(pixels[x, y].PixelColor);
                                    e.Graphics.FillEllipse(brush, pixels[x, y].Bounds);
                                    brush.Dispose();

                                    // Whenever at least one lit cell is drawn, the static
                                    // frmMain.isEditing flag is set, from inside the paint pass.
                                    frmMain.isEditing = true;
                                    // A cell that is on but black, such as a pixel from loadPicto
                                    // that is dark but not pure black, is drawn yet not counted.
                                    if (pixels[x, y].PixelColor != Color.Black)
                                    {
                                        IlluminatedPixels++;
                                    }
                                }

                                else
                                {
                                    e.Graphics.FillRectangle(Brushes.Black, pixels[x, y].Bounds);
                                }
                            }
                        }
                    }
                    base.OnPaint(e);
                }

                catch (Exception ex)
                {
                    throw new Exception("OnPaintError." + ex.Message);
                }
            }

            /// <summary>
            /// Hit-tests the cursor against every cell rectangle. A held left button paints the
            /// cell with the brush; a held right button clears it.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                try
                {
                    //fill colour
                    for (var y = 0; y < _rows; y++)
                    {
                        for (var x = 0; x < _cols; x++)
                        {
                            if (pixels[x, y].Bounds.Contains(e.Location))
                            {
                                // Left painting reads PaintBrush.brush, which must be set before
                                // the user drags on the grid.
                                if (e.Button == MouseButtons.Left)
                                {
                                    pixels[x, y].IsOn = true;
                                    pixels[x, y].PixelColor = PaintBrush.brush.Color;
                                    pixels[x, y].ColorNumber = PaintBrush.pixelnumber;
                                }
                                if (e.Button == MouseButtons.Right)
                                {
                                    pixels[x, y].IsOn = false;
                                    pixels[x, y].PixelColor = Color.Black;
                                    pixels[x, y].ColorNumber = 0;
                                }
                                // Runs for any button state, including none, so hovering reports
                                // the color number of the cell under the cursor.
                                frmMain.showTS2(pixels[x, y].ColorNumber.ToString());
                                // Invalidate only queues a repaint, so many mouse moves can merge
                                // into a single paint.
                                this.Invalidate();
                            }
                        }
                    }

                    base.OnMouseMove(e);
                }

                catch (Exception ex)
                {
                    throw new Exception("PixelMouseMoveError." + ex.Message);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (Control.ModifierKeys == Keys.Control)
                {
                }
                base.OnMouseDown(e);
            }

            /// <summary>
            /// Draws msg as lines of bitmap text with its top-left at cell (x, y). fontData[n, 0]
            /// holds a glyph's width, and rows 1 onward hold bit strings up to the first null.
            /// Unlit bits clear their cells unless the OverlayText setting is on. A glyph that runs
            /// past the grid edge throws. Cells written before that stay changed and Refresh does
            /// not run.
            /// </summary>
            internal void doText(int x, int y, string[,] fontData, string[] msg, int colornum, string align)
            {
                try
                { 
                    int xstart = 0;
                    int row = 0;
                    int glyphRows = 12;
                    int lineTop = y;
                    int letterWidth = 8;

                    int longestMessage = 0;
                    int longestRow = 0;
                    int rownumber = 0;
                    foreach (string s in msg)
                    {
                        if (s.Length > longestMessage)
                        {
                            longestMessage = s.Length;
                            longestRow = rownumber;
                        }
                        rownumber++;
                    }

                    foreach (string s in msg)
                    {
                        // Text is uppercased because glyphs exist only for codes 33 to 90; every
                        // other character except space is skipped and takes up no width.
                        var line = s.ToUpper();
                        //get centre
                        if (align == "CENTER")
                        {
                            // Measures the line the same way it will be drawn: a space counts 2
                            // and a glyph its width plus 1. With 64 columns and glyphs 5 and 3
                            // wide, lineWidth is 10 and xstart becomes 32 - 5 = 27, still offset
                            // by x.
                            var lineWidth = 0;
                            foreach (char ch in line)
                            {
                                var asciiCode = (byte)ch;
                                if (asciiCode == 32)
                                {
                                    xstart += 2;
                                    lineWidth += 2;
                                }

                                else if (asciiCode < 91 && asciiCode > 32)
                                {
                                    var n = asciiCode - 33;
                                    int width = Convert.ToInt16(fontData[n, 0]);
                                    lineWidth += width + 1;
                                }
                            }
                            // Overwrites whatever the measuring loop added to xstart. Any align
                            // other than "CENTER" leaves xstart at 0, which is left alignment.
                            xstart = (_cols / 2) - (lineWidth / 2);
                        }

                        foreach (char c in line)
                            {
                            byte asciiCode = (byte)c;
                            // Each glyph is drawn from the current line's top row. row walks down
                            // one grid row per glyph row.
                            row = lineTop; 

                            // A space moves the pen 2 columns and draws nothing; cells in that gap
                            // keep their state.
                            if (asciiCode == 32)
                            {
                                xstart += 2;
                            }

                            else if (asciiCode < 91 && asciiCode > 32)
                            {
                                // Maps '!' (33) to font index 0, so 'A' (65) is index 32.
                                int n = asciiCode - 33;
                                letterWidth = Convert.ToInt16(fontData[n, 0]);
                                glyphRows = 0;
                                // Glyph rows are read until the first null entry, at most 99 of
                                // them; glyphRows records the height so that the next line can be
                                // placed below this one.
                                for (int t = 1; t < 100; t++)
                                {
                                    if (fontData[n, t] == null)
                                    {
                                        break;
                                    }
                                    glyphRows++;

                                    // Only the last `letterWidth` characters of each font row are used,
                                    // so wider stored strings are allowed if they are padded on
                                    // the left.
                                    string bits = fontData[n, t].Substring(fontData[n, t].Length - letterWidth);
                                    for (int g = 0; g < letterWidth; g++)
                                    {
                                        // Each character of the bit string must be a digit;
                                        // anything else makes Convert throw, ending the whole
                                        // call.
                                        int pixel = Convert.ToInt32(bits.Substring(g, 1));
                                        if (pixel == 1)
                                        {
                                            pixels[x + g + xstart, row].IsOn = true;
                                            pixels[x + g + xstart, row].PixelColor = colors[colornum];
                                            pixels[x + g + xstart, row].ColorNumber = colornum;
                                        }

                                        else
                                        {
                                            // Unlit bits clear their cells only when OverlayText
                                            // is off, so with it on the text is laid over the
                                            // existing picture.
                                            if (!Properties.Settings.Default.OverlayText)
                                            {
                                                pixels[x + g + xstart, row].IsOn = false;
                                                pixels[x + g + xstart, row].PixelColor = Color.Black;
                                                pixels[x + g + xstart, row].ColorNumber = 0;
                                            }
                                        }
                                    }
                                    row++;
                                }
                                // Advances past the glyph plus one blank column between letters.
                                xstart = xstart + letterWidth + 1;
                            }
                        }

                        // The next line starts one blank row below the height of the last glyph
                        // drawn. A line with no glyphs reuses the previous height, or 12 if no
                        // glyph has been drawn yet, so a 7-row font gives a line step of 8.
                        lineTop = lineTop + glyphRows + 1;
                        xstart = 0;
                    }
                    this.Refresh();
                }

                catch (Exception ex)
                {
                    throw new Exception("doText error." + ex.Message);
                }
            }

            /// <summary>
            /// Builds the upload string: a header and then one digit per cell. The digits run in
            /// snake order, with even rows left to right and odd rows right to left. For a 3×2 grid
            /// with rows abc and def the body is "abcfed".
            /// </summary>
            internal string getPixelDataUploadToServer(string panelLetter, int panelnumber, decimal time, string typeOfPanel, int countDownValue)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    // Every panel except "A" gets a leading ">".
                    if (panelLetter != "A")
                        sb.Append(">");
                    sb.Append("^");
                    sb.Append(panelLetter);
                    sb.Append(typeOfPanel);
                    // Countdown is zero-padded to three digits, for example 5 becomes "005";
                    // values above 999 take more digits, which lengthens the header.
                    sb.Append(countDownValue.ToString("D3"));
                    // Time is sent in tenths, padded to four digits: 1.5 becomes 15 and then
                    // "0015". Convert.ToInt32 rounds halves to even, so 0.25 gives 2.
                    int speed = Convert.ToInt32(time * 10);
                    sb.Append(speed.ToString("d4"));
                    sb.Append("~");
                    // Each ColorNumber is a single digit in 0..7, so the body length equals
                    // columns × rows.
                    for (int rows = 0; rows < _rows; rows++)
                    {
                        if (rows % 2 == 0)
                        {
                            for (int cols = 0; cols < _cols; cols++)
                            {
                                sb.Append(pixels[cols, rows].ColorNumber);
                            }
                        }

                        else
                        {
                            for (int cols = _cols - 1; cols >= 0; cols--)
                            {
                                sb.Append(pixels[cols, rows].ColorNumber);
                            }
                        }
                    }
                    return sb.ToString();
                }

                catch (Exception ex)
                {
                    throw new Exception("getPixelDataUpload error." + ex.Message);
                }
            }

            /// <summary>
            /// Builds the save-file text: header "&gt;", the letter, "t", the time and the type,
            /// then every cell as "x*y*color|" in row order. Unlike the upload string, it keeps the
            /// coordinates of each cell.
            /// </summary>
            internal string getPixelDataToSaveToDisk(string panelletter, decimal time, string typeofpanel, int countDownValue)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(">");
                    sb.Append(panelletter);
                    sb.Append("t");
                    // The decimal is written with its own scale, so 1.50m stays "1.50" rather than
                    // becoming tenths as in the upload string.
                    sb.Append(time);
                    sb.Append(typeofpanel);
                    // Only the "[" type carries the countdown, closed by "]". For example, letter
                    // A, time 1.5, type "[", countdown 10 and a 2×1 grid with colors 3 and 0 gives
                    // ">At1.5[10]0*0*3|1*0*0|".
                    if (typeofpanel == "[")
                    {
                        sb.Append(countDownValue);
                        sb.Append("]");
                    }
                    for (var y = 0; y < _rows; y++)
                    {
                        for (var x = 0; x < _cols; x++)
                        {
                            sb.Append(x);
                            sb.Append('*');
                            sb.Append(y);
                            sb.Append('*');
                            sb.Append(pixels[x, y].ColorNumber.ToString());
                            sb.Append("|");
                        }
                    }
                    return sb.ToString();
                }

                catch (Exception ex)
                {
                    throw new Exception("getPixelDataToSaveToDisk error." + ex.Message);
                }
            }

            /// <summary>
            /// Recolors every lit cell whose number equals oldcol's number to newcol's number and
            /// color. Cells that are off are skipped even when oldcol's number is 0.
            /// </summary>
            internal void SwopAllColors(clsColorValues oldcol, clsColorValues newcol)
            {
                try
                {
                    for (var y = _rows - 1; y >= 0; y--)
                    {
                        for (var x = _cols - 1; x >= 0; x--)
                        {
                            if (pixels[x, y].IsOn && pixels[x, y].ColorNumber == oldcol.colorNumber)
                            {
                                pixels[x, y].ColorNumber = newcol.colorNumber;
                                pixels[x, y].PixelColor = newcol.color;
                                // Swapping to number 0 also turns those cells off, keeping "off"
                                // and "number 0" together.
                                if (newcol.colorNumber == 0) pixels[x, y].IsOn = false;
                            }
                        }
                    }
                    this.Refresh();
                }

                catch (Exception ex)
                {
                    throw new Exception("SwopAllColors." + ex.Message);
                }
            }

            /// <summary>
            /// Lights every cell whose rectangle contains at least one opaque pure-white pixel of
            /// bmp, using the brush color and number. Cells without one are left as they were. bmp
            /// coordinates are taken as control coordinates, the same space as Bounds.
            /// </summary>
            internal void createBitmap(Bitmap bmp)
            {
                for (var y = 0; y < _rows; y++)
                {
                    for (var x = 0; x < _cols; x++)
                    {
                        bool found = false;
                        // The found flag stops the scan at the first hit. A cell with no white
                        // pixel scans the whole bitmap with GetPixel, so the cost grows with cells
                        // times bitmap pixels.
                        for (int by = 0; by < bmp.Height && !found; by++)
                        {
                            for (int bx = 0; bx < bmp.Width && !found; bx++)
                            {
                                // Comparing ToArgb values matches only alpha 255 with pure white;
                                // near-white or semi-transparent pixels do not count.
                                if(bmp.GetPixel(bx,by).ToArgb() == Color.White.ToArgb())
                                {
                                    if (pixels[x, y].Bounds.Contains(bx, by))
                                    {
                                        pixels[x, y].ColorNumber = PaintBrush.pixelnumber;
                                        pixels[x, y].IsOn = true;
                                        pixels[x, y].PixelColor = PaintBrush.brush.Color;
                                        found = true;
                                    }
                                } 
                            }
                        }
                    }
                }
                this.Refresh();
            }

            /// <summary>
            /// Copies an image onto the grid one image pixel per cell from the top-left, reducing
            /// each color to the eight-color palette. Any image pixel outside the grid is skipped,
            /// and a warning is thrown after the rest has been loaded and painted.
            /// </summary>
            internal void loadPicto(Bitmap bmp, bool resizeBMP)
            {
                bool error = false;
                try
                {
                    //make bmp fit the panel
                    if (resizeBMP)
                    {
                        // The smaller ratio keeps the aspect ratio and fits both sides. A 128×128
                        // image on a 64×16 grid gives min(0.5, 0.125), so it becomes 16×16.
                        // Smaller images are scaled up the same way.
                        var ratiow = (float)_cols / bmp.Width;
                        var ratioh = (float)_rows / bmp.Height;
                        var ratio = Math.Min(ratiow, ratioh);

                        // A side that truncates to 0, for example a 1000×10 image on a 10×10 grid,
                        // makes the Bitmap constructor throw. The caller's bitmap is never changed
                        // because this is a new copy.
                        bmp = new Bitmap(bmp, (int)(bmp.Width * ratio), (int)(bmp.Height * ratio));
                    }

                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            if (x < _cols && y < _rows)
                            {
                                var c = bmp.GetPixel(x, y);

                                // Only exact black, with alpha ignored, turns a cell off.
                                if (c.R == 0 && c.G == 0 && c.B == 0)
                                {
                                    pixels[x, y].ColorNumber = 0;
                                    pixels[x, y].IsOn = false;
                                    pixels[x, y].PixelColor = Color.Black;
                                }

                                else
                                {
                                    // Each channel above 128 sets its bit, so (200, 50, 200)
                                    // becomes 4 + 1 = 5. A dark color that is not black, such as
                                    // (100, 50, 20), gives number 0 and black but stays IsOn.
                                    int r = (c.R > 128) ? 1 : 0;
                                    int g = (c.G > 128) ? 1 : 0;
                                    int b = (c.B > 128) ? 1 : 0;
                                    var colorNumber = r * 4 + g * 2 + b;
                                    pixels[x, y].ColorNumber = colorNumber;
                                    pixels[x, y].IsOn = true;
                                    pixels[x, y].PixelColor = colors[colorNumber];
                                }
                            }
                            else
                            {
                                // Notes the overflow without stopping, so the part that fits is
                                // still loaded.
                                error = true;
                            }
                        }
                    }
                    // Only the resized copy made here is disposed; a bitmap passed in by the
                    // caller stays the caller's to dispose.
                    if (resizeBMP) bmp.Dispose();
                    this.Refresh();
                }

                catch (Exception ex)
                {
                    throw new Exception("loadPicto Error." + ex.Message);
                }
                finally
                {
                    // Thrown from finally after Refresh has already shown the loaded part. A throw
                    // here also replaces any exception coming from the catch block.
                    if (error) throw new Exception("Warning. Picture too big for grid.");
                }
            }
        }
    }
    
    /// <summary>
    /// Pairs a panel type name with its abbreviation.
    /// </summary>
    public class clsSpeedOrFlashOrNormal
    {
        public string TypeOfPanel { get; set; }
        public string Abbreviation { get; set; }
    }

    /// <summary>
    /// Each method reads the mySQL setting on every call to choose between the MySQL and SQL Server
    /// clients, takes its connection string from utils.getConnStr, and adds parameters by name from
    /// the optional dictionary. Errors come back as plain Exceptions with a method-specific prefix.
    /// </summary>
    class dataAccess
    {
        /// <summary>
        /// Runs a select and returns its rows in a new DataTable. The connection and adapter are
        /// disposed before the caller sees the table.
        /// </summary>
        public static DataTable getDataTable(string sql, Dictionary<string, object> para = null)
        {
            try
            {
                DataTable dt = new DataTable();
                // Both branches do the same thing with different client classes. Parameter names
                // in para must use the form each client expects in the sql text, such as "@dt".
                if (Properties.Settings.Default.mySQL)
                {
                    using (MySqlConnection conn = new MySqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (MySqlDataAdapter da = new MySqlDataAdapter(sql, conn))
                        {
                            // SelectTimeOut, in seconds, limits how long this query may run.
                            da.SelectCommand.CommandTimeout = Properties.Settings.Default.SelectTimeOut;
                            if (para != null)
                            {
                                da.SelectCommand.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    da.SelectCommand.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            da.Fill(dt);
                            return dt;
                        }
                    }
                }

                else
                {
                    using (SqlConnection conn = new SqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
                        {
                            da.SelectCommand.CommandTimeout = Properties.Settings.Default.SelectTimeOut;
                            if (para != null)
                            {
                                da.SelectCommand.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    da.SelectCommand.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            da.Fill(dt);
                            return dt;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Only the inner message is kept; its type and stack trace are dropped.
                throw new Exception("getZ:" + ex.Message);
            }
        }

        /// <summary>
        /// Writes the pending changes in dt back to the database and returns the number of rows
        /// affected. The command builder generates insert, update and delete commands from the
        /// select in sqlcmd, so that select must return a key column of the table.
        /// </summary>
        internal static int updateDataTable(DataTable dt, string sqlcmd)
        {
            try
            {
                if (Properties.Settings.Default.mySQL)
                {
                    using (MySqlConnection conn = new MySqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (MySqlDataAdapter da = new MySqlDataAdapter(sqlcmd, conn))
                        {
                            // The builder attaches itself to the adapter, so da.Update uses its
                            // generated commands even though scb is never read again; on this path
                            // dt is not refilled first.
                            MySqlCommandBuilder scb = new MySqlCommandBuilder(da);
                            return da.Update(dt);
                        }
                    }
                }

                else
                {
                    using (SqlConnection conn = new SqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (SqlDataAdapter da = new SqlDataAdapter(sqlcmd, conn))
                        {
                            SqlCommandBuilder scb = new SqlCommandBuilder(da);
                            // On SQL Server, dt is filled from the select before updating, keeping
                            // the pending changes, and an explicit update command is taken so the
                            // timeout setting can be applied to it.
                            da.FillLoadOption = LoadOption.PreserveChanges;
                            da.Fill(dt);
                            da.UpdateCommand = scb.GetUpdateCommand();
                            da.UpdateCommand.CommandTimeout = Properties.Settings.Default.SelectTimeOut;
                            return da.Update(dt);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // ToString keeps the inner exception's type and stack trace in the message, unlike
                // the other methods.
                throw new Exception("updateZ:" + ex.ToString());
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows, such as an insert, update or delete, and returns
        /// ExecuteNonQuery's count of affected rows.
        /// </summary>
        internal static int runParamQuery(string sql, Dictionary<string, object> para = null)
        {
            try
            {
                if (Properties.Settings.Default.mySQL)
                {
                    using (MySqlConnection conn = new MySqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                        {
                            if (para != null)
                            {
                                cmd.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    cmd.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            return cmd.ExecuteNonQuery();
                        }
                    }
                }

                else
                {
                    using (SqlConnection conn = new SqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (SqlCommand cmd = new SqlCommand(sql, conn))
                        {
                            if (para != null)
                            {
                                cmd.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    cmd.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            return cmd.ExecuteNonQuery();
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception("runParamQuery:" + ex.Message);
            }
        }

        /// <summary>
        /// Returns an open data reader typed as object. The caller must cast it to the matching
        /// MySqlDataReader or SqlDataReader and close it.
        /// </summary>
        internal static object GetReader(string sql, Dictionary<string, object> para = null)
        {
            try
            {
                if (Properties.Settings.Default.mySQL)
                {
                    // The connection is not disposed here because the reader still needs it;
                    // CloseConnection closes it when the caller closes the reader.
                    MySqlConnection conn = new MySqlConnection(utils.getConnStr());
                    {
                        conn.Open();
                        using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                        {
                            if (para != null)
                            {
                                cmd.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    cmd.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
                        }
                    }
                }

                else
                {
                    SqlConnection conn = new SqlConnection(utils.getConnStr());
                    {
                        conn.Open();
                        using (SqlCommand cmd = new SqlCommand(sql, conn))
                        {
                            if (para != null)
                            {
                                cmd.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    cmd.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception("ExecuteReader:" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the first column of the first row, null when there are no rows and DBNull when
        /// that value is SQL NULL.
        /// </summary>
        internal static object ExecScalar(string sql, Dictionary<string, object> para = null)
        {
            try
            {
                if (Properties.Settings.Default.mySQL)
                {
                    using (MySqlConnection conn = new MySqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                        {
                            if (para != null)
                            {
                                cmd.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    cmd.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            return cmd.ExecuteScalar();
                        }
                    }
                }

                else
                {
                    using (SqlConnection conn = new SqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (SqlCommand cmd = new SqlCommand(sql, conn))
                        {
                            if (para != null)
                            {
                                cmd.Parameters.Clear();
                                foreach (var p in para)
                                {
                                    cmd.Parameters.AddWithValue(p.Key, p.Value);
                                }
                            }
                            return cmd.ExecuteScalar();
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw new Exception("ExecScalar:" + ex.Message);
            }
        }

        /// <summary>
        /// Keeps only letters, digits and underscores so that a name can be joined into SQL text.
        /// For example, "my-table 1" becomes "mytable1", and a name with none of these becomes
        /// empty.
        /// </summary>
        private static string safeName(string name)
        {
            return new string(name.Where(ch => char.IsLetterOrDigit(ch) || ch == '_').ToArray());
        }

        /// <summary>
        /// Moves rows whose dtg is before dt out of logopclocal.&lt;table&gt; into a new table
        /// zz.arch_&lt;table&gt;_&lt;dt&gt;, then deletes them. It returns the number of rows
        /// deleted, or 0 when the count finds none.
        /// </summary>
        internal static int archiveData(string dt, string tablename)
        {
            try
            {
                // Table names cannot be parameters, so the name is sanitized before it is joined
                // into the SQL; the dt value itself is passed as @dt.
                var table = safeName(tablename);
                var para = new Dictionary<string, object> { { "@dt", dt } };
                if (Properties.Settings.Default.mySQL)
                {
                    using (MySqlConnection conn = new MySqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (MySqlCommand cmd = new MySqlCommand())
                        {
                            // Counted through ExecScalar, which opens its own connection besides
                            // conn.
                            var SQL = "SELECT COUNT(*) FROM logopclocal." + table + " WHERE ID > 0 AND "+ table + ".dtg < @dt;";
                            if (Convert.ToInt32(ExecScalar(SQL, para)) > 0)
                            {
                                // The archive name comes from dt with ':', '-' and ' ' turned into
                                // '_', so "a-b c:d" gives arch_<table>_a_b_c_d. A second call with
                                // the same dt fails here because the table already exists, and the
                                // delete then does not run.
                                string strSQL = "CREATE TABLE zz.arch_" + table + "_" + safeName(dt.Replace(":", "_").Replace("-", "_").Replace(" ", "_")) + " AS SELECT * FROM logopclocal." + table + " WHERE " + table + ".dtg < @dt;";
                                cmd.Connection = conn;
                                cmd.CommandText = strSQL;
                                cmd.Parameters.AddWithValue("@dt", dt);
                                cmd.ExecuteNonQuery();

                                // Reuses the same command, and so the @dt parameter already added;
                                // its count of deleted rows is the return value.
                                strSQL = "DELETE FROM logopclocal." + table + " WHERE ID > 0 AND " + table + ".dtg < @dt;";
                                cmd.CommandText = strSQL;
                                return cmd.ExecuteNonQuery();
                            }
                            return 0;
                        }
                    }
                }

                else
                {
                    using (SqlConnection conn = new SqlConnection(utils.getConnStr()))
                    {
                        conn.Open();
                        using (SqlCommand cmd = new SqlCommand())
                        {
                            // The SQL Server branch follows the same count, copy and delete steps
                            // as the MySQL branch.
                            var SQL = "SELECT COUNT(*) FROM logopclocal." + table + " WHERE ID > 0 AND " + table + ".dtg < @dt;";
                            if (Convert.ToInt32(ExecScalar(SQL, para)) > 0)
                            {
                                // SELECT INTO creates the archive table from the selected rows, so
                                // it fails if that table already exists.
                                string strSQL = "SELECT * INTO zz.arch_" + table + "_" + safeName(dt.Replace(":", "_").Replace("-", "_").Replace(" ", "_")) + " FROM logopclocal." + table + " WHERE " + table + ".dtg < @dt;";
                                cmd.Connection = conn;
                                cmd.CommandText = strSQL;
                                cmd.Parameters.AddWithValue("@dt", dt);
                                cmd.ExecuteNonQuery();

                                strSQL = "DELETE FROM logopclocal." + table + " WHERE ID > 0 AND " + table + ".dtg < @dt;";
                                cmd.CommandText = strSQL;
                                return cmd.ExecuteNonQuery();
                            }
                            return 0;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // The table name as passed in is added to the message along with the full inner
                // exception text.
                throw new Exception("archiveData:" + tablename + "." + ex.ToString());
            }
        }

    }

}
