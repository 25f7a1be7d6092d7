/*
 * Lets the user pick a text file and name a translation, adds a Bibles row for that name, and
 * stores every book read from the file under the id returned for that row. ReadBooks parses the
 * whole file into ImportBibleBook objects first. ImportTranslation then finds or adds each book's
 * id, queues the SQL each book produces and runs all of it as one batch, showing progress in the
 * status label.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CaldeVan.Data;
using CaldeVan.Import;
using DBAccess;

namespace CaldeVan
{
    /// <summary>
    /// Imports a translation from a text file in the shape BibleBook.ReadBook writes: per book a
    /// line with its name, per chapter a line "Chapter N", and a line "N&lt;TAB&gt;text" per verse.
    /// </summary>
    public class frmImportBible : Form
    {
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private Label lblTranslation;
        private TextBox txtTranslation;
        private Button btnImportFile;
        private Label lblStatus;

        public frmImportBible()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.txtFile = new TextBox();
            this.btnBrowse = new Button();
            this.lblTranslation = new Label();
            this.txtTranslation = new TextBox();
            this.btnImportFile = new Button();
            this.lblStatus = new Label();
            this.SuspendLayout();
            this.lblFile.Location = new Point(12, 15);
            this.lblFile.Size = new Size(90, 20);
            this.lblFile.Text = "&File :";
            this.txtFile.Location = new Point(105, 12);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new Size(300, 20);
            this.btnBrowse.Location = new Point(411, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(75, 24);
            this.btnBrowse.Text = "&Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.lblTranslation.Location = new Point(12, 45);
            this.lblTranslation.Size = new Size(90, 20);
            this.lblTranslation.Text = "&Translation :";
            this.txtTranslation.Location = new Point(105, 42);
            this.txtTranslation.Name = "txtTranslation";
            this.txtTranslation.Size = new Size(300, 20);
            this.btnImportFile.Location = new Point(411, 40);
            this.btnImportFile.Name = "btnImportFile";
            this.btnImportFile.Size = new Size(75, 24);
            this.btnImportFile.Text = "&Import";
            this.btnImportFile.Click += new EventHandler(this.btnImportFile_Click);
            this.lblStatus.Location = new Point(12, 75);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(474, 20);
            this.ClientSize = new Size(500, 105);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblTranslation);
            this.Controls.Add(this.txtTranslation);
            this.Controls.Add(this.btnImportFile);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportBible";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Translation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtFile.Text = dlg.FileName;
            }
        }

        private void btnImportFile_Click(object sender, EventArgs e)
        {
            if (!File.Exists(txtFile.Text))
            {
                MessageBox.Show("The file to import is missing", "qRead Bible Study Tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The name is trimmed both here and when stored, so a name made only of spaces is
            // refused.
            if (txtTranslation.Text.Trim() == String.Empty)
            {
                MessageBox.Show("Name the translation to import", "qRead Bible Study Tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            ImportTranslation(txtFile.Text, txtTranslation.Text.Trim());
            Cursor.Current = Cursors.Default;
            this.Close();
        }

        private void ShowStatus(CaldeVan.Import.StatusMessage status)
        {
            lblStatus.Text = status.Message;
            // Refresh repaints the label at once, because the import runs on the UI thread and
            // would hold back the repaint until it finished.
            lblStatus.Refresh();
        }

        private void ImportTranslation(string FileName, string Translation)
        {
            List<ImportBibleBook> books = ReadBooks(FileName);
            DB db = new SQLite("Bible", "Bibles");
            SQLiteCommand insert = new SQLiteCommand("INSERT INTO Bibles (Translation) VALUES (@Translation)");
            insert.Parameters.AddWithValue("@Translation", Translation);
            // The value returned by this insert is passed to SaveCommands as the bible id for
            // every book of this import.
            int bibleID = db.executeAutoIncInsertCommand(insert);

            BibleBookList bookList = BibleBookList.getInstance;
            Queue<string> commands = new Queue<string>();
            foreach (ImportBibleBook book in books)
            {
                ShowStatus(new CaldeVan.Import.StatusMessage("Importing " + book.Name));
                long bookID = BibleBookList.BookID(book.Name);
                // A negative id is taken as a book not known yet, which AddBook then registers;
                // the long id is narrowed to int for SaveCommands.
                if (bookID < 0)
                {
                    bookID = BibleBookList.AddBook(book.Name);
                }
                foreach (string command in book.SaveCommands(bibleID, (int)bookID))
                {
                    commands.Enqueue(command);
                }
            }
            // The verse commands run only after every book has queued its commands, but the Bibles
            // row was already inserted at the start.
            db.executeBatch(commands, false);
            // The count is of book headings read, so a file with two book-name lines reports
            // "Imported 2 books of X".
            ShowStatus(new CaldeVan.Import.StatusMessage("Imported " + books.Count + " books of " + Translation));
        }

        /// <summary>
        /// Any non-blank line that is neither a chapter marker nor a verse starts a new book, and
        /// that includes every line before the first book name.
        /// </summary>
        private static List<ImportBibleBook> ReadBooks(string FileName)
        {
            List<ImportBibleBook> books = new List<ImportBibleBook>();
            ImportBibleBook book = null;
            foreach (string line in File.ReadAllLines(FileName))
            {
                // Blank lines, or lines of only whitespace, never start a book.
                if (line.Trim() == String.Empty)
                {
                    continue;
                }
                // A line such as "12<TAB>Some text" gives verse 12 with the text "Some text"; a
                // line without a tab after the digits does not match.
                Match verse = Regex.Match(line, @"^(\d+)\t(.*)$");
                // Chapter markers and verses count only once a book has begun; before that they
                // become book names. Each marker advances the chapter; the number written in it is
                // not read.
                if (book != null && Regex.IsMatch(line, @"^Chapter \d+\s*$"))
                {
                    book.IncChapter();
                }
                else if (book != null && verse.Success)
                {
                    // Trailing whitespace of the verse text is removed while leading whitespace
                    // after the tab is kept; a digit run too long for int makes int.Parse throw.
                    book.AddVerse(int.Parse(verse.Groups[1].Value), verse.Groups[2].Value.TrimEnd());
                }
                else
                {
                    // A name that appears twice gives two separate books.
                    book = new ImportBibleBook(line.Trim());
                    books.Add(book);
                }
            }
            return books;
        }
    }
}
