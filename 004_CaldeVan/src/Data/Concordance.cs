/*
 * Maps each word of a translation to the verses where it occurs, using a pair of SQLite tables
 * whose names start with the translation name: one for words and one for references. Saving
 * inserts every word first, then looks up each word's new ID and inserts its verse references.
 * Loading reads only the words, sorts them, and leaves each section's references empty; FindWord
 * fetches them from the database on first search and caches them. Single-word searches use the
 * concordance, while multi-word searches run a LIKE query over verse text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Collections.Concurrent;

using DBAccess;

namespace CaldeVan.Data
{
    /// <summary>
    /// As a struct, copies share the same Entries list object, but reassigning Entries affects only
    /// the copy on which that happens.
    /// </summary>
    public struct Concordance
    {
        private string _Translation;
        private long _BibleID;
        public List<ConcordanceSection> Entries;

        public Concordance(String BibleTranslationName, long BibleID)
        {
            _Translation = BibleTranslationName;
            this._BibleID = BibleID;
            Entries = new List<ConcordanceSection>();
        }

        public bool TranslationConcordanceExists()
        {
            DB ConDB = new SQLite("Bible", "Concordance");
            return ConDB.TableExists(_Translation + "ConcordanceWords");
        }

        public string Translation() { return _Translation; }
        #region SAVE

        public void SaveConcordance()
        {
            DB conDBase = new SQLite("Bible", "Concordance");
            if (this.CheckTables(conDBase))
            {
                // References are written only if the word batch succeeded, because SaveEntries
                // reads the IDs that batch assigned.
                if (conDBase.executeBatch(SaveWords(), false))
                {
                    conDBase.executeBatch(SaveEntries(conDBase), false);
                }
            }
        }

        private Queue<String> SaveWords()
        {
            Queue<String> Commands = new Queue<String>();

            foreach (ConcordanceSection CS in this.Entries)
            {
                Commands.Enqueue("INSERT INTO " + _Translation + "ConcordanceWords (Word) VALUES ('" + CS.Key.Replace("'", "''") + "')");
            }
            return Commands;
        }

        private Queue<String> SaveEntries(DB DBase)
        {
            Queue<String> Commands = new Queue<String>();
            Int64 WordID;
            foreach (ConcordanceSection CS in this.Entries)
            {
                // One query per word, run after the word batch, returns the ID that the
                // auto-increment column gave that word.
                WordID = DBase.getScalarInteger("SELECT ID FROM  " + _Translation + "ConcordanceWords WHERE Word = '" + CS.Key.Replace("'", "''") + "'", true);
                foreach (ConcordanceEntry Entr in CS.Entries)
                {
                    // Each verse reference becomes one row holding the word ID and the entry's
                    // book, chapter and verse.
                    Commands.Enqueue("INSERT INTO  " + _Translation + "ConcordanceEntries (WordID, BookID, Chapter, VERSE) VALUES (" +
                        WordID.ToString() + "," + Entr.Book.ToString() + "," + Entr.Chapter.ToString() + "," + Entr.Verse.ToString() + ")");
                }
            }
            return Commands;
        }


        private bool CheckTables(DB DBase)
        {
            bool Result = false;

            // Both tables and their indexes are created together when the words table is missing.
            // The method returns true in either case.
            if (!DBase.TableExists(_Translation + "ConcordanceWords"))
            {
                DBase.executeDBCommand("CREATE TABLE " + _Translation + "ConcordanceWords (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Word NVARCHAR(255))");
                DBase.executeDBCommand("CREATE INDEX IX_" + _Translation + "ConcordanceWords ON [" + _Translation + "ConcordanceWords](ID, Word ASC)");
                DBase.executeDBCommand("CREATE TABLE " + _Translation + "ConcordanceEntries (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, WordID INTEGER NOT NULL, BookID INTEGER NOT NULL, Chapter INTEGER NOT NULL, VERSE INTEGER NOT NULL)");
                DBase.executeDBCommand("CREATE INDEX IX_" + _Translation + "ConcordanceEntries ON [" + _Translation + "ConcordanceEntries](ID, WordID ASC)");
                Result = true;
            }
            else
            {
                Result = true;
            }
            return Result;
        }

        #endregion
        #region LOAD

        public void LoadConcordance()
        {
            DB BibleDBase = new SQLite("Bible", "Concordance");
            if (BibleDBase.TableExists(_Translation + "ConcordanceWords"))
            {
                this.Entries = new List<ConcordanceSection>();
                Dictionary<Int64, String> Words = this.LoadWords(BibleDBase);
                this.Entries = new List<ConcordanceSection>();
                ConcordanceSection ConSec;
                foreach (KeyValuePair<Int64, String> KVP in Words)
                {
                    ConSec = new ConcordanceSection(_Translation);
                    ConSec.Key = KVP.Value;
                    ConSec.WordID = KVP.Key;
                    ConSec.Entries = new List<ConcordanceEntry>();
                    this.Entries.Add(ConSec);
                }
                ConcordanceSectionComparer ConSort = new ConcordanceSectionComparer();
                // The database gives no fixed row order, so sorting here puts keys into the order
                // that getWordSection's half split depends on.
                this.Entries.Sort(0, this.Entries.Count, ConSort);
            }
        }

        private Dictionary<Int64, String> LoadWords(DB DBase)
        {
            DataTable Results = DBase.Query("SELECT ID, Word FROM " + _Translation + "ConcordanceWords");
            Dictionary<Int64, String> Words = new Dictionary<Int64, String>();
            foreach (DataRow R in Results.Rows)
            {
                Words.Add(R.Field<Int64>("ID"), R.Field<String>("Word"));
            }
            return Words;
        }
        private List<ConcordanceEntry> LoadWordEntries(KeyValuePair<Int64, String> Word)
        {
            DB DBase = new SQLite("Bible", "Concordance");
            ConcurrentQueue<ConcordanceEntry> Results = new ConcurrentQueue<ConcordanceEntry>();
            // A word ID of 0, as in a section built in memory and not loaded, returns an empty
            // list without querying.
            if (Word.Key > 0)
            {
                string SQL = "SELECT * FROM " + _Translation + "ConcordanceEntries WHERE WordID = " + Word.Key.ToString();
                DataTable Result = DBase.Query(SQL);

                Parallel.ForEach(Result.AsEnumerable(), row =>
                {
                    Int64 ChpKey = row.Field<Int64>("Chapter");
                    Int64 VersKey = row.Field<Int64>("Verse");
                    Int64 Bk = row.Field<Int64>("BookID");
                    // Rows are converted in parallel, so the order is not fixed. The Bible ID is
                    // passed as 0 here and set below; because ConcordanceEntry is a class, setting
                    // it while enumerating changes the queued objects themselves.
                    ConcordanceEntry Ent = new ConcordanceEntry(ChpKey, VersKey, 0, Bk);
                    Results.Enqueue(Ent);
                });
                foreach (ConcordanceEntry E in Results)
                {
                    E.Bible = this._BibleID;
                }

            }
            return Results.ToList();
        }
        #endregion
        #region SEARCH
        private int getWordSection(string Word)
        {
            // Compares the word with the middle key to pick a half, then scans that half in order.
            // With 10 sections and Mid 5: if key 5 sorts after the word, indexes 0-4 are scanned;
            // if it sorts before, 5-9 are scanned; if it is equal, all of them are scanned from 0.
            // The result is -1 when the word is not found, and an empty list makes Entries[Mid]
            // throw.
            int LookFrom = 0, FoundFrom = -1, Mid = Entries.Count / 2, Num = Entries.Count;
            int Diff = Entries[Mid].Key.CompareTo(Word);
            if (Diff > 0)
            {
                LookFrom = 0;
                Num = Mid;
            }
            else if (Diff < 0)
            {
                LookFrom = Mid;
            }
            for (int i = LookFrom; i < Num && FoundFrom < 0; i++)
            {
                if (Entries[i].Key == Word)
                {
                    FoundFrom = i;
                }
            }
            return FoundFrom;
        }
        public ConcordanceSearchResult Search(string Search)
        {
            // The search is lowercased and split on non-word runs. "Lord" gives one piece and goes
            // to FindWord; "Lord God" or "lord's" gives two pieces and goes to FindPhrase with the
            // original text.
            string[] Word = Regex.Split(Search.ToLower().TrimEnd(), @"\W+");
            if (Word.Count() == 1)
            {
                return FindWord(Word[0]);
            }
            return FindPhrase(Search);
        }

        private ConcordanceSearchResult FindWord(string Word)
        {
            int EntrySection = this.getWordSection(Word);
            if (EntrySection >= 0)
            {
                ConcordanceSearchResult Result = new ConcordanceSearchResult(Word);

                // An empty list means the references have not been loaded yet. They are fetched
                // once and cached in the shared list.
                if (Entries[EntrySection].Entries.Count == 0)
                {
                    List<ConcordanceEntry> Entrs = LoadWordEntries(new KeyValuePair<Int64, String>(Entries[EntrySection].WordID,Word));
                    Entries[EntrySection].Entries.AddRange(Entrs.AsEnumerable());
                }
                
                List<ConcordanceEntry> CEs = Entries[EntrySection].Entries;
                foreach (ConcordanceEntry CE in CEs)
                {
                    // Rows are added empty and then filled. VerseText is left for
                    // BibleTranslation.Search to fill, and BookID goes into a string column.
                    Result.Result.Rows.Add();
                    DataRow row = Result.Result.Rows[Result.Result.Rows.Count - 1];
                    row.BeginEdit();
                    row["BibleTranslation"] = this._Translation;
                    row["BookID"] = CE.Book;
                    row["Book"] = CE.BookName;
                    row["Chapter"] = CE.Chapter;
                    row["Verse"] = CE.Verse;

                }
                Result.Result.AcceptChanges();
                return Result;
                
            }
            return new ConcordanceSearchResult(Word);
        }

        private ConcordanceSearchResult FindPhrase(string Phrase)
        {
            BibleBookList BKs = BibleBookList.getInstance;

            ConcordanceSearchResult Result = new ConcordanceSearchResult(Phrase);
            DB Con = new SQLite("Bible", "Bibles");
            // The translation is found by name inside the query, and the phrase is lowercased for
            // LIKE. SQLite's LIKE ignores ASCII case by default.
            string SQL = "SELECT BibleChapterVerse.ID, BibleChapterVerse.BibleID, BibleChapterVerse.BookID, BibleChapterVerse.Chapter, BibleChapterVerse.Verse, BibleBooks.BookName " +
                                            "FROM BibleChapterVerse LEFT JOIN BibleBooks ON (BibleBooks.ID = BibleChapterVerse.BookID) " +
                                            "WHERE BibleChapterVerse.BibleID = (SELECT ID FROM Bibles WHERE Translation = '" + _Translation.Replace("'", "''") + "') " +
                                            "AND VerseText LIKE '%" + Phrase.ToLower().Replace("'", "''") + "%'";

            DataTable Res = Con.Query(SQL);
            if (Res.Rows.Count > 0)
            {
                foreach (DataRow Row in Res.Rows)
                {
                    Result.Result.Rows.Add();
                    DataRow row = Result.Result.Rows[Result.Result.Rows.Count - 1];
                    row.BeginEdit();
                    row["BibleTranslation"] = this._Translation;
                    row["BookID"] = Row.Field<Int64>("BookID");
                    row["Book"] = Row.Field<string>("BookName");
                    row["Chapter"] = Row.Field<Int64>("Chapter");
                    row["Verse"] = Row.Field<Int64>("Verse");
                }
                Result.Result.AcceptChanges();
            }
            return Result;
        }
        #endregion
    }
    public class ConcordanceSectionComparer : IComparer<ConcordanceSection>
    {
        public int Compare(ConcordanceSection a, ConcordanceSection b)
        {
            // Returning 1 when b has an empty key, while "" sorts before other strings when a is
            // empty, puts sections with empty keys at the front.
            if (b.Key == string.Empty)
            {
                return 1;
            }
            else
            {
                return a.Key.CompareTo(b.Key);
            }
        }
    }
}
