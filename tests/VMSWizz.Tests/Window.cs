using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The grids share the static brush and the window's status strip, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VMSWizz.Tests
{
    /// <summary>
    /// Opens the main window as Program.Main does, and reaches its parts by their names.
    /// </summary>
    static class Window
    {
        internal static frmMain open()
        {
            var form = new frmMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        internal static T find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        internal static clsPixel.PixelGridControl grid(Form form)
        {
            return (clsPixel.PixelGridControl)find<TabControl>(form, "tabPanels").SelectedTab.Controls["grid"];
        }

        internal static string status(Form form, int label)
        {
            return find<StatusStrip>(form, "statusStrip1").Items[label].Text;
        }

        internal static void click(Form form, string button)
        {
            find<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Moves the mouse over the centre of cell (x, y) with a button held.
        /// </summary>
        internal static void mouse(clsPixel.PixelGridControl grid, MouseButtons button, int x, int y)
        {
            var b = grid.pixels[x, y].Bounds;
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new MouseEventArgs(button, 0, b.X + b.Width / 2, b.Y + b.Height / 2, 0) });
        }

        /// <summary>
        /// The grid's colour numbers, lit cells only, one string a row ('.' for an unlit cell).
        /// </summary>
        internal static string[] dots(clsPixel.PixelGridControl grid)
        {
            var rows = new string[grid._rows];
            for (var y = 0; y < grid._rows; y++)
                for (var x = 0; x < grid._cols; x++)
                    rows[y] += grid.pixels[x, y].IsOn ? grid.pixels[x, y].ColorNumber.ToString() : ".";
            return rows;
        }
    }
}
