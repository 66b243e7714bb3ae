/*
 * Checks saving and opening messages, uploading them, archiving old upload rows, and the
 * dataAccess read and write calls against a database holding logopclocal.uploads and a zz schema.
 * The message tests build the same two-panel form from twoPanels and compare the panel summaries
 * that panels builds. They call frmMain's methods directly or click its buttons. The database
 * tests insert rows with fixed old dates, so they need those tables to exist and be writable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VMSWizz.Tests
{
    public class MessageTests
    {
        /// <summary>
        /// Panel A with two dots, and panel B, a countdown of 42 for 2.5 s, with one.
        /// </summary>
        static frmMain twoPanels()
        {
            // Panel A gets colour 7 at (0, 0) and colour 3 at (47, 15); after btnAddPanel the new
            // panel B is the selected tab, so Window.grid reaches B's grid.
            var form = Window.open();
            Window.grid(form).setPixelData(0, 0, 7);
            Window.grid(form).setPixelData(47, 15, 3);
            Window.click(form, "btnAddPanel");
            Window.grid(form).setPixelData(5, 6, 2);
            var b = Window.find<TabControl>(form, "tabPanels").TabPages[1];
            Window.find<NumericUpDown>(b, "time").Value = 2.5M;
            // Type index 3 shows as Countdown in the summary and uploads as '['.
            Window.find<ComboBox>(b, "type").SelectedIndex = 3;
            Window.find<NumericUpDown>(b, "countdown").Value = 42;
            return form;
        }

        static string[] panels(frmMain form)
        {
            // One string per tab of title, time, type text, countdown and all grid rows from
            // Window.dots joined, so two forms compare equal only if all of these match.
            return Window.find<TabControl>(form, "tabPanels").TabPages.Cast<TabPage>().Select(p =>
                p.Text + " " + Window.find<NumericUpDown>(p, "time").Value + " " + Window.find<ComboBox>(p, "type").Text + " " + Window.find<NumericUpDown>(p, "countdown").Value + " "
                + string.Concat(Window.dots(Window.find<clsPixel.PixelGridControl>(p, "grid")))).ToArray();
        }

        [Fact]
        public void ASavedMessageOpensAgainWithItsPanels()
        {
            var form = twoPanels();
            // GetTempFileName creates an empty file whose path serves as the save target.
            var file = Path.GetTempFileName();
            form.saveMessage(file);
            var opened = Window.open();
            opened.openMessage(file);
            Assert.Equal(new[] { "A", "B" }, panels(opened).Select(p => p.Substring(0, 1)));
            Assert.StartsWith("B 2.5 Countdown 42 ", panels(opened)[1]);
            Assert.Equal(panels(form), panels(opened));
            form.Close();
            opened.Close();
        }

        [Fact]
        public void AFileNotInTheFormatIsRefusedAndTheOpenMessageStays()
        {
            var form = twoPanels();
            var before = panels(form);
            var file = Path.GetTempFileName();
            // Four texts that do not follow the saved format, from plain words to cut-off records:
            // each must raise an Exception starting "openMessage error." and must leave both
            // panels as they were.
            foreach (var text in new[] { "hello", ">At1N0*0*9|", ">At1[5", ">A" })
            {
                File.WriteAllText(file, text);
                var ex = Assert.Throws<Exception>(() => form.openMessage(file));
                Assert.StartsWith("openMessage error.", ex.Message);
                Assert.Equal(before, panels(form));
            }
            form.Close();
        }

        [Fact]
        public void UploadStoresTheUploadTextOfEveryPanelAsOneRow()
        {
            var form = twoPanels();
            form.uploadMessage();
            var tabs = Window.find<TabControl>(form, "tabPanels");
            // The expected row is the two panels' upload texts joined in tab order, built from A's
            // defaults (index 0, 1.0 s, type 'N', countdown 0) and B's settings (index 1, 2.5 s,
            // '[', 42).
            var expected = Window.find<clsPixel.PixelGridControl>(tabs.TabPages[0], "grid").getPixelDataUploadToServer("A", 0, 1.0M, "N", 0)
                + Window.find<clsPixel.PixelGridControl>(tabs.TabPages[1], "grid").getPixelDataUploadToServer("B", 1, 2.5M, "[", 42);
            // The newest row by ID must hold exactly that text.
            Assert.Equal(expected, dataAccess.ExecScalar("SELECT data FROM logopclocal.uploads ORDER BY ID DESC LIMIT 1"));
            Assert.StartsWith("^AN0000010~7", expected);
            Assert.Equal("Uploaded", Window.status(form, 1));
            form.Close();
        }

        [Fact]
        public void ArchiveMovesExactlyTheOlderRows()
        {
            // Dropping the archive table and deleting every row before 2002 makes the counts below
            // depend only on the four rows inserted here.
            dataAccess.runParamQuery("DROP TABLE IF EXISTS zz.arch_uploads_2001_01_01_00_00_00;");
            dataAccess.runParamQuery("DELETE FROM logopclocal.uploads WHERE dtg < '2002-01-01';");
            // Two dates fall before the 2001-01-01 cut-off, the last second of 2000 included, and
            // two fall on or after it, so rows on the cut-off itself are kept.
            foreach (var dtg in new[] { "2000-06-01", "2000-12-31 23:59:59", "2001-01-01", "2001-06-01" })
                dataAccess.runParamQuery("INSERT INTO logopclocal.uploads (dtg, data) VALUES (@dtg, 'old');", new Dictionary<string, object> { { "@dtg", dtg } });
            var form = Window.open();
            // The archive table's name carries the cut-off date and time, as in
            // zz.arch_uploads_2001_01_01_00_00_00.
            Window.find<DateTimePicker>(form, "dtpArchive").Value = new DateTime(2001, 1, 1);
            Window.click(form, "btnArchive");
            Assert.Equal("2 rows archived", Window.status(form, 1));
            Assert.Equal(2L, dataAccess.ExecScalar("SELECT COUNT(*) FROM zz.arch_uploads_2001_01_01_00_00_00;"));
            // Only the two later rows remain, so the archived rows left the uploads table rather
            // than being copied.
            Assert.Equal(2L, dataAccess.ExecScalar("SELECT COUNT(*) FROM logopclocal.uploads WHERE dtg < '2002-01-01';"));
            // A second run with the same cut-off finds nothing left to move.
            Window.click(form, "btnArchive");
            Assert.Equal("0 rows archived", Window.status(form, 1));
            form.Close();
        }

        [Fact]
        public void TheDataLayerReadsAndWritesRows()
        {
            dataAccess.runParamQuery("INSERT INTO logopclocal.uploads (dtg, data) VALUES (NOW(), 'new');");
            // The newest ID, as ExecScalar returns it, binds @id for the reads below.
            var id = new Dictionary<string, object> { { "@id", dataAccess.ExecScalar("SELECT MAX(ID) FROM logopclocal.uploads;") } };
            var dt = dataAccess.getDataTable("SELECT ID, dtg, data FROM logopclocal.uploads WHERE ID = @id;", id);
            Assert.Single(dt.Rows);
            dt.Rows[0]["data"] = "edited";
            // A null ID leaves the key for the database to assign; updateDataTable must report 2
            // rows written, the edited one and the added one.
            dt.Rows.Add(null, new DateTime(2020, 2, 2), "added");
            Assert.Equal(2, dataAccess.updateDataTable(dt, "SELECT ID, dtg, data FROM logopclocal.uploads;"));

            // From @id upward in ID order the reader must yield the edited row, then the added
            // one, and nothing more.
            using (var reader = (IDataReader)dataAccess.GetReader("SELECT data FROM logopclocal.uploads WHERE ID >= @id ORDER BY ID;", id))
            {
                Assert.True(reader.Read());
                Assert.Equal("edited", reader.GetString(0));
                Assert.True(reader.Read());
                Assert.Equal("added", reader.GetString(0));
                Assert.False(reader.Read());
            }
        }
    }
}
