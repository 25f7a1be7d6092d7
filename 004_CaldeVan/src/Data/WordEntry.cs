/*
 * Holds one WordList word in memory, with flags for whether it has a dictionary definition and
 * whether it needs saving. An entry built from a string with ID 0 is new and dirty. An entry built
 * from a query row is new and dirty only when its ID is 0. SaveCommand turns an entry into an
 * INSERT or an ID-keyed UPDATE, and comparing by Word lets entry lists be sorted.
 */
namespace CaldeVan.Data
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Data;

    public class WordEntry : IComparable<WordEntry>
    {
        private long _ID;
        private bool _InDictionary;
        private string _Word;
        /// <summary>
        /// Public field that callers set after changing an entry; WordService emits save commands
        /// only for entries that have it set.
        /// </summary>
        public bool isDirty;
        private bool _isNew;

        public bool InDictionary
        {
            get { return _InDictionary; }
            set { _InDictionary = value;
            }
        }
        public string Word
        {
            get { return _Word; }
            set { _Word = value;}
        }
        public bool isNew
        {
            get { return _isNew; }
            set { _isNew = value;}
        }

        /// <summary>
        /// A non-zero ID leaves isNew and isDirty false, as for an entry already stored.
        /// </summary>
        public WordEntry(int ID, string theWord)
        {
            _ID = ID;
            _InDictionary = false;
            // Trailing whitespace is trimmed. Lookups in WordService normalise their argument the
            // same way, so "Grace " and "grace" match.
            _Word = theWord.TrimEnd().ToLower();
            if (_ID == 0)
            {
                _isNew = true;
                isDirty = true;
            }
        }

        public WordEntry(DataRow row)
        {
            _ID = row.IsNull("ID") ? 0 : row.Field<Int64>("ID");
            _Word = row.IsNull("Word") ? "" : row.Field<string>("Word");
            // A definition of only whitespace counts as none; Refresh supplies an empty string for
            // words that have no Dictionary row.
            _InDictionary = row.Field<string>("Definition").TrimEnd() != string.Empty;
            if (_ID == 0)
            {
                _isNew = true;
                isDirty = true;
            }
            else
            {
                _isNew = false;
                isDirty = false;
            }
        }

        public string SaveCommand()
        {
            StringBuilder strSQL = new StringBuilder();
            if (_isNew)
            {
                strSQL.Append("INSERT INTO WordList (Word,InDictionary) VALUES (");
                // Single quotes are doubled, so the word it's becomes 'it''s' inside the SQL
                // literal.
                strSQL.Append("'" + this.Word.TrimEnd().Replace("'","''") + "',");
                strSQL.Append(_InDictionary? "1)" : "0)");
            }
            else
            {
                strSQL.Append("UPDATE WordList SET Word = '" + this.Word.TrimEnd().Replace("'","''") + "',");
                strSQL.Append("InDictionary = ");
                strSQL.Append(_InDictionary? "1 " : "0 ");
                strSQL.Append("WHERE ID = " + _ID.ToString());
            }

            return strSQL.ToString();
        }

        public int CompareTo(WordEntry other)
        {
            return Word.CompareTo(other.Word);
        }

    }
}
