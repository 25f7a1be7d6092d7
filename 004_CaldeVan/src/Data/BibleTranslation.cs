/*
 * Loads one Bible translation: it finds the translation's ID in the Bibles database, builds a
 * dictionary of the books that have chapters, and attaches a concordance. If the concordance
 * tables already exist, only the word list is loaded. Otherwise the concordance is built from
 * every book's word entries, saved, and its words are registered with WordService. Search asks the
 * concordance for matching verses, then fills each row with the verse text and wraps the search
 * term in bold tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using System.Collections.Concurrent;

namespace CaldeVan.Data
{
    public class BibleTranslation
    {
        private DBAccess.DB DBase;

        private string _Translation;
        private int _BibleID;

        /// <summary>
        /// Keyed by book name from BibleBookList and holding only books with chapters. Search looks
        /// up result rows here by name, so each book named in a result must be present.
        /// </summary>
        public Dictionary<string, BibleBook> Books;
        private Concordance _Concordance;
        private bool _isConcordanceBuilt;

        public BibleTranslation(string Translation)
        {
            _Translation = Translation;
            DBase = new DBAccess.SQLite("Bible", "Bibles");
            // Trailing spaces are trimmed and single quotes are doubled, so a name containing an
            // apostrophe stays inside the SQL literal.
            _BibleID = DBase.getScalarInteger("SELECT ID FROM Bibles WHERE Translation = '" + _Translation.TrimEnd().Replace("'", "''") + "'",true);
            // When the lookup gives no positive ID, Books stays null and the concordance is
            // neither loaded nor built.
            if(_BibleID > 0)
            { 
                getBibleBookList();
                _Concordance = new Concordance(_Translation, _BibleID);

                // Existence is judged by this translation's words table alone. LoadConcordance
                // then reads only the words and leaves each section's references to be fetched on
                // first search.
                if (_Concordance.TranslationConcordanceExists())
                {
                    _Concordance.LoadConcordance();
                    _isConcordanceBuilt = true;
                }
                else
                {
                    _isConcordanceBuilt = false;
                    // Books must already be filled here, because BuildConcordance reads its
                    // entries from every book.
                    BuildConcordance();
                }
            }
        }

        private void getBibleBookList()
        {
            Books = new Dictionary<string, BibleBook>();
            BibleBookList Bks = BibleBookList.getInstance;
            BibleBook Bk;
            foreach(KeyValuePair<Int64, string> B in BibleBookList.BibleBooks)
            {
                Bk = new BibleBook(_BibleID, B.Key, _Translation);
                // Books whose chapter collection is null or empty are left out.
                if (Bk.Chapters != null)
                {
                    if (Bk.Chapters.Count > 0)
                    {
                        Books.Add(B.Value, Bk);
                    }
                }
            }
        }
        #region EXTERNAL FUNCTIONALITY
        public string Translation
        {
            get { return _Translation; }
        }
        /// <summary>
        /// Concordance is a struct, so this returns a copy. Its Entries list is still the same list
        /// object, so references loaded later by searches persist.
        /// </summary>
        public Concordance Concordance
        {
            get
            {
                if (!_isConcordanceBuilt)
                {
                    BuildConcordance();
                }
                return _Concordance;
            }
        }
        private void BuildConcordance()
        {
            WordService WS = WordService.getInstance;
            // The sorted dictionary merges one word's entries across all books and adds the
            // sections in the same CompareTo order that Concordance.getWordSection uses to pick a
            // half.
            SortedDictionary<string, List<ConcordanceEntry>> ConEntries = new SortedDictionary<string, List<ConcordanceEntry>>();
            Dictionary<string, List<ConcordanceEntry>> BookEntries;

            foreach (KeyValuePair<string, BibleBook> B in Books)
            {
                BookEntries = B.Value.GetConcordanceEntries();

                foreach (KeyValuePair<string, List<ConcordanceEntry>> KVP in BookEntries)
                {
                    // A word met in two books gets a single list: the first book creates it and
                    // the second appends its entries to it.
                    if (!ConEntries.ContainsKey(KVP.Key))
                    {
                        ConEntries.Add(KVP.Key, new List<ConcordanceEntry>());
                    }
                    ConEntries[KVP.Key].AddRange(KVP.Value.AsEnumerable());
                }
            }
            ConcordanceSection CS;
            foreach(KeyValuePair<string, List<ConcordanceEntry>> KVP in ConEntries)
            {
                // Only keys that pass ValidKey become concordance sections and new WordService
                // words.
                if(ValidKey(KVP.Key))
                {
                    CS = new ConcordanceSection(_Translation);
                    CS.Key = KVP.Key;
                    CS.Entries = KVP.Value;
                    _Concordance.Entries.Add(CS);

                    if (!WordService.Exists(KVP.Key))
                    {
                        WS.AddWord(KVP.Key);
                    }
                }
            }
            
            // Words are saved and the concordance is written before the built flag is set, so the
            // Concordance getter does not build again.
            WordService.SaveWords();
            _Concordance.SaveConcordance();
            
            _isConcordanceBuilt = true;
            WordService.Refresh();
        }

        private bool isNumeric(String Key) {int OutVal; return int.TryParse(Key, out OutVal);}
        
        /// <summary>
        /// A key is rejected only when it starts with a digit followed by a non-digit. For example,
        /// "1st" fails, while "12", "a1" and any single character pass.
        /// </summary>
        private bool ValidKey(string Key)
        {
            bool Result = false;
            if (Key.Length == 1)
            {
                Result = true;
            }
            else if(isNumeric(Key.Substring(0,1)) && !isNumeric(Key.Substring(1,1)))
            {
                Result = false;
            }
            else
            {
                Result = true;
            }
            return Result;
        }
        #endregion
        #region SEARCH

        /// <summary>
        /// Rows from the concordance carry book name, chapter and verse, and the verse text is read
        /// back from Books using those keys.
        /// </summary>
        public ConcordanceSearchResult Search(String Search)
        {
            ConcordanceSearchResult Result = Concordance.Search(Search);

            System.Globalization.CultureInfo MyCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.TextInfo textInfo = MyCulture.TextInfo;


            string BookName = "";
            Int64 ChapterKey = 0, VerseKey = 0;
            String VerseText = "";
            foreach (DataRow R in Result.Result.Rows)
            {
                BookName = R.Field<string>("Book");
                ChapterKey = R.Field<Int64>("Chapter");
                VerseKey = R.Field<Int64>("Verse");
                VerseText = Books[BookName].Chapters[ChapterKey].Verses[VerseKey];
                // Replace is case-sensitive. Searching "lord" bolds "lord" but not "Lord"; the
                // title-case pass below handles that form.
                VerseText = VerseText.Replace(Search, "<B>" + Search + "</B>");
                // A search already in title case or capitals was tagged by the first Replace.
                if (textInfo.ToTitleCase(Search) != Search) VerseText = VerseText.Replace(textInfo.ToTitleCase(Search), "<B>" + textInfo.ToTitleCase(Search) + "</B>");
                R.BeginEdit();
                R["VerseText"] = VerseText;
                R.EndEdit();
            }
            // AcceptChanges marks the filled rows as unchanged, so the result table shows no
            // pending edits.
            Result.Result.AcceptChanges();
            return Result;
        }
        #endregion
    }
}
