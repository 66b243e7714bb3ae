/*
 * Drives the main window's pixel grid through the Window helpers and checks painting, shifting,
 * erasing, recolouring and cell layout against the grid's pixels array and the status strip. Each
 * test opens a fresh frmMain, acts on the grid of the selected tab, and closes the form. Tests
 * that turn on chkOnlyThisColor turn it off again before closing.
 */
using System.Windows.Forms;
using Xunit;

namespace VMSWizz.Tests
{
    public class GridTests
    {
        [Fact]
        public void PaintingWithTheMousePaintsTheChosenColourAndErases()
        {
            var form = Window.open();
            var grid = Window.grid(form);
            // The default grid is 48 columns by 16 rows, so (47, 15) used below is the last cell.
            Assert.Equal(48, grid._cols);
            Assert.Equal(16, grid._rows);

            // Before any colour is chosen, a left-button move paints colour 4, and the second
            // status label shows the colour number just painted.
            Window.mouse(grid, MouseButtons.Left, 3, 2);
            Assert.True(grid.pixels[3, 2].IsOn);
            Assert.Equal(4, grid.pixels[3, 2].ColorNumber);
            Assert.Equal(clsPixel.colors[4], grid.pixels[3, 2].PixelColor);
            Assert.Equal("4", Window.status(form, 1));

            // Combo index 2 gives brush colour 2, so the index is expected to equal the colour
            // number.
            Window.find<ComboBox>(form, "cboColor").SelectedIndex = 2;
            Window.mouse(grid, MouseButtons.Left, 47, 15);
            Assert.Equal(2, grid.pixels[47, 15].ColorNumber);
            Assert.Equal("2", Window.status(form, 1));

            // The right button erases: the cell goes dark and the status shows 0, while the other
            // painted cell keeps its dot.
            Window.mouse(grid, MouseButtons.Right, 3, 2);
            Assert.False(grid.pixels[3, 2].IsOn);
            Assert.Equal("0", Window.status(form, 1));
            Assert.True(grid.pixels[47, 15].IsOn);
            form.Close();
        }

        [Fact]
        public void ShiftsMoveDotsOneCellKeepEdgeDotsAndHonourOnlyThisColour()
        {
            var form = Window.open();
            var grid = Window.grid(form);
            // One dot on the left edge, one inside the grid and one on the top edge, so each shift
            // checks both moving and edge behaviour.
            grid.setPixelData(0, 5, 1);
            grid.setPixelData(10, 5, 4);
            grid.setPixelData(20, 0, 2);
            // Left shift moves (10, 5) to (9, 5) and darkens its old cell, but the dot already at
            // column 0 stays rather than being lost.
            Window.click(form, "btnLeft");
            Assert.Equal(1, grid.pixels[0, 5].ColorNumber);
            Assert.Equal(4, grid.pixels[9, 5].ColorNumber);
            Assert.False(grid.pixels[10, 5].IsOn);
            // Right shift then moves every dot one column: (0, 5) to (1, 5), (9, 5) to (10, 5),
            // and (19, 0) back to (20, 0).
            Window.click(form, "btnRight");
            Assert.Equal(1, grid.pixels[1, 5].ColorNumber);
            Assert.Equal(4, grid.pixels[10, 5].ColorNumber);
            Assert.Equal(2, grid.pixels[20, 0].ColorNumber);
            // Up shift keeps (20, 0) on row 0 while (10, 5) rises to row 4; down then moves both,
            // leaving row 0 dark.
            Window.click(form, "btnUp");
            Assert.Equal(2, grid.pixels[20, 0].ColorNumber);
            Assert.Equal(4, grid.pixels[10, 4].ColorNumber);
            Window.click(form, "btnDown");
            Assert.Equal(4, grid.pixels[10, 5].ColorNumber);
            Assert.Equal(2, grid.pixels[20, 1].ColorNumber);
            Assert.False(grid.pixels[20, 0].IsOn);

            // The brush is red (4): only the red dot moves.
            Window.find<CheckBox>(form, "chkOnlyThisColor").Checked = true;
            // With the check box on and brush colour 4, only the colour-4 dot moves down; the
            // colour-1 and colour-2 dots stay put.
            Window.click(form, "btnDown");
            Assert.Equal(4, grid.pixels[10, 6].ColorNumber);
            Assert.Equal(1, grid.pixels[1, 5].ColorNumber);
            Assert.Equal(2, grid.pixels[20, 1].ColorNumber);
            Window.find<CheckBox>(form, "chkOnlyThisColor").Checked = false;
            form.Close();
        }

