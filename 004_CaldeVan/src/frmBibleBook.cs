/*
 * Shows one chapter of a chosen translation at a time and runs word searches over it. Choosing a
 * translation, book and chapter sets off a chain of selection handlers: the translation handler
 * picks the loaded translation and refills the book list, the book handler refills the chapter
 * list, and the chapter handler reads the verses into the grid. The previous and next buttons only
 * change combo indexes, so they reuse that chain. A search fills the concordance result grid, and,
 * for a single word, the dictionary and thesaurus tabs inside the search popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using CaldeVan.Data;
using DevExpress.Data;
using CaldeVan.Import;

namespace CaldeVan
{
    public partial class frmBibleBook : Form
    {
		

        /// <summary>
        /// Translation whose books feed the book and chapter lists; set only by the translation
        /// handler.
        /// </summary>
        private CaldeVan.Data.BibleTranslation _CurrentBible;
        /// <summary>
        /// Kept at the same positions as cmbTranslations.Items, so a combo index picks the matching
        /// translation.
        /// </summary>
        private List<CaldeVan.Data.BibleTranslation> _Bibles;
        private Data.Concordance _SearchConcordance;
        /// <summary>
        /// Last concordance result; BindSearchResults reads its Result table.
        /// </summary>
        private Data.ConcordanceSearchResult _SearchResult;
        private CaldeVan.Data.BibleBookList _BibleBookList;
        private CaldeVan.Data.WordService _WordList;
        private CaldeVan.Data.SynonymService _Synonyms;
        private CaldeVan.Data.AntonymService _Antonyms;
        /// <summary>
        /// Table behind the thesaurus grid, replaced on each single-word search.
        /// </summary>
        private DataTable _ThesaurusSearchResult;

        public frmBibleBook()
        {
            InitializeComponent();
            // All startup wiring is skipped when a data file is absent or empty.
            if (CheckDataFiles())
            {
                _BibleBookList = Data.BibleBookList.getInstance;
                _WordList = Data.WordService.getInstance;
                // Update services report back through these events, which BindSearchResults does
                // not use; the handlers below only show the message text.
                _WordList.NotifyDictionaryUpdated += new Data.WordService.DictionaryUpdateEventHandler(DictionaryUpdated);
                _WordList.NotifyThesaurusUpdated += new Data.WordService.ThesaurusUpdateEventHandler(ThesaurusUpdated);
                _Synonyms = Data.SynonymService.getInstance;
                _Antonyms = Data.AntonymService.getInstance;


                LoadTranslationsList();
                btnNextChapter.Enabled = false;
                btnPreviousChapter.Enabled = false;
                grdContents.ContextMenuStrip = cMnuCopy;
                ((Control)rtxtDictionary).Text = String.Empty;
                // Selecting index 0 fires cmbTranslations_SelectedIndexChanged, which fills the
                // books and selects the first book and chapter, so the first chapter is shown on
                // opening.
                if(cmbTranslations.Items.Count > 0)
                {
                    cmbTranslations.SelectedIndex = 0;
                }
            }
            else
            {
                // Close is called from inside the constructor, before the form is shown.
                MessageBox.Show("Unable to start Application, Data Files are Missing", "qRead Bible Study Tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }

        }


        /// <summary>
        /// Returns true only when the bible, dictionary and concordance files all exist and each
        /// has a length above zero; one missing or zero-byte file gives false.
        /// </summary>
        private bool CheckDataFiles()
        {
            UpdateEngine engine = new UpdateEngine();
            FileInfo bible = null;
            FileInfo dictionary =null;
            FileInfo concordance = null;
            bool result = false;

            if(System.IO.File.Exists(engine.BiblePath()))
            {
                bible = new FileInfo(engine.BiblePath());
            }
            if(System.IO.File.Exists(engine.DictionaryPath()))
            {

                dictionary = new FileInfo(engine.DictionaryPath());
            }
            if(System.IO.File.Exists(engine.ConcordancePath()))
            {
                 concordance = new FileInfo(engine.ConcordancePath());
            }

            if(bible != null && concordance != null && dictionary != null)
            {
                if(bible.Length > 0 && concordance.Length > 0 && dictionary.Length > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        private void ThesaurusUpdated(object Sender, Data.StatusMessage Fe)
        {
            MessageBox.Show(Fe.Message);
        }

        private void DictionaryUpdated(object sender, Data.StatusMessage fe)
        {
            MessageBox.Show(fe.Message);
        }

        /// <summary>
        /// Builds every translation object up front, one per name, so switching translations later
        /// needs no loading; callers rely on _Bibles and the combo having equal counts.
        /// </summary>
        private void LoadTranslationsList()
        {
            BibleTranslationService service = new BibleTranslationService();
            service.Refresh();
            cmbTranslations.Items.Clear();
            _Bibles = new List<BibleTranslation>();

            foreach (string translation in service.Translations)
            {
                cmbTranslations.Items.Add(translation);
                _Bibles.Add(LoadBibleTranslation(translation));
            }

        }

        /// <summary>
        /// Reads the chapter number from the combo text; text that does not parse, or parses to 0
        /// or less, leaves the grid as it was.
        /// </summary>
        private void FormFill()
        {
            int chapter = 0;
            if(!int.TryParse(cmbChapter.Text,out chapter))
            {
                chapter = 0;
            }

            if(chapter > 0 )
            {
                chapter = int.Parse(cmbChapter.Text);
                // Books is keyed by the book name shown in cmbBooks, so the combo text must match
                // a key exactly.
                Dictionary<long, string> Verses = _CurrentBible.Books[cmbBooks.Text].ListChapter(chapter);
                FillChapter(Verses);
            }
            
            
        }

        /// <summary>
        /// Rebuilds both columns on every call rather than keeping them, so each chapter starts
        /// from an empty grid.
        /// </summary>
        private void FillChapter(Dictionary<long, string> ChapterText)
        {
            grdContents.Rows.Clear();
            grdContents.Columns.Clear();
            grdContents.SuspendLayout();
            
            grdContents.Columns.Add("Verse", "Verse");
            grdContents.Columns.Add("Text", "");

            
            foreach (KeyValuePair<long, string> Pair in ChapterText)
            {
                grdContents.Rows.Add(Pair.Key, Pair.Value);
            }
            grdContents.AllowDrop = false;
            grdContents.AllowUserToAddRows = false;
            grdContents.AllowUserToDeleteRows = false;
            grdContents.AllowUserToOrderColumns = false;
            // Sorting by the Verse column puts rows in verse order whatever order the dictionary
            // enumerated them in.
            grdContents.Sort(grdContents.Columns["Verse"], System.ComponentModel.ListSortDirection.Ascending);
            grdContents.ReadOnly = true;
            
            grdContents.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            grdContents.ScrollBars = ScrollBars.Vertical;
            grdContents.AutoResizeColumns();
            grdContents.ResumeLayout();
            grdContents.Refresh();
        }

        /// <summary>
        /// Runs both when the user picks a translation and when code sets SelectedIndex, as the
        /// constructor does.
        /// </summary>
        private void cmbTranslations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbTranslations.Items.Count > 0 && _Bibles != null)
            {
                // The count check guards the index into _Bibles; if the lists ever differ in
                // length, the current translation is left unchanged.
                if (cmbTranslations.SelectedIndex >= 0 && _Bibles.Count == cmbTranslations.Items.Count)
                {

                    _CurrentBible = _Bibles[cmbTranslations.SelectedIndex];
                    BindBibleBookList();
                    
                }
                try
                {
                    // Tries to stay on the same book and chapter after a switch by finding the
                    // first item that starts with the text still shown; with no text, the first
                    // item is chosen.
                    if (cmbBooks.Text != String.Empty)
                    {
                        cmbBooks.SelectedIndex = cmbBooks.FindString(cmbBooks.Text);
                    }
                    else
                    {
                        cmbBooks.SelectedIndex = 0;
                    }
                    if (cmbChapter.Text != String.Empty)
                    {
                        cmbChapter.SelectedIndex = cmbChapter.FindString(cmbChapter.Text);
                    }
                    else
                    {
                        cmbChapter.SelectedIndex = 0;
                    }
                }
                catch
                {
                }
                
            }
        }

        private void BindBibleBookList()
        {
            
            cmbBooks.Items.Clear();
            foreach (string Book in _CurrentBible.Books.Keys)
            {
                cmbBooks.Items.Add(Book);
            }
           
        }

        /// <summary>
        /// Disables navigation first and enables it again only when the new book has chapters.
        /// </summary>
        private void cmbBooks_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            btnNextChapter.Enabled = false;
            btnPreviousChapter.Enabled = false;
            if (cmbBooks.Items.Count > 0 && cmbBooks.SelectedIndex >= 0)
            {
                
                // Clears and refills the chapter list but selects no chapter; the code that
                // changed the book must set the chapter index itself.
                cmbChapter.Items.Clear();
                foreach (KeyValuePair<long, BookChapter> Pair in _CurrentBible.Books[cmbBooks.Text].Chapters)
                {
                    cmbChapter.Items.Add(Pair.Key);
                }
                if (cmbChapter.Items.Count > 0)
                {
                    btnNextChapter.Enabled = true;
                    btnPreviousChapter.Enabled = true;
                }
            }


        }

        private void cmbChapter_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Any chapter change, by the user or by the navigation buttons, redraws the grid
            // through FormFill.
            if(cmbChapter.Items.Count > 0)
            {
                FormFill();
            }
            
            
            
        }

        /// <summary>
        /// Steps back one chapter, or crosses into the previous book; on the first chapter of the
        /// first book nothing happens.
        /// </summary>
        private void btnPreviousChapter_Click(object sender, EventArgs e)
        {
            
            
            if (cmbChapter.SelectedIndex > 0)
            {
                cmbChapter.SelectedIndex = cmbChapter.SelectedIndex-1;
                
            }
            else if(cmbBooks.SelectedIndex > 0)
            {
                // Changing the book refills cmbChapter inside its handler before the next line
                // runs, so Count - 1 is the new book's last chapter.
                cmbBooks.SelectedIndex = cmbBooks.SelectedIndex - 1;
                cmbChapter.SelectedIndex = cmbChapter.Items.Count - 1;
            }
           
            
            
        }

        /// <summary>
        /// Mirrors the previous button: next chapter, else first chapter of the next book, else
        /// nothing on the last chapter of the last book.
        /// </summary>
        private void btnNextChapter_Click(object sender, EventArgs e)
        {
            
            
            if (cmbChapter.SelectedIndex < cmbChapter.Items.Count-1)
            {
                cmbChapter.SelectedIndex = cmbChapter.SelectedIndex + 1;
                
            }
            else if (cmbBooks.SelectedIndex < cmbBooks.Items.Count -1)
            {
                cmbBooks.SelectedIndex = cmbBooks.SelectedIndex +1;
                cmbChapter.SelectedIndex = 0;
            }

            
           
        }

        /// <summary>
        /// Copies the selected verses as a heading line for the translation, then "Book
        /// Chapter:verses", then each verse text on its own tab-indented line.
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            if (grdContents.SelectedCells.Count > 0)
            {
                try
                {
                    StringBuilder SBOut = new StringBuilder();
                    SBOut.AppendLine(cmbTranslations.Text);
                    SBOut.Append(cmbBooks.Text + " " + cmbChapter.Text + ":");
                    // Keyed by verse number, so several selected cells in one row count once and
                    // verses come out in ascending order.
                    SortedDictionary<int, string> ToCopy = new SortedDictionary<int, string>();
                    foreach (DataGridViewCell grdCell in grdContents.SelectedCells)
                    {
                        int Verse = 0;
                       
                        if (int.TryParse(grdContents.Rows[grdCell.RowIndex].Cells["Verse"].Value.ToString(), out Verse))
                        {
                            string Text = grdContents.Rows[grdCell.RowIndex].Cells["Text"].Value.ToString();
                            ToCopy[Verse] = Text;
                           
                        }
                    }

                    // The range shows only the lowest and highest verse: selecting verses 5, 3 and
                    // 4 of chapter 2 gives "2:3-5" followed by three text lines, and selecting 3
                    // and 7 gives "3-7" with just two lines.
                    if (ToCopy.Count > 1)
                    {
                        SBOut.AppendLine(ToCopy.Keys.First().ToString() + "-" + ToCopy.Keys.Last().ToString());
                    }
                    else
                    {
                        // An empty map makes First throw; the catch below then leaves the
                        // clipboard as it was, because Clear is not reached.
                        SBOut.AppendLine(ToCopy.Keys.First().ToString());
                    }
                    foreach (KeyValuePair<int, string> Text in ToCopy)
                    {
                        SBOut.AppendLine("\t" + Text.Value);
                    }

                    Clipboard.Clear();
                    Clipboard.SetText(SBOut.ToString());
                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Refreshes the translation list after the import dialog closes so a new translation
        /// appears, but does not select one.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            frmImportBible Importer = new frmImportBible();
            Importer.ShowDialog();
            LoadTranslationsList();
        }



        private CaldeVan.Data.BibleTranslation LoadBibleTranslation(string Translation)
        {
            return new CaldeVan.Data.BibleTranslation(Translation);
        }

        /// <summary>
        /// Any failure while setting up the columns is swallowed, and lblFound then keeps the
        /// "Found : " text set by btnSearch_Click.
        /// </summary>
        private void BindSearchResults()
        {
            try
            {
                RepositoryItemRichTextEdit richEdit = new RepositoryItemRichTextEdit();
                richEdit.DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
                grdResults.DataSource = _SearchResult.Result;
                // The BookID column is hidden but drives row order, so results follow book order
                // instead of alphabetical book names.
                viewResults.Columns["BookID"].SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
                
                viewResults.Columns["BookID"].SortOrder = ColumnSortOrder.Ascending;
                viewResults.Columns["BibleTranslation"].SortOrder = ColumnSortOrder.None;
                viewResults.Columns["Book"].SortOrder = ColumnSortOrder.None;
                viewResults.Columns["Chapter"].SortOrder = ColumnSortOrder.None;
                viewResults.Columns["VerseText"].SortOrder = ColumnSortOrder.None;
                viewResults.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
                viewResults.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
                viewResults.Columns["BibleTranslation"].Visible = false;
                viewResults.Columns["BookID"].Visible = false;
                viewResults.Columns["VerseText"].Caption = "Verse";
                // Verse text is drawn through a rich text editor set to the HTML format.
                viewResults.Columns["VerseText"].ColumnEdit = richEdit;
                viewResults.OptionsView.AllowCellMerge = true;
                viewResults.Columns["Book"].BestFit();
                viewResults.Columns["Chapter"].BestFit();
                viewResults.Columns["Verse"].BestFit();
                viewResults.OptionsView.ShowGroupPanel = false;
                viewResults.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
                viewResults.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
                viewResults.OptionsBehavior.Editable = false;
                lblFound.Text = "Found : " + _SearchResult.Result.Rows.Count;

            }
            catch 
            {
            }
        }

        /// <summary>
        /// Does nothing without a current translation; otherwise always runs the concordance search
        /// on the raw text.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            lblFound.Text = "Found : ";
            if (_CurrentBible != null)
            {
                WordService.Refresh();
                SearchConcordance();
                // Splits on runs of non-word characters: "love" gives one piece, but "love one"
                // gives two and so does "love.", because of the empty piece after the dot.
                string[] words = Regex.Split(txtFind.Text, @"\W+");
                ((Control)rtxtDictionary).Text = "";
                // The dictionary and thesaurus tabs are filled only when the split gives exactly
                // one piece; otherwise the dictionary stays blank and the thesaurus keeps its last
                // result.
                if (words.Count() == 1)
                {
                    SearchDictionary(words[0]);
                    SearchThesaurus(words[0]);
                }
            }
        }

        private void SearchConcordance()
        {
            _SearchResult = _CurrentBible.Search(txtFind.Text);
            BindSearchResults();
        }

        /// <summary>
        /// Groups results by Type in descending order and sorts entries alphabetically by Result
        /// inside each group, with every group expanded.
        /// </summary>
        private void SearchThesaurus(string theWord)
        {
            _ThesaurusSearchResult = WordService.SearchThesaurus(theWord);
            grdThesaurus.DataSource = _ThesaurusSearchResult;
            viewThesaurus.ClearGrouping();
            // BeginSort and EndSort wrap the grouping and sort changes so the view applies them
            // together.
            viewThesaurus.BeginSort();
            viewThesaurus.Columns["Type"].GroupIndex = 0;
            viewThesaurus.Columns["Type"].SortIndex = 0;
            viewThesaurus.Columns["Type"].SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            viewThesaurus.Columns["Type"].SortOrder = ColumnSortOrder.Descending;
            viewThesaurus.Columns["Result"].SortIndex = 1;
            viewThesaurus.Columns["Type"].SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            viewThesaurus.Columns["Result"].SortOrder = ColumnSortOrder.Ascending;
            viewThesaurus.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            viewThesaurus.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;            
            viewThesaurus.OptionsBehavior.AutoExpandAllGroups = true;
            viewThesaurus.OptionsView.ShowGroupPanel = false;
            viewThesaurus.EndSort();
        }
        
        private void SearchDictionary(string theWord)
        {
            DictionaryService listDictionary = DictionaryService.getInstance;
            // The definition is treated as HTML and replaces whatever the dictionary tab showed
            // before.
            rtxtDictionary.HtmlText = listDictionary.Definition(theWord);
        }

        private void btnUpdateDictionary_Click(object sender, EventArgs e)
        {
            WordService.Refresh();
            _WordList.UpdateDictionary();
        }

        /// <summary>
        /// The wait cursor covers both thesaurus updates, which run one after the other; it goes
        /// back to the default once both calls return.
        /// </summary>
        private void btnUpdateThesaurus_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.AppStarting;
            WordService.Refresh();
            _WordList.UpdateThesaurusWithStands4WebService();
            _WordList.UpdateThesaurusWithBigHugeWebService();
            Cursor.Current = Cursors.Default;
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            About frmAbout = new About();
            frmAbout.ShowDialog();
        }
    }
}
