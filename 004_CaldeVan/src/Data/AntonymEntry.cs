/*
 * Holds one word and antonym pair and turns a pair not yet stored into SQL. Pairs built from
 * values start as new, while pairs built from a database row start as stored. For a new pair,
 * saving gives one statement for each direction, so a lookup of either word finds the other.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace CaldeVan.Data
{
	public class AntonymEntry
	{
		private string _Word;
		private string _Antonym;
        public bool isNew { get; set; }
        public bool isDirty;

        public AntonymEntry(string Word, string Antonym)
        {
            _Word = Word;
            _Antonym = Antonym;
			this.isNew = true;
			this.isDirty = true;
        }

        public AntonymEntry(DataRow row)
        {
            // A null Word or Antonym column loads as an empty string, so the getters return no
            // null for loaded rows.
            _Word = row.IsNull("Word") ? "" : row.Field<String>("Word");
			_Antonym = row.IsNull("Antonym") ? "" : row.Field<String>("Antonym");
			this.isNew = false;
			this.isDirty = false;
        }

        public string Word
        {
            get { return _Word; }
        }
        public string Antonym
        {
            get { return _Antonym; }
        }

        /// <summary>
        /// Returns an empty list unless the entry is new. Each value has trailing spaces trimmed
        /// and single quotes doubled, so it's becomes 'it''s'.
        /// </summary>
        public List<string> SaveCommand()
        {
            var theCommands = new List<string>();
            if (this.isNew)
            {
                theCommands.Add("INSERT OR REPLACE INTO Antonym (Word,Antonym) VALUES ('" + _Word.TrimEnd().Replace("'", "''") + "','" + _Antonym.TrimEnd().Replace("'", "''") + "')");
                theCommands.Add("INSERT OR REPLACE INTO Antonym (Word,Antonym) VALUES ('" + _Antonym.TrimEnd().Replace("'", "''") + "','" + _Word.TrimEnd().Replace("'", "''") + "')");
            }
            return theCommands;
        }
	}
}
