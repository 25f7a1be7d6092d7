/*
 * Keeps an in-memory cache of every row of the Dictionary table in a SQLite database, keyed by
 * word, behind a lazily created single instance. The private constructor opens the database,
 * creates the table if needed and loads it through Refresh. The cache, the database handle and the
 * InDatabase list of loaded words are all static, so getInstance must run before the static
 * methods are used. Entries added later stay only in memory until SaveWords or a later Refresh
 * writes those whose word was not loaded from the database.
 */
using System;
using System.Data;
using System.Linq;
using DBAccess;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace CaldeVan.Data
{
    public class DictionaryService
    {
        #region private fields

        private static volatile DictionaryService _instance;
        private static Dictionary<string,DictionaryEntry> _DictionaryWords;
        private static DB DBase;
        private static List<string> InDatabase;

        #endregion

        #region Constructors

        private DictionaryService()
        {
            DBase = new SQLite("Bible", "Dictionary");
            InDatabase = new List<string>();
            CheckTables();
            Refresh();
        }
        private static object syncRoot = new Object();
        /// <summary>
        /// The lock makes concurrent first calls build only one instance; the constructor assigns
        /// the static fields, so they stay null until this has run once.
        /// </summary>
        public static DictionaryService getInstance
        {
            get
            {
                lock (syncRoot)
                {
                    if (_instance == null)
                        _instance = new DictionaryService();
                }

                return _instance;
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Pending words are saved before the cache is replaced, so a refresh does not drop unsaved
        /// additions. Rows become entries in parallel through a concurrent queue, then are added to
        /// the Dictionary on one thread because Dictionary does not support concurrent writes.
        /// </summary>
        public static void Refresh()
        {
            if (_DictionaryWords!=null)
                SaveWords();
            _DictionaryWords = new Dictionary<string, DictionaryEntry>();
            DataTable _Dictionary = DBase.Query("SELECT * FROM Dictionary");
            if (_Dictionary.Rows.Count > 0)
            {
                ConcurrentQueue<DictionaryEntry> theEntries = new ConcurrentQueue<DictionaryEntry>();
                Parallel.ForEach(_Dictionary.AsEnumerable(), row =>
                {
                    theEntries.Enqueue(new DictionaryEntry(row));
                });
                foreach (DictionaryEntry w in theEntries)
                {
                    _DictionaryWords.Add(w.Word, w);
                }
                InDatabase.AddRange(_DictionaryWords.Keys.ToList().AsEnumerable());
            }
        }

        private static void CheckTables()
        {
            if (!DBase.TableExists("Dictionary"))
            {
                string TBLCommand = "CREATE TABLE Dictionary (Word NVARCHAR(255) PRIMARY KEY, Dictionary NVARCHAR(255), Definition TEXT, PartofSpeech NVARCHAR(255))";
                DBase.executeDBCommand(TBLCommand);
            }
        }
        /// <summary>
        /// Queues a SaveCommand for each cached entry whose word is not in InDatabase and runs them
        /// as one batch; returns the batch result, or true without touching the database when there
        /// is nothing to write.
        /// </summary>
        public static bool SaveWords()
        {
            Queue<string> TheInsertStatements = new Queue<string>();
            foreach (DictionaryEntry entry in _DictionaryWords.Values)
            {
                if (!InDatabase.Contains(entry.Word))
                {
                    TheInsertStatements.Enqueue(entry.SaveCommand());
                }
            }
            if (TheInsertStatements.Count > 0)
                return DBase.executeBatch(TheInsertStatements);
            else
                return true;
        }

        /// <summary>
        /// Returns a List of All Words stored in the Database Dictionary Tables
        /// </summary>
        public static List<DictionaryEntry> Dictionary()
        {
            return _DictionaryWords.Values.ToList();
        }

        /// <summary>
        /// Checks the list of words loaded from the database, not the cache, so a word added only
        /// through AddEntry reports false.
        /// </summary>
        public static bool Exists(string FindWord)
        {
            return InDatabase.IndexOf(FindWord) > -1;
        }
      
        public void AddEntry(DictionaryEntry newEntry)
        {
            if (!_DictionaryWords.ContainsKey(newEntry.Word))
            {
                try
                {
                    _DictionaryWords.Add(newEntry.Word, newEntry);
                }
                catch
                {

                }
            }
        }
      
        /// <summary>
        /// Matches only keys equal to the argument after right-trimming and lower-casing, so "Aaron
        /// " looks up "aaron". Returns that entry's definition, or an empty string when no key
        /// matches.
        /// </summary>
        public string Definition(string FindWord)
        {
            var searchResult = (from word in _DictionaryWords
                where word.Key == FindWord.TrimEnd().ToLower()
                select word.Value.Definition).Take(1);

            return (searchResult.Any()) ? searchResult.ToArray()[0]:string.Empty;
         }
        #endregion

    }


}
