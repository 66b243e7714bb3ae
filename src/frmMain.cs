/*
 * Main window of a dot-matrix message editor. Each tab holds one panel with its own 48 by 16 grid,
 * display time, type and countdown, and the tool buttons on the right act on the grid of the
 * selected tab. Palette choices are written into the static clsPixel.PaintBrush state that the
 * grids paint with. Saving and uploading walk the tabs in order through eachPanel and join the
 * text each grid produces, while opening parses saved text back into fresh tabs. Most handlers go
 * through run, so a tool that throws shows a message box and the window stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace VMSWizz
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set by a grid whenever it paints a lit cell.
        /// </summary>
        public static bool isEditing;

        /// <summary>
        /// Set by the constructor so static helpers such as showTS2 can reach the window; a frmMain
        /// must exist before they are called.
        /// </summary>
        private static frmMain current;

        /// <summary>
        /// The types a panel can have. The save format gives "[" its countdown and "]".
        /// </summary>
        internal static readonly clsSpeedOrFlashOrNormal[] panelTypes = new clsSpeedOrFlashOrNormal[]
        {
            new clsSpeedOrFlashOrNormal { TypeOfPanel = "Normal", Abbreviation = "N" },
            new clsSpeedOrFlashOrNormal { TypeOfPanel = "Flash", Abbreviation = "F" },
            new clsSpeedOrFlashOrNormal { TypeOfPanel = "Speed", Abbreviation = "S" },
            new clsSpeedOrFlashOrNormal { TypeOfPanel = "Countdown", Abbreviation = "[" }
        };

        public frmMain()
        {
            // The combo boxes and status labels must exist before the palette is filled and the
            // first panel is added.
            InitializeComponent();
            current = this;
            for (var i = 0; i < clsPixel.colors.Length; i++)
            {
                // The same clsColorValues object goes into both combos, so each palette index
                // appears once in each list under the same number.
                var c = new clsColorValues { colorNumber = i, color = clsPixel.colors[i] };
                cboColor.Items.Add(c);
                cboNewColor.Items.Add(c);
            }
            // The grids read the brush without a null check, so it is set before the first paint.
            cboColor.SelectedIndex = 4;
            // The swap target starts at palette entry 0.
            cboNewColor.SelectedIndex = 0;
            tabPanels.TabPages.Add(newPanel("A"));
        }

        /// <summary>
        /// Shows text in the second label of the status strip.
        /// </summary>
        public static void showTS2(string text)
        {
            // Fails if called before any frmMain has been constructed, since current is still null
            // then.
            current.toolStripStatusLabel2.Text = text;
        }

        /// <summary>
        /// A tab for one panel: its own 48 by 16 grid, time in seconds, type and countdown.
        /// </summary>
        private TabPage newPanel(string letter)
        {
            var page = new TabPage(letter);
            // The names "grid", "type", "time" and "countdown" are the keys find uses later, so
            // renaming one here breaks saving, opening and every tool.
            var grid = new clsPixel.PixelGridControl(48, 16) { Name = "grid", Dock = DockStyle.Fill };
            // Each repaint of this grid refreshes the lit-dot count in the first status label.
            grid.Paint += (s, e) => toolStripStatusLabel1.Text = "Lit dots: " + grid.IlluminatedPixels;
            var type = new ComboBox { Name = "type", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "TypeOfPanel" };
            type.Items.AddRange(panelTypes);
            // Index 0 of panelTypes is Normal, so every new panel starts as Normal.
            type.SelectedIndex = 0;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.AddRange(new Control[] {
                new Label { Text = "Time (s)", AutoSize = true, Anchor = AnchorStyles.Left },
                new NumericUpDown { Name = "time", DecimalPlaces = 1, Increment = 0.1M, Maximum = 999.9M, Value = 1 },
                new Label { Text = "Type", AutoSize = true, Anchor = AnchorStyles.Left }, type,
                new Label { Text = "Countdown", AutoSize = true, Anchor = AnchorStyles.Left },
                new NumericUpDown { Name = "countdown", Maximum = 999 } });
            // In WinForms docking, the control added last is docked first, so the Top bar claims
            // the top edge and the Fill grid takes the space left below it.
            page.Controls.Add(grid);
            page.Controls.Add(bar);
            return page;
        }

        private static T find<T>(TabPage page, string name) where T : Control
        {
            // Searches nested controls too and takes the first match; if no control has that name,
            // indexing the empty result throws.
            return (T)page.Controls.Find(name, true)[0];
        }

        private clsPixel.PixelGridControl currentGrid()
        {
            return find<clsPixel.PixelGridControl>(tabPanels.SelectedTab, "grid");
        }

        /// <summary>
        /// Joins what format gives for each panel in order, from its letter, index, grid, time,
        /// type code and countdown.
        /// </summary>
        private string eachPanel(Func<string, int, clsPixel.PixelGridControl, decimal, string, int, string> format)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < tabPanels.TabCount; i++)
            {
                var page = tabPanels.TabPages[i];
                var type = (clsSpeedOrFlashOrNormal)find<ComboBox>(page, "type").SelectedItem;
                // The countdown control has no decimal places, so the cast to int only drops the
                // decimal type; time stays a decimal with one decimal place.
                sb.Append(format(page.Text, i, find<clsPixel.PixelGridControl>(page, "grid"), find<NumericUpDown>(page, "time").Value, type.Abbreviation, (int)find<NumericUpDown>(page, "countdown").Value));
            }
            return sb.ToString();
        }

        internal void saveMessage(string file)
        {
            // Panels are written in tab order, one after another, with no separator added here;
            // the text for each panel comes entirely from the grid.
            File.WriteAllText(file, eachPanel((letter, i, grid, time, type, countdown) => grid.getPixelDataToSaveToDisk(letter, time, type, countdown)));
        }

        /// <summary>
        /// Reads a saved message into new panels, and puts them in place of the open ones only
        /// when the whole file has been read.
        /// </summary>
        internal void openMessage(string file)
        {
            try
            {
                // The whole file is read at once; any failure below is rethrown with a prefix, and
                // the open tabs stay as they were.
                var text = File.ReadAllText(file);
                if (!text.StartsWith(">")) throw new Exception("Not a message file.");
                var pages = new List<TabPage>();
                // The first character of each abbreviation marks where the time ends: N, F, S or
                // "[".
                var codes = panelTypes.Select(p => p.Abbreviation[0]).ToArray();
                // Each ">" starts a panel. For example, a part reading "At2.5[10]3*4*1|" finds "["
                // at index 5, gives time "2.5", countdown 10 and one lit cell at 3, 4 with colour
                // 1.
                foreach (var part in text.Substring(1).Split('>'))
                {
                    // letter, "t", time, type code, [countdown "]"], then "x*y*colour|" cells
                    var t = part.IndexOfAny(codes, 2);
                    // A part shorter than two characters throws here on part[1]. This includes the
                    // empty part from a file that is only ">", so such a file is reported as an
                    // error.
                    if (part[1] != 't' || t < 0) throw new Exception("Not a message file.");
                    var page = newPanel(part.Substring(0, 1));
                    // A time above the control's maximum of 999.9 makes the NumericUpDown throw,
                    // and the whole open fails.
                    find<NumericUpDown>(page, "time").Value = decimal.Parse(part.Substring(2, t - 2));
                    var type = part.Substring(t, 1);
                    // First cannot miss here, because t was found by searching for these same
                    // codes.
                    find<ComboBox>(page, "type").SelectedItem = panelTypes.First(p => p.Abbreviation == type);
                    var cells = part.Substring(t + 1);
                    if (type == "[")
                    {
                        // The countdown digits run up to the first "]"; the cells follow it.
                        var end = cells.IndexOf(']');
                        find<NumericUpDown>(page, "countdown").Value = int.Parse(cells.Substring(0, end));
                        cells = cells.Substring(end + 1);
                    }
                    var grid = find<clsPixel.PixelGridControl>(page, "grid");
                    // Empty entries are dropped, so a trailing "|" or a panel with no lit cells
                    // adds nothing.
                    foreach (var cell in cells.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var v = cell.Split('*');
                        grid.setPixelData(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]));
                    }
                    pages.Add(page);
                }
                // Tabs are replaced only after every part has parsed, so a bad file never leaves a
                // half-loaded message.
                tabPanels.TabPages.Clear();
                tabPanels.TabPages.AddRange(pages.ToArray());
            }

            catch (Exception ex)
            {
                // The prefix is joined to the inner message with no space between them.
                throw new Exception("openMessage error." + ex.Message);
            }
        }

        /// <summary>
        /// Stores the upload text of all panels as one row of logopclocal.uploads.
        /// </summary>
        internal void uploadMessage()
        {
            // Unlike saving, the upload text for each panel also gets the panel's tab index.
            var text = eachPanel((letter, i, grid, time, type, countdown) => grid.getPixelDataUploadToServer(letter, i, time, type, countdown));
            // Values go in as query parameters. The timestamp is local time, taken at the moment
            // of the insert.
            dataAccess.runParamQuery("INSERT INTO logopclocal.uploads (dtg, data) VALUES (@dtg, @data);",
                new Dictionary<string, object> { { "@dtg", DateTime.Now }, { "@data", text } });
            // Reached only if the insert did not throw; otherwise run shows the error and the
            // status is left unchanged.
            showTS2("Uploaded");
        }

        /// <summary>
        /// Draws the text box's lines in white on black, without anti-aliasing, onto a bitmap in
        /// the grid's own coordinates, and lights the cells under the white.
        /// </summary>
        internal void windowsFontText(Font font)
        {
            var grid = currentGrid();
            // The bitmap is the size of the whole grid control, so pixel positions in it match the
            // screen positions of the cells.
            using (var bmp = new Bitmap(grid.Width, grid.Height))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                // Single-bit rendering leaves every pixel pure white or black, with no grey edges
                // for createBitmap to handle.
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                // Drawing starts at the top-left corner of the first cell, so the text lines up
                // with the cells and not with the control's edge.
                g.DrawString(string.Join("\n", txtText.Lines), font, Brushes.White, grid.pixels[0, 0].Bounds.Location);
                grid.createBitmap(bmp);
            }
        }

        /// <summary>
        /// Runs a tool. Where it throws, the message is shown and the window goes on.
        /// </summary>
        private static void run(Action action)
        {
            try
            {
                action();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "VMSWizz");
            }
        }

        private void cboColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            var c = (clsColorValues)cboColor.SelectedItem;
            // The grids read this brush and palette index when they paint; a new brush is made on
            // every change.
            clsPixel.PaintBrush.brush = new SolidBrush(c.color);
            clsPixel.PaintBrush.pixelnumber = c.colorNumber;
        }

        private void cboColor_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The index is -1 when there is no item to draw.
            if (e.Index < 0) return;
            // Shared by both colour combos, so the list to draw from is taken from sender.
            var c = (clsColorValues)((ComboBox)sender).Items[e.Index];
            e.DrawBackground();
            using (var b = new SolidBrush(c.color))
            {
                // A 40-pixel swatch inset by 2 pixels, with the palette number drawn to its right
                // at an offset of 48.
                e.Graphics.FillRectangle(b, e.Bounds.X + 2, e.Bounds.Y + 2, 40, e.Bounds.Height - 4);
                e.Graphics.DrawRectangle(Pens.Gray, e.Bounds.X + 2, e.Bounds.Y + 2, 40, e.Bounds.Height - 4);
            }
            TextRenderer.DrawText(e.Graphics, c.colorNumber.ToString(), e.Font, new Point(e.Bounds.X + 48, e.Bounds.Y), e.ForeColor);
        }

        private void chkOnlyThisColor_CheckedChanged(object sender, EventArgs e)
        {
            // Stored in the shared brush state, so it applies to every grid, not just the selected
            // one.
            clsPixel.PaintBrush.onlyThisColor = chkOnlyThisColor.Checked;
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            run(() => currentGrid().moveAllLeft());
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            run(() => currentGrid().moveAllRight());
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            run(() => currentGrid().moveAllUp());
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            run(() => currentGrid().moveAllDown());
        }

        private void btnEraseAll_Click(object sender, EventArgs e)
        {
            run(() => currentGrid().EraseAll());
        }

        private void btnSwap_Click(object sender, EventArgs e)
        {
            run(() => currentGrid().SwopAllColors((clsColorValues)cboColor.SelectedItem, (clsColorValues)cboNewColor.SelectedItem));
        }

        private void btnDotText_Click(object sender, EventArgs e)
        {
            // Starts at the top-left cell and writes in the current brush's palette index. It
            // passes "CENTER" or "LEFT" depending on the Centre box.
            run(() => currentGrid().doText(0, 0, clsFont.fontData, txtText.Lines, clsPixel.PaintBrush.pixelnumber, chkCentre.Checked ? "CENTER" : "LEFT"));
        }

        private void btnWindowsFontText_Click(object sender, EventArgs e)
        {
            using (var dialog = new FontDialog())
            {
                // The dialog is disposed only after the tool has run, so its Font is still valid
                // inside the action.
                if (dialog.ShowDialog(this) == DialogResult.OK) run(() => windowsFontText(dialog.Font));
            }
        }

        private void btnLoadPicture_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Pictures|*.bmp;*.png;*.jpg;*.jpeg;*.gif|All files|*.*" })
            {
                // The picture is disposed as soon as loadPicto returns; the Fit box is passed
                // through as the fit option.
                if (dialog.ShowDialog(this) == DialogResult.OK) run(() => { using (var bmp = new Bitmap(dialog.FileName)) currentGrid().loadPicto(bmp, chkFit.Checked); });
            }
        }

        private void btnAddPanel_Click(object sender, EventArgs e)
        {
            // The next letter follows the tab count: with three tabs open, the new panel is "D".
            // This handler is not wrapped in run.
            tabPanels.TabPages.Add(newPanel(((char)('A' + tabPanels.TabCount)).ToString()));
            tabPanels.SelectedIndex = tabPanels.TabCount - 1;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "Messages|*.vms|All files|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) run(() => saveMessage(dialog.FileName));
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Messages|*.vms|All files|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) run(() => openMessage(dialog.FileName));
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            run(uploadMessage);
        }

        private void btnArchive_Click(object sender, EventArgs e)
        {
            // The date is formatted in the invariant culture, in the same pattern the picker
            // shows, whatever the user's locale is. The status shows what archiveData returns,
            // followed by " rows archived".
            run(() => showTS2(dataAccess.archiveData(dtpArchive.Value.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), txtArchiveTable.Text) + " rows archived"));
        }
    }
}
