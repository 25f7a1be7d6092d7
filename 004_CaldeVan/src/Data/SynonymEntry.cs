/*
 * Represents one word-synonym pair, either loaded from a Synonym table row or created in code, and
 * produces the SQLite statements to store it.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CaldeVan.Data
{
    public class SynonymEntry
    {
        #region Private Fields

        private string _Word;
        private string _Synonym;
        /// <summary>
        /// Set true for pairs created in code and false for loaded ones.
        /// </summary>
        public bool isDirty;

        #endregion

        #region Public Properties

        public bool isNew { get; set; } //If True then it is a new word and needs to be added to database

        public SynonymEntry(string Word, string Synonym)
        {
            _Word = Word;
            _Synonym = Synonym;
            isNew = true;
            isDirty = true;
        }

        public SynonymEntry(DataRow row)
        {
            _Word = row.IsNull("Word") ? "" : row.Field<string>("Word");
            _Synonym = row.IsNull("Synonym") ? "" : row.Field<string>("Synonym");
            isNew = false;
            isDirty = false;
        }

        public string Word
        {
            get { return _Word; }
        }

        public string Synonym
        {
            get { return _Synonym; }
        }

        #endregion

        #region SaveCommand

        /// <summary>
        /// Returns no statements unless isNew is set; otherwise it returns two, one per direction,
        /// so pairing fast with quick also stores quick with fast. Values are right-trimmed with
        /// quotes doubled, and OR REPLACE with the table's UNIQUE pair keeps a repeated pair from
        /// failing.
        /// </summary>
        public List<string> SaveCommand()
        {
            List<string> theCommands = new List<string>();
            if (isNew)
            {
                theCommands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + _Word.TrimEnd().Replace("'", "''") + "','" + _Synonym.TrimEnd().Replace("'", "''") +"')");
                theCommands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + _Synonym.TrimEnd().Replace("'", "''") + "','" + _Word.TrimEnd().Replace("'", "''") + "')");
            }
            return theCommands;
        }
        #endregion

    }
}