        [Fact]
        public void EraseAllWithOnlyThisColourClearsOnlyTheBrushColour()
        {
            var form = Window.open();
            var grid = Window.grid(form);
            grid.setPixelData(1, 1, 4);
            grid.setPixelData(2, 2, 3);
            Window.find<CheckBox>(form, "chkOnlyThisColor").Checked = true;
            // With the check box on, erase all clears only cells of the brush colour 4; turned
            // off, it clears every cell.
            Window.click(form, "btnEraseAll");
            Assert.False(grid.pixels[1, 1].IsOn);
            Assert.True(grid.pixels[2, 2].IsOn);
            Window.find<CheckBox>(form, "chkOnlyThisColor").Checked = false;
            Window.click(form, "btnEraseAll");
            Assert.False(grid.pixels[2, 2].IsOn);
            form.Close();
        }

        [Fact]
        public void SwapRecoloursLitDotsAndTheStatusCountsThem()
        {
            var form = Window.open();
            var grid = Window.grid(form);
            grid.setPixelData(1, 1, 4);
            grid.setPixelData(2, 1, 4);
            grid.setPixelData(3, 1, 6);
            // Cell (4, 1) has colour 4 but stays unlit, so the swap must skip it.
            grid.pixels[4, 1].ColorNumber = 4;
            Window.find<ComboBox>(form, "cboNewColor").SelectedIndex = 1;
            // Swap recolours each lit dot of brush colour 4 to colour 1; the colour-6 dot and the
            // unlit cell keep theirs, and the first status label counts the three lit dots.
            Window.click(form, "btnSwap");
            Assert.Equal(1, grid.pixels[1, 1].ColorNumber);
            Assert.Equal(clsPixel.colors[1], grid.pixels[2, 1].PixelColor);
            Assert.Equal(6, grid.pixels[3, 1].ColorNumber);
            Assert.Equal(4, grid.pixels[4, 1].ColorNumber);
            Assert.False(grid.pixels[4, 1].IsOn);
            Assert.Equal("Lit dots: 3", Window.status(form, 0));

            // Swapping to colour 0 switches the dots off.
            Window.find<ComboBox>(form, "cboColor").SelectedIndex = 1;
            Window.find<ComboBox>(form, "cboNewColor").SelectedIndex = 0;
            Window.click(form, "btnSwap");
            Assert.False(grid.pixels[1, 1].IsOn);
            Assert.Equal("Lit dots: 1", Window.status(form, 0));
            form.Close();
        }

        [Fact]
        public void AGridAwayFromItsParentsLeftEdgeLaysOutCellsFromItsOwnEdge()
        {
            var form = Window.open();
            // A 4 by 2 grid placed at Left 300: width 120 over 4 columns gives 25 each, and cell X
            // starts at 0 from the grid's own edge, not the parent's.
            var grid = new clsPixel.PixelGridControl(4, 2) { Left = 300, Width = 120, Height = 70 };
            form.Controls.Add(grid);
            Assert.Equal(0, grid.pixels[0, 0].Bounds.X);
            Assert.Equal(grid.pixels[0, 1].Bounds.X, grid.pixels[0, 0].Bounds.X);
            for (var x = 0; x < 4; x++)
                Assert.Equal(25, grid.pixels[x, 0].Bounds.Width);

            // The mouse helper aims at the centre of cell (1, 1) in grid coordinates, which must
            // light that cell and not its left neighbour.
            Window.mouse(grid, MouseButtons.Left, 1, 1);
            Assert.True(grid.pixels[1, 1].IsOn);
            Assert.False(grid.pixels[0, 1].IsOn);
            form.Close();
        }
    }
}
