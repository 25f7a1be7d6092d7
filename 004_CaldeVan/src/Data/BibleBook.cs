/*
 * Loads one book of one Bible translation from the Bibles SQLite database into chapters. It offers
 * the text as a whole book, as one chapter, or as a verse map, and can build a concordance of
 * where each word occurs. The constructor runs the query at once and fills Chapters only when rows
 * exist, so for a book with no verses Chapters stays null. ReadBook builds its text on the first
 * call and then caches it. Books compare by book ID, so sorting follows the numbering in
 * BibleBookList.
 */
using DBAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using System.Transactions;


namespace CaldeVan.Data
{
    public class BibleBook : IComparable<BibleBook>
    {
        private long _BibleID;
        private long _BookID;
        private string _BookName;
        /// <summary>
        /// Cache filled by the first ReadBook call.
        /// </summary>
        private StringBuilder Text;
        public Dictionary<Int64, BookChapter> Chapters;
        private string _BibleTranslation;
        private BibleBookList Books;

        public BibleBook(long BibleID, long BookID, string BibleTranslation)
        {
            _BibleID = BibleID;
            _BookID = BookID;
            _BibleTranslation = BibleTranslation;

            // Fetching the singleton loads the book-name table before Name calls the static
            // BookName.
            Books = BibleBookList.getInstance;
            LoadBook();
        }

        private void LoadBook()
        {
            DB db = new SQLite("Bible", "Bibles");
            // Sorting by chapter and then verse lets the loop open a chapter whenever the chapter
            // number changes. For example, rows (1,1), (1,2), (2,1) give chapters 1 and 2.
            var dt = db.Query("SELECT Chapter, Verse, VerseText FROM BibleChapterVerse WHERE BibleID = " + _BibleID.ToString() + " AND BookID = " + _BookID.ToString() + " ORDER BY Chapter, Verse");
            if (dt.Rows.Count > 0)
            {
                Chapters = new Dictionary<long,BookChapter>();
                long curChapter = 0;
                BookChapter chapter = new BookChapter();

                foreach (DataRow row in dt.Rows)
                {
                    if (curChapter != row.Field<Int64>("Chapter"))
                    {
                        chapter = new BookChapter();
                        curChapter = row.Field<Int64>("Chapter");
                        chapter.Chapter = curChapter;
                        Chapters.Add(curChapter, chapter);
                    }
                    Int64 vNum = row.Field<Int64>("Verse");
                    String vString = row.Field<String>("VerseText");
                    
                    chapter.AddVerse(vNum, vString);
                }
            }
        }

        public string Name
        {
            get { return BibleBookList.BookName(_BookID); }
        }

        public string ReadBook()
        {
            //Read Book
            if (Text == null)
            {
                // Built only on the first call, so later calls return the same text even if
                // Chapters has changed since.
                Text = new StringBuilder();
                foreach (var chapter in Chapters)
                {
                    // Each chapter is written as a Chapter N heading, then its text, then a blank
                    // line.
                    Text.AppendLine("Chapter " + chapter.Key);
                    Text.AppendLine(chapter.Value.Read());
                    Text.AppendLine("");
                }
            }

            return Text.ToString();
        }

        public string BibleTranslation { get { return _BibleTranslation; } }
        public string ReadChapter(Int64 Chapter)
        {
            if (Chapters.ContainsKey(Chapter))
            {
                return Chapters[Chapter].Read();
            }

            return "";
        }
        /// <summary>
        /// An unknown chapter gives a new empty map.
        /// </summary>
        public Dictionary<Int64, String> ListChapter(Int64 Chapter)
        {
            if (Chapters.ContainsKey(Chapter))
            {
                return Chapters[Chapter].Verses;
            }

            return new Dictionary<Int64, String>();
        }

        /// <summary>
        /// Maps each word to one ConcordanceEntry per item from the chapter's WordList, each entry
        /// carrying chapter, verse, Bible ID and book ID.
        /// </summary>
        public Dictionary<string, List<ConcordanceEntry>> GetConcordanceEntries()
        {
            var entries = new Dictionary<string, List<ConcordanceEntry>>();
            foreach (var chpt in Chapters)
            {
                var verseList = new List<VerseConcordanceEntry>();
                var chapterWords = chpt.Value.WordList();
                // Each iteration writes only its own word object, so setting the IDs in parallel
                // touches no shared state.
                Parallel.ForEach(chapterWords, word =>
                {
                    word.BibleID = _BibleID;
                    word.Book = _BookID;
                });

                verseList.AddRange(chapterWords);

                foreach (var word in verseList)
                {
                    if (!entries.ContainsKey(word.Word))
                    {
                        entries.Add(word.Word, new List<ConcordanceEntry>());
                    }
                    var newEntry = new ConcordanceEntry(chpt.Key, word.Verse, _BibleID, _BookID);

                    entries[word.Word].Add(newEntry);
                }
            }
            return entries;
        }

        /// <summary>
        /// A null other sorts before any book. Otherwise books are ordered by ascending ID, so ID 1
        /// comes before ID 40.
        /// </summary>
        public int CompareTo(BibleBook other)
        {
            if (other == null)
                return 1;

            return this._BookID.CompareTo(other._BookID);
        }

    }
}
