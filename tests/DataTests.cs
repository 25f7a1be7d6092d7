/*
 * Works the program's data classes directly. An Easton's dictionary import is driven through its
 * file dialog and checked through a search window, and the tests also cover the connection factory
 * and reading a Bible book as text. The constructor builds the program's data through
 * ProgramData.Make, and xUnit runs it before every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CaldeVan;
using CaldeVan.Data;
using DevExpress.XtraRichEdit;
using Xunit;

namespace Tests
{
    /// <summary>The program's data classes that no window button reaches.</summary>
    [Collection("Program")]
    public class DataTests
    {
        public DataTests()
        {
            ProgramData.Make();
        }

        /// <summary>
        /// Flattens the control tree depth-first, each control before its children, so controls
        /// nested inside a dialog's panels are found too.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void EastonsImportGivesDefinitionsThatASearchShows()
        {
            string file = Path.Combine(Path.GetTempPath(), "eastons-" + Guid.NewGuid() + ".xml");
            // The first item carries extra transliteration and pronunciation elements, while the
            // second has only a title and description. Both must be imported for the count of two
            // checked below.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<INFORMATION>\n<dictionary title=\"Eastons\">\n" +
                "<item id=\"YOD\">\n<title>YOD</title>\n<transliteration>yod</transliteration>\n<pronunciation>yod</pronunciation>\n" +
                "<description>A name given to the hand.</description>\n</item>\n" +
                "<item id=\"SEVENTH\">\n<title>SEVENTH</title>\n<description>The number of completeness.</description>\n</item>\n" +
                "</dictionary>\n</INFORMATION>\n");
            Ui.Run(() =>
            {
                frmBibleBook window = new frmBibleBook();
                // Handles each dialog the import shows. The file dialog, recognised by its Open
                // button, gets the path typed into its editable combo box and is confirmed; any
                // other dialog is closed.
                List<string> seen = Ui.WithDialogs(() => WordService.getInstance.UpdateDictionaryEastons(), dialog =>
                {
                    Button open = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                    if (open == null)
                    {
                        dialog.Close();
                        return;
                    }
                    All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    open.PerformClick();
                });

                Assert.Contains(seen, text => text.Contains("Added 2 Words to Dictionary"));
                // The lookup uses lower case, while the titles in the file are upper case.
                Assert.StartsWith("A name given to the hand.", DictionaryService.getInstance.Definition("yod"));
                Ui.Field<TextBox>(window, "txtFind").Text = "seventh";
                Ui.Call(window, "btnSearch_Click");
                Assert.StartsWith("The number of completeness.", Ui.Field<RichEditControl>(window, "rtxtDictionary").Text);
                window.Dispose();
            });
            File.Delete(file);
        }

        [Fact]
        public void DBFactoryGivesAConnectionOfTheConfiguredType()
        {
            DBFactory factory = DBFactory.Instance;
            DBAccess.DB connection = DBFactory.getDBConnection();

            Assert.IsType<DBAccess.SQLite>(connection);
            Assert.True(connection.getScalarInteger("SELECT COUNT(*) FROM Bibles") >= 2);
            // The current time must have no fractional seconds or time zone, in the shape
            // yyyy-MM-ddTHH:mm:ss.
            Assert.Matches(new Regex(@"^\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}$"), DBFactory.NowString());
        }

        [Fact]
        public void BibleBookReadsABookAndAChapterAsText()
        {
            BibleBook genesis = new BibleBook(1, 1, "TST");
            string nl = Environment.NewLine;
            string chapter2 = "1\tThus the heavens and the earth were finished, and all the host of them." + nl +
                "2\tAnd on the seventh day God ended his work which he had made." + nl;

            // Each verse is its number, a tab, its text and a line break. A chapter that does not
            // exist gives an empty string.
            Assert.Equal(chapter2, genesis.ReadChapter(2));
            Assert.Equal("", genesis.ReadChapter(9));
            // The whole book puts a Chapter heading before each chapter and two extra line breaks
            // after its verses.
            Assert.Equal("Chapter 1" + nl +
                "1\tIn the beginning God created the heaven and the earth." + nl +
                "2\tAnd the earth was without form, and void; and darkness was upon the face of the deep." + nl +
                "3\tAnd God said, Let there be light: and there was light." + nl + nl + nl +
                "Chapter 2" + nl + chapter2 + nl + nl, genesis.ReadBook());
        }
    }
}
