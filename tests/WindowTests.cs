/*
 * Each test builds frmBibleBook on the Ui thread over the files ProgramData makes. It reaches the
 * window's private controls by their field names and drives them as a user would, then checks what
 * the combos, grids, labels and dialogs show. Tests in the Program collection run one after
 * another, so only one test at a time uses the shared data files and UI thread. Most tests go
 * through WithWindow, which shows, closes and disposes the window inside a single Run call.
 * Dialogs the window opens are caught and answered through Ui.WithDialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CaldeVan;
using CaldeVan.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit;
using Xunit;

namespace Tests
{
    /// <summary>The main window as the program builds it, on the tests' own data.</summary>
    [Collection("Program")]
    public class WindowTests
    {
        public WindowTests()
        {
            // Only the first test of the run rebuilds the files; later calls return at once.
            ProgramData.Make();
        }

        private static void WithWindow(Action<frmBibleBook> act)
        {
            Ui.Run(() =>
            {
                frmBibleBook window = new frmBibleBook();
                // Normal state means the window opens at its normal size rather than minimized or
                // maximized.
                window.WindowState = FormWindowState.Normal;
                window.Show();
                // Close and Dispose run even when an assert fails, and the failure travels out
                // through Ui.Run to the test.
                try { act(window); }
                finally { window.Close(); window.Dispose(); }
            });
        }

        private static ComboBox Combo(frmBibleBook window, string name)
        {
            return Ui.Field<ComboBox>(window, name);
        }

        private static List<string> Shown(DataGridView grid, string column)
        {
            // Convert.ToString turns null cells into empty strings, so empty cells compare as "".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
        }

        private static DataGridView Contents(frmBibleBook window)
        {
            return Ui.Field<DataGridView>(window, "grdContents");
        }

        private static DataGridView ShownGrid(frmBibleBook window, string name)
        {
            // The GridControl's first child control is cast to a DataGridView, and the cast throws
            // if it is anything else.
            return (DataGridView)Ui.Field<GridControl>(window, name).Controls[0];
        }

        private static void Search(frmBibleBook window, string text)
        {
            PopupContainerEdit popup = Ui.Field<PopupContainerEdit>(window, "popupSearch");
            Button dropDown = popup.Controls.OfType<Button>().Single();
            // The search button is reached through the popup, so the popup's single drop-down
            // button is clicked first when the search button is hidden.
            if (!Ui.Field<Button>(window, "btnSearch").Visible)
                dropDown.PerformClick();
            Ui.Field<TextBox>(window, "txtFind").Text = text;
            Ui.Field<Button>(window, "btnSearch").PerformClick();
        }

        [Fact]
        public void OpensOnFirstTranslationBookAndChapterWithVersesInOrder()
        {
            WithWindow(window =>
            {
                Assert.Equal("TST", Combo(window, "cmbTranslations").Text);
                Assert.Equal("Genesis", Combo(window, "cmbBooks").Text);
                Assert.Equal("1", Combo(window, "cmbChapter").Text);
                // The verses appear as 1, 2, 3 even though ProgramData inserts verse 3 first.
                Assert.Equal(new[] { "1", "2", "3" }, Shown(Contents(window), "Verse"));
                Assert.StartsWith("In the beginning God", Shown(Contents(window), "Text")[0]);

                // Index 1 is chapter 2, which holds two TST verses.
                Combo(window, "cmbChapter").SelectedIndex = 1;
                Assert.Equal(new[] { "1", "2" }, Shown(Contents(window), "Verse"));
            });
        }

        [Fact]
        public void ChangingTranslationKeepsBookAndChapter()
        {
            WithWindow(window =>
            {
                Combo(window, "cmbBooks").SelectedIndex = Combo(window, "cmbBooks").FindStringExact("John");
                // Index 1 is ALT, the second translation ProgramData inserts; the asserted text
                // exists only in ALT John 1:5.
                Combo(window, "cmbTranslations").SelectedIndex = 1;

                Assert.Equal("John", Combo(window, "cmbBooks").Text);
                Assert.Equal("1", Combo(window, "cmbChapter").Text);
                Assert.Contains("The light shines in the darkness, and the darkness hasn't overcome it.", Shown(Contents(window), "Text"));
            });
        }

        [Fact]
        public void NextAndPreviousCrossBooksAndStopAtTheEnds()
        {
            WithWindow(window =>
            {
                Button next = Ui.Field<Button>(window, "btnNextChapter");
                Button previous = Ui.Field<Button>(window, "btnPreviousChapter");
                Func<string> place = () => Combo(window, "cmbBooks").Text + " " + Combo(window, "cmbChapter").Text;

                // At Genesis 1, the first chapter, Previous leaves the place unchanged.
                previous.PerformClick();
                Assert.Equal("Genesis 1", place());
                next.PerformClick();
                Assert.Equal("Genesis 2", place());
                // TST has no books between Genesis and John, so Next moves from Genesis 2 straight
                // to John 1.
                next.PerformClick();
                Assert.Equal("John 1", place());
                Assert.Equal(new[] { "1", "5" }, Shown(Contents(window), "Verse"));
                // John 1 is the last TST chapter, so Next stays there.
                next.PerformClick();
                Assert.Equal("John 1", place());
                previous.PerformClick();
                Assert.Equal("Genesis 2", place());
            });
        }

        [Fact]
        public void CopyPutsReferenceAndSelectedVersesOnTheClipboard()
        {
            WithWindow(window =>
            {
                DataGridView grid = Contents(window);
                // Rows 2 and 0 (verses 3 and 1) are selected in reverse order. The expected text
                // lists them in verse order under the reference 1-3, and verse 2, which is not
                // selected, is left out.
                grid.ClearSelection();
                grid.Rows[2].Cells[1].Selected = true;
                grid.Rows[0].Cells[1].Selected = true;
                Ui.Field<ToolStripMenuItem>(window, "mnuCopy").PerformClick();

                string nl = Environment.NewLine;
                Assert.Equal("TST" + nl + "Genesis 1:1-3" + nl +
                    "\tIn the beginning God created the heaven and the earth." + nl +
                    "\tAnd God said, Let there be light: and there was light." + nl, Clipboard.GetText());
            });
        }

        [Fact]
        public void WordSearchListsConcordanceHitsInBookOrderWithTheWordInBold()
        {
            WithWindow(window =>
            {
                // TST has "light" twice in Genesis 1:3 and once in John 1:5. That gives three
                // rows, one for each occurrence. ALT John 1:5 also holds the word, but no ALT row
                // is counted.
                Search(window, "light");

                DataGridView results = ShownGrid(window, "grdResults");
                Assert.Equal(new[] { "Genesis", "Genesis", "John" }, Shown(results, "Book"));
                Assert.Equal(new[] { "3", "3", "5" }, Shown(results, "Verse"));
                Assert.False(results.Columns.Contains("BookID"));
                Assert.Equal("Verse", results.Columns["VerseText"].HeaderText);
                // The underlying table wraps each occurrence in <B> tags, while the line after it
                // expects the displayed cell to show the text without them.
                Assert.Equal("And God said, Let there be <B>light</B>: and there was <B>light</B>.",
                    ((DataTable)Ui.Field<GridControl>(window, "grdResults").DataSource).Rows.Cast<DataRow>().First(r => (string)r["Book"] == "Genesis")["VerseText"]);
                Assert.Equal("And God said, Let there be light: and there was light.", Shown(results, "VerseText")[0]);
                Assert.Equal("Found : 3", Ui.Field<Label>(window, "lblFound").Text);
            });
        }

        [Fact]
        public void PhraseSearchListsTheVersesThatHoldIt()
        {
            WithWindow(window =>
            {
                // The phrase occurs in TST Genesis 1:1, 1:2 and 2:1; the references are sorted
                // before comparing because their order is not checked.
                Search(window, "the earth");

                DataGridView results = ShownGrid(window, "grdResults");
                Assert.Equal(new[] { "Genesis 1:1", "Genesis 1:2", "Genesis 2:1" },
                    results.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Book"].Value + " " + r.Cells["Chapter"].Value + ":" + r.Cells["Verse"].Value).OrderBy(s => s));
                Assert.Equal("Found : 3", Ui.Field<Label>(window, "lblFound").Text);
            });
        }

        [Fact]
        public void OneWordSearchShowsDefinitionAndThesaurus()
        {
            WithWindow(window =>
            {
                Search(window, "light");

                RichEditControl dictionary = Ui.Field<RichEditControl>(window, "rtxtDictionary");
                Assert.Equal("That which makes things <b>visible</b>.", dictionary.HtmlText);
                Assert.Equal("That which makes things visible.", dictionary.Text);

                DataGridView thesaurus = ShownGrid(window, "grdThesaurus");
                // The synonyms come back alphabetically (brightness before radiance, though
                // radiance was inserted first), followed by the antonym.
                Assert.Equal(new[] { "Synonym", "Synonym", "Antonym" }, Shown(thesaurus, "Type"));
                Assert.Equal(new[] { "brightness", "radiance", "darkness" }, Shown(thesaurus, "Result"));

                // The trailing full stop gives no dictionary match, and the dictionary control is
                // expected to be cleared.
                Search(window, "light.");
                Assert.Equal("", ((Control)dictionary).Text);
            });
        }

        [Fact]
        public void FirstLoadBuildsTheConcordanceAndLaterLoadsReadItBack()
        {
            // Opening and closing a window is enough for the program to build the TST concordance
            // tables in Concordance.db.
            WithWindow(window => { });

            Assert.True(new DBAccess.SQLite("Bible", "Concordance").TableExists("TSTConcordanceWords"));
            Assert.True(WordService.Exists("beginning"));
            // WordList is not created by ProgramData, so this relies on the table the program
            // made. The NULL word it adds is expected to be read back by Refresh as an empty
            // string.
            ProgramData.Execute("Dictionary.db", "INSERT INTO WordList (Word) VALUES (NULL)");
            try
            {
                WordService.Refresh();
                Assert.Contains("", WordService.Words());
            }
            finally
            {
                // The NULL row is removed and the list reloaded even if the assert fails, so later
                // tests see the original words.
                ProgramData.Execute("Dictionary.db", "DELETE FROM WordList WHERE Word IS NULL");
                WordService.Refresh();
            }
            Concordance stored = new Concordance("TST", 1);
            Assert.True(stored.TranslationConcordanceExists());
            BibleTranslation reloaded = new BibleTranslation("TST");
            // The three "light" hits match the window's word search; "beginning" is found in TST
            // Genesis 1:1 and John 1:1.
            Assert.Equal(3, reloaded.Search("light").Result.Rows.Count);
            Assert.Equal(2, reloaded.Search("beginning").Result.Rows.Count);
        }

        [Fact]
        public void ImportedTranslationJoinsTheList()
        {
            string file = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid() + ".txt");
            // The import format is a book name line, then a "Chapter n" line, then verse lines of
            // number, tab and text, with a blank line between books. Tobit is absent from the TST
            // data.
            File.WriteAllText(file, "Genesis\nChapter 1\n1\tIn the beginning imported.\n2\tSecond imported verse.\n\nTobit\nChapter 1\n1\tA book the list lacks.\n");
            WithWindow(window =>
            {
                List<string> seen = Ui.WithDialogs(() => Ui.Call(window, "btnImport_Click"), dialog =>
                {
                    dialog.Controls.Find("txtFile", true)[0].Text = file;
                    dialog.Controls.Find("txtTranslation", true)[0].Text = "IMP";
                    ((Button)dialog.Controls.Find("btnImportFile", true)[0]).PerformClick();
                });

                // The import dialog is the only form caught, so the import showed no message box.
                Assert.Single(seen);
                ComboBox translations = Combo(window, "cmbTranslations");
                Assert.Contains("IMP", translations.Items.Cast<string>());
                translations.SelectedIndex = translations.Items.IndexOf("IMP");
                // The IMP translation lists only the books in the imported file, in file order.
                Assert.Equal(new[] { "Genesis", "Tobit" }, Combo(window, "cmbBooks").Items.Cast<string>());
                Assert.Equal(new[] { "1", "2" }, Shown(Contents(window), "Verse"));
            });
            File.Delete(file);
        }

        [Fact]
        public void ImportAnswersAMissingFileOrName()
        {
            WithWindow(window =>
            {
                List<string> messages = new List<string>();
                Ui.WithDialogs(() => Ui.Call(window, "btnImport_Click"), dialog =>
                {
                    // The first click runs with a path that does not exist, and the second runs
                    // with an existing file while the translation name is still empty, so each
                    // click should produce one message.
                    dialog.Controls.Find("txtFile", true)[0].Text = "/no/such/file.txt";
                    messages.AddRange(Ui.WithDialogs(() => ((Button)dialog.Controls.Find("btnImportFile", true)[0]).PerformClick()));
                    dialog.Controls.Find("txtFile", true)[0].Text = ProgramData.PathOf("Bibles.sql");
                    messages.AddRange(Ui.WithDialogs(() => ((Button)dialog.Controls.Find("btnImportFile", true)[0]).PerformClick()));
                    // No import takes place, so the dialog is closed here as WithDialogs requires.
                    dialog.Close();
                });

                Assert.Equal(2, messages.Count);
                Assert.Contains("The file to import is missing", messages[0]);
                Assert.Contains("Name the translation to import", messages[1]);
            });
        }

        [Fact]
        public void AboutOpensAndCloses()
        {
            WithWindow(window =>
            {
                Form about = null;
                List<string> seen = Ui.WithDialogs(() => Ui.Field<ToolStripButton>(window, "btnAbout").PerformClick(), dialog =>
                {
                    about = dialog;
                    ((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
                });

                Assert.IsType<About>(about);
                Assert.Equal("CaldeVan Bible Reader\r\nVersion 1.0.0", about.Controls.Find("lblProduct", true)[0].Text);
                // Clicking OK is expected to leave the About form no longer visible.
                Assert.False(about.Visible);
            });
        }

        [Fact]
        public void StartWithoutDataFilesSaysSoAndCloses()
        {
            string dictionary = ProgramData.PathOf("Dictionary.db");
            // With Dictionary.db renamed, the window's constructor is expected to report missing
            // data files and dispose itself. The file is moved back in the finally block so later
            // tests still find it.
            File.Move(dictionary, dictionary + ".away");
            try
            {
                Ui.Run(() =>
                {
                    frmBibleBook window = null;
                    // The message box opens during the constructor, so the constructor call itself
                    // is what WithDialogs wraps.
                    List<string> seen = Ui.WithDialogs(() => window = new frmBibleBook());
                    Assert.Contains("Unable to start Application, Data Files are Missing", seen.Single());
                    Assert.True(window.IsDisposed);
                });
            }
            finally
            {
                File.Move(dictionary + ".away", dictionary);
            }
        }
    }
}
