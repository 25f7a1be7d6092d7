/*
 * Describes one occurrence of a word in a concordance: the word plus Bible, book, chapter and
 * verse numbers, with the book's name looked up when it is read.
 */
using System;

namespace CaldeVan.Data
{
    public class VerseConcordanceEntry
    {
        #region Private Fields
        private BibleBookList Books;
        // Word NVARCHAR(255), Bible_ID,Book, Chapter, Verse Integer
        public Int64 BibleID { get; set; }
        public Int64 Book { get; set; }
        public Int64 Chapter { get; set; }
        public Int64 Verse { get; set; }
        public string Word { get; set; }
        public VerseConcordanceEntry(string newWord)
        {
            Word = newWord;
            Books = BibleBookList.getInstance;
        }

        #endregion
        /// <summary>
        /// Resolved on each read from the current Book number through the static BibleBookList
        /// lookup, so changing Book changes the name.
        /// </summary>
        public string BookName
        {
            get
            {
                return BibleBookList.BookName(Book);
            }
        }
    }
}
