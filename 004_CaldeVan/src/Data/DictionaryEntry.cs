/*
 * Holds one dictionary word with its source dictionary, definition and part of speech, built
 * either in code or from a database row, and turns itself into a SQLite insert statement. The two
 * constructors set the isNew and isDirty flags in opposite ways, and SaveCommand relies on isNew
 * to decide whether any SQL is produced.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CaldeVan.Data
{
    public class DictionaryEntry
    {
        #region Private Fields

        private string _Word;
        private string _DictionaryName;
        private string _Definition;
        private string _PartofSpeech;
        /// <summary>
        /// Set true by the in-code constructor and false by the row constructor.
        /// </summary>
        public bool isDirty;

        #endregion

        #region Public Properties

        public bool isNew { get; set; } //If True then it is a new word and needs to be added to database

        public DictionaryEntry(string theWord, string theDictionary, string theDefinition, string PartofSpeech = "")
        {
            _Word = theWord;
            _DictionaryName = theDictionary;
            _Definition = theDefinition;
            _PartofSpeech = PartofSpeech;
            isNew = true;
            isDirty = true;
        }

        public DictionaryEntry(DataRow row)
        {
            // A column holding DBNull becomes an empty string, so the properties and SaveCommand
            // never get null from a loaded row.
            _Word = row.IsNull("Word") ? "" : row.Field<string>("Word");
            _DictionaryName = row.IsNull("Dictionary") ? "" : row.Field<string>("Dictionary");
            _Definition = row.IsNull("Definition") ? "" : row.Field<string>("Definition");
            _PartofSpeech = row.IsNull("PartofSpeech") ? "" : row.Field<string>("PartofSpeech");
            isNew = false;
            isDirty = false;
        }

        public string Word
        {
            get { return _Word; }
        }

        public string Dictionary
        {
            get { return _DictionaryName; }
        }

        public string PartofSpeech
        {
            get { return _PartofSpeech; }
        }

        public string Definition
        {
            get { return _Definition; }
        }

        #endregion

        #region SaveCommand

        /// <summary>
        /// Returns an empty string when isNew is false. Each value is right-trimmed and its single
        /// quotes doubled, so O'Brien is written as 'O''Brien'. OR REPLACE overwrites any existing
        /// row with the same Word, which is the table's primary key. A null field passed to the
        /// first constructor makes TrimEnd throw.
        /// </summary>
        public string SaveCommand()
        {
            if (isNew)//will update records that already exist
            {
                return "INSERT OR REPLACE INTO Dictionary (Word,Dictionary,Definition,PartofSpeech) VALUES ('" + _Word.TrimEnd().Replace("'", "''") + "','" + _DictionaryName.TrimEnd().Replace("'", "''") + "','" + _Definition.TrimEnd().Replace("'", "''") +"','" + _PartofSpeech.TrimEnd().Replace("'", "''") + "')";
            }
            return "";
        }
        #endregion

    }

}
