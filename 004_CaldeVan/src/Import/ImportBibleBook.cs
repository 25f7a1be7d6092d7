/*
 * Collects one book's verses in memory as rows of chapter, verse and text, then turns them into
 * SQL INSERT statements. AddVerse stamps each row with the current chapter counter, so callers
 * must call IncChapter before adding each chapter's verses. SaveCommands then yields one statement
 * per row, in the order the rows were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace CaldeVan.Import {
    public class ImportBibleBook {
        private string _Name = null;
        /// <summary>
        /// Starts at zero, so any verse added before the first IncChapter is stored as chapter 0.
        /// </summary>
        private int _ChapterCount = 0;
        private DataTable _Content = null;

        public ImportBibleBook(string BookName) {
            _Name = BookName;
            _Content = new DataTable(_Name);
            _Content.Columns.Add("Chapter", Type.GetType("System.Int32"));
            _Content.Columns.Add("Verse", Type.GetType("System.Int32"));
            _Content.Columns.Add("Text", Type.GetType("System.String"));
        }

        public string Name {
            get {
                return _Name;
            }
        }

        public void IncChapter() {
            _ChapterCount++;
        }

        public void AddVerse(int Verse, string Content) {
            _Content.Rows.Add( new object[] { _ChapterCount, Verse, Content} );
            // AcceptChanges marks the new row unchanged right away, so the table never holds
            // pending row states.
            _Content.AcceptChanges();
        }

        public DataTable BookContent() {
            return _Content;
        }

        public Queue<string> SaveCommands(int BibleID, int BookID) {
            Queue<string> Commands = new Queue<string>();
            StringBuilder cmd;

            foreach (DataRow row in _Content.Rows) {
                cmd = new StringBuilder();
                cmd.Append("INSERT INTO BibleChapterVerse (BibleID, BookID, Chapter, Verse, VerseText) VALUES (");
                cmd.Append(BibleID.ToString() + ",");
                cmd.Append(BookID.ToString() + ",");
                cmd.Append(row.Field<Int32>("Chapter").ToString() + ",");
                cmd.Append(row.Field<Int32>("Verse").ToString() + ",");
                // Single quotes are doubled so that the text stays inside the SQL string literal;
                // for example, it's becomes 'it''s'.
                cmd.Append("'" + row.Field<String>("Text").ToString().Replace("'", "''") + "')");

                Commands.Enqueue(cmd.ToString());
            }

            return Commands;
        }
    }
}
