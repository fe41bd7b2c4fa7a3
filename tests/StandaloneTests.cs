/*
 * Tests the desk handler in standalone mode, where the desks window shows its own list and
 * toolbar. Each test runs through Mode.Standalone.Run and starts from Desks.Clear(). The
 * file-based tests use a path from Desks.TempPath(). They check that saving all desks and loading
 * them back works, and what LoadAvailableDesks returns for missing, foreign and empty files. They
 * also check that a single desk can be exported to a binary file and imported again. The list
 * tests copy, rename, toggle design mode on and delete rows.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

namespace SoftDesk.Tests
{
    public class StandaloneTests
    {
        [Fact]
        public void DesksWindowShowsItsListAndTheStandaloneToolbar()
        {
            Mode.Standalone.Run(() =>
            {
                Form window = ContextManager.DeskHandlerForm;
                Assert.True(window.Visible);
                // The list has a desk-name column and a design-mode column, and the copy test
                // reads the latter as Cells[1].
                Assert.Equal(new[] { "Desk", "Designmode" }, Desks.List.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.True(window.Controls.Find("tS_AvailableForms", true)[0].Visible);
            });
        }

        [Fact]
        public void SavedDesksLoadBackWithTheirNamesAndFaders()
        {
            Mode.Standalone.Run(() =>
            {
                Desks.Clear();
                Desks.Add("Front", 1);
                Desks.Add("Back", 2).Designmode = false;
                string path = Desks.TempPath();
                ContextManager.DeskHandler.SaveAllDesks(path);
                Desks.Clear();

                // A successful load returns 1 and restores both rows in their saved order with
                // their fader counts.
                Assert.Equal(1, ContextManager.DeskHandler.LoadAvailableDesks(path));
                Assert.Equal(new[] { "Front", "Back" }, Desks.Names());
                Assert.Equal(new[] { 1, 2 }, new[] { 0, 1 }.Select(row => Desks.Faders(Desks.Form(row)).Length));
                // A left double-click (click count 2) on column 0, row 1 opens the second desk, so
                // its form must become visible.
                ContextManager.DeskHandler.LoadDesk(new DataGridViewCellMouseEventArgs(0, 1, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                Assert.True(Desks.Form(1).Visible);
            });
        }

        [Fact]
        public void MissingOrEmptyFileLoadsNoDeskAndAForeignFileFailsKeepingTheDesks()
        {
            Mode.Standalone.Run(() =>
            {
                Desks.Clear();
                string path = Desks.TempPath();
                // Loading before any data is written to the path still returns 1 and yields no
                // desks.
                Assert.Equal(1, ContextManager.DeskHandler.LoadAvailableDesks(path));
                Desks.Add("Kept", 1);
                File.WriteAllText(path, "not a desk list");
                // Foreign text returns 0, and the existing desk with its single fader is kept.
                Assert.Equal(0, ContextManager.DeskHandler.LoadAvailableDesks(path));
                Assert.Single(Desks.Faders(Desks.Form(0)));
                File.WriteAllBytes(path, new byte[0]);
                // An empty file returns 1 and leaves the list empty, so the Kept desk is gone.
                Assert.Equal(1, ContextManager.DeskHandler.LoadAvailableDesks(path));
                Assert.Empty(Desks.Names());
            });
        }

        [Fact]
        public void ExportedDeskImportsAsTheSameDesk()
        {
            Mode.Standalone.Run(() =>
            {
                Desks.Clear();
                SoftDeskForm desk = Desks.Add("Stage", 2);
                Desks.Faders(desk)[1].VisibleName = "Spot";
                string path = Desks.TempPath();
                // The desk's Save() result is written as a binary file. Restoring it on a new form
                // must reproduce the title and each fader.
                ContextManager.DeskHandler.SaveToBinaryFile(path, desk.Save());

                SoftDeskForm imported = new SoftDeskForm("imported");
                imported.Restore(ContextManager.DeskHandler.ReadBinaryFile(path));
                Assert.Equal("Stage", imported.Text);
                // Joining name, visible name and bounds into one string compares the faders
                // pairwise in order.
                Assert.Equal(Desks.Faders(desk).Select(f => f.Name + f.VisibleName + f.Bounds),
                             Desks.Faders(imported).Select(f => f.Name + f.VisibleName + f.Bounds));

                // A list holding a string and a Version is written, and reading it back is
                // expected to throw SerializationException.
                ContextManager.DeskHandler.SaveToBinaryFile(path, new ArrayList { "Stage", new Version(1, 0) });
                Assert.Throws<SerializationException>(() => ContextManager.DeskHandler.ReadBinaryFile(path));
            });
        }

        [Fact]
        public void CopiedDeskIsListedEditedAndDeleted()
        {
            Mode.Standalone.Run(() =>
            {
                Desks.Clear();
                Desks.Add("Main", 1).Designmode = false;
                Desks.Select(0);
                // CopyDesk duplicates the selected row. The copy keeps the name Main and its
                // single fader.
                ContextManager.DeskHandler.CopyDesk();
                Assert.Equal(new[] { "Main", "Main" }, Desks.Names());
                Assert.Single(Desks.Faders(Desks.Form(1)));

                Desks.Panel(Desks.Form(1)).Text = "Copy";
                Assert.Equal(new[] { "Main", "Copy" }, Desks.Names());
                Desks.Select(1);
                // EditDesk sets the design-mode cell (column 1) of the selected row to the given
                // flag.
                ContextManager.DeskHandler.EditDesk(true);
                Assert.Equal(true, Desks.List.Rows[1].Cells[1].Value);
                ContextManager.DeskHandler.EditDesk(false);
                Assert.Equal(false, Desks.List.Rows[1].Cells[1].Value);

                // Row 1 is still selected from Select(1), so only the copy is deleted and Main
                // remains.
                ContextManager.DeskHandler.DeleteDesk();
                Assert.Equal(new[] { "Main" }, Desks.Names());
            });
        }
    }
}
