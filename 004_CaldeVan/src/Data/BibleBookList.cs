/*
 * Holds the table of book IDs and names, loaded once from the BibleBooks table of the Bibles
 * SQLite database. If that table has no rows, the constructor fills in 66 books, numbered 1 to 66
 * from Genesis to Revelation, and writes them back, so later runs load them from the database.
 * getInstance must run before the static members, which read the shared dictionary, the name list
 * and HighBookID. AddBook assigns the next ID after the highest and updates memory and the
 * database together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBAccess;
using System.Data;

namespace CaldeVan.Data
{
    public class BibleBookList
    {
        private static volatile BibleBookList _instance;
        private static object syncRoot = new Object();
        /// <summary>
        /// Sorted by ID, so Keys.Last is the highest ID and BookNames follows ID order.
        /// </summary>
        private static SortedDictionary<Int64, String> _Books;
        private static List<string> BookNames;
        /// <summary>
        /// Highest ID in use; AddBook takes the value one above it.
        /// </summary>
        private static long HighBookID;

        #region constructor
        private BibleBookList()
        {
            HighBookID = 0;
            var db = new SQLite("Bible", "Bibles");
            var books = db.Query("SELECT * FROM BibleBooks");
            _Books = new SortedDictionary<Int64, String>();
            if (books.Rows.Count > 0)
            {
                foreach (DataRow row in books.Rows)
                {
                    _Books.Add(row.Field<Int64>("ID"), row.Field<String>("BookName"));
                }
                // Because the dictionary is sorted, the last key is the largest ID, for example 66
                // for the standard set.
                HighBookID = _Books.Keys.Last();
            }
            else
            {
                //Setup all the books of the Bible
                _Books.Add(1, "Genesis");
                _Books.Add(2, "Exodus");
                _Books.Add(3, "Leviticus");
                _Books.Add(4, "Numbers");
                _Books.Add(5, "Deuteronomy");
                _Books.Add(6, "Joshua");
                _Books.Add(7, "Judges");
                _Books.Add(8, "Ruth");
                _Books.Add(9, "1 Samuel");
                _Books.Add(10, "2 Samuel");
                _Books.Add(11, "1 Kings");
                _Books.Add(12, "2 Kings");
                _Books.Add(13, "1 Chronicles");
                _Books.Add(14, "2 Chronicles");
                _Books.Add(15, "Ezra");
                _Books.Add(16, "Nehemiah");
                _Books.Add(17, "Esther");
                _Books.Add(18, "Job");
                _Books.Add(19, "Psalms");
                _Books.Add(20, "Proverbs");
                _Books.Add(21, "Ecclesiastes");
                _Books.Add(22, "Song of Solomon");
                _Books.Add(23, "Isaiah");
                _Books.Add(24, "Jeremiah");
                _Books.Add(25, "Lamentations");
                _Books.Add(26, "Ezekiel");
                _Books.Add(27, "Daniel");
                _Books.Add(28, "Hosea");
                _Books.Add(29, "Joel");
                _Books.Add(30, "Amos");
                _Books.Add(31, "Obadiah");
                _Books.Add(32, "Jonah");
                _Books.Add(33, "Micah");
                _Books.Add(34, "Nahum");
                _Books.Add(35, "Habakkuk");
                _Books.Add(36, "Zephaniah");
                _Books.Add(37, "Haggai");
                _Books.Add(38, "Zechariah");
                _Books.Add(39, "Malachi");
                _Books.Add(40, "Matthew");
                _Books.Add(41, "Mark");
                _Books.Add(42, "Luke");
                _Books.Add(43, "John");
                _Books.Add(44, "Acts");
                _Books.Add(45, "Romans");
                _Books.Add(46, "1 Corinthians");
                _Books.Add(47, "2 Corinthians");
                _Books.Add(48, "Galatians");
                _Books.Add(49, "Ephesians");
                _Books.Add(50, "Philippians");
                _Books.Add(51, "Colossians");
                _Books.Add(52, "1 Thessalonians");
                _Books.Add(53, "2 Thessalonians");
                _Books.Add(54, "1 Timothy");
                _Books.Add(55, "2 Timothy");
                _Books.Add(56, "Titus");
                _Books.Add(57, "Philemon");
                _Books.Add(58, "Hebrews");
                _Books.Add(59, "James");
                _Books.Add(60, "1 Peter");
                _Books.Add(61, "2 Peter");
                _Books.Add(62, "1 John");
                _Books.Add(63, "2 John");
                _Books.Add(64, "3 John");
                _Books.Add(65, "Jude");
                _Books.Add(66, "Revelation");
                HighBookID = _Books.Keys.Last();


                var inserts = new Queue<string>();

                foreach (var book in _Books)
                {
                    // Book names have single quotes doubled before they are placed in the
                    // statement.
                    inserts.Enqueue("INSERT INTO BibleBooks (ID, BookName) VALUES (" + book.Key + ",'" + book.Value.Replace("'", "''") + "')");
                }

                // The in-memory table is filled whether or not this batch succeeds.
                db.executeBatch(inserts, false);
            }

            BookNames = new List<string>();
            BookNames.AddRange(_Books.Values.AsEnumerable());
        }

        /// <summary>
        /// With the volatile field, the lock is taken only while no instance exists, and a second
        /// null check inside the lock stops two threads from both constructing one.
        /// </summary>
        public static BibleBookList getInstance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new BibleBookList();
                        }
                    }
                }

                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// An unknown ID gives an empty string.
        /// </summary>
        public static string BookName(long BookNumber)
        {
            if (_Books.ContainsKey(BookNumber))
                return _Books[BookNumber];
            return "";
        }

        /// <summary>
        /// Returns the shared list itself, so books added later by AddBook also appear in lists
        /// already handed out.
        /// </summary>
        public static List<string> BookList()
        {
            return BookNames;
        }

        public static SortedDictionary<long, string> BibleBooks
        {
            get { return _Books; }
        }

        /// <summary>
        /// After the standard 66 books, the first added book gets ID 67. Memory is updated before
        /// the database insert runs.
        /// </summary>
        public static long AddBook(string BookName)
        {
            HighBookID++;
            _Books.Add(HighBookID, BookName);
            BookNames.Add(BookName);

            var db = new SQLite("Bible", "Bibles");
            db.executeDBCommand("INSERT INTO BibleBooks (ID, BookName) VALUES (" + HighBookID.ToString() + ",'" + BookName.Replace("'", "''") + "')");

            return HighBookID;
        }

        /// <summary>
        /// Exact, case-sensitive match, found by scanning the names.
        /// </summary>
        public static bool Exists(string Find)
        {
            return _Books.ContainsValue(Find);
        }

        /// <summary>
        /// Returns the lowest ID carrying that name, since the dictionary is sorted, or -1 when no
        /// book has it.
        /// </summary>
        public static long BookID(string BookName)
        {
            if (_Books.ContainsValue(BookName))
            {
                return _Books.Where(book => book.Value == BookName).Select(book => book.Key).Take(1).ToArray()[0];
            }

            return -1;
        }
    }
}
