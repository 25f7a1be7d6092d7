/*
 * Records one occurrence of a word: its Bible, book, chapter and verse. Only the Bible ID can
 * change after construction, and the book name is looked up from BibleBookList on each read.
 */
using System;

namespace CaldeVan.Data
{
    public class ConcordanceEntry
    {
        private Int64 _BibleID;
        private Int64 _BookID;
        private Int64 _Chapter;
        private Int64 _Verse;

        private BibleBookList Books;

        /// <summary>
        /// The parameter order is chapter, verse, Bible, book, which differs from the field order.
        /// LoadWordEntries passes 0 for the Bible and sets it afterwards.
        /// </summary>
        public ConcordanceEntry(Int64 Chapter, Int64 Verse, Int64 BibleID, Int64 BookID)
        {
            _BibleID = BibleID;
            _BookID = BookID;
            _Verse = Verse;
            _Chapter = Chapter;
            Books = BibleBookList.getInstance;
        }

        #region PROPERTIES
        public Int64 Bible { get { return _BibleID; } set { _BibleID = value; } }
        public Int64 Book { get { return _BookID; } }
        public Int64 Chapter { get { return _Chapter; } }
        public Int64 Verse { get { return _Verse; } }
        public string BookName { get { return BibleBookList.BookName(_BookID); } }
        #endregion
    }
}
