/*
 * Keeps every antonym pair from the Dictionary SQLite database in a static map keyed by word, and
 * writes back entries added in memory. The first access to getInstance creates the table and index
 * if they are missing, then loads the rows. The other lookups are static and read the shared map,
 * so the instance must exist before they are called. Refresh saves pending new entries before it
 * reloads, so entries added with AddEntry survive a reload.
 */
using DBAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;

namespace CaldeVan.Data
{
    public class AntonymService
    {
        //Singleton instance
        private static volatile AntonymService _instance;
        private static object syncRoot = new Object();
        /// <summary>
        /// Word to its entries; null until the constructor runs its first Refresh.
        /// </summary>
        private static Dictionary<string, List<AntonymEntry>> _AntonymWords;

        private static DB DBase;
        private static List<string> InDatabase;

        #region constructor
        private AntonymService()
        {
            DBase = new SQLite("Bible", "Dictionary");
            InDatabase = new List<string>();

            CheckTables();
            Refresh();
        }

        /// <summary>
        /// The lock is taken on every call, so only one thread can run the constructor, which opens
        /// the database, checks the table and loads all rows.
        /// </summary>
        public static AntonymService getInstance
        {
            get
            {
                lock (syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new AntonymService();
                    }
                }

                return _instance;
            }
        }
        #endregion

        public static void Refresh()
        {
            if (_AntonymWords != null)
            {
                SaveWords();
            }

            _AntonymWords = new Dictionary<string, List<AntonymEntry>>();
            // The rows come sorted by Word, and the grouping below relies on that: each run of
            // equal words becomes one list. For example, rows (big, small), (big, tiny), (cold,
            // hot) give two keys, with two entries under big.
            var antonyms = DBase.Query("SELECT * FROM Antonym ORDER BY Word");
            if (antonyms.Rows.Count > 0)
            {
                var curWord = "";
                List<AntonymEntry> theAntonyms = new List<AntonymEntry>();
                foreach (DataRow row in antonyms.Rows)
                {
                    if (curWord != row.Field<String>("Word"))
                    {
                        curWord = row.Field<String>("Word");
                        theAntonyms = new List<AntonymEntry>();
                        _AntonymWords.Add(curWord, theAntonyms);
                    }
                    theAntonyms.Add(new AntonymEntry(row));
                }
            }
        }
        /// <summary>
        /// With no words loaded it returns a one-item list holding an empty string, not an empty
        /// list.
        /// </summary>
        public static List<string> AntonymWordList()
        {
            if (_AntonymWords.Keys.Count > 0)
            {
                return _AntonymWords.Keys.ToList();
            }

            return new List<string> { "" };
        }

        private static void CheckTables()
        {
            if (!DBase.TableExists("Antonym"))
            {
                // UNIQUE(Word, Antonym) makes the INSERT OR REPLACE statements from saving
                // overwrite an existing pair instead of adding a second row.
                string SQL = "CREATE TABLE Antonym (Word NVARCHAR(255), Antonym NVARCHAR(255), UNIQUE (Word, Antonym))";
                if (DBase.executeDBCommand(SQL))
                {
                    // The index is created only when the table creation reports success.
                    DBase.executeDBCommand("CREATE INDEX IX_Antonym ON [Antonym](Word ASC)");
                }
            }
        }
        /// <summary>
        /// Only new entries add statements, so loaded words write nothing. The batch runs only when
        /// something is queued, and once it succeeds the entries are no longer new. The result is
        /// always true.
        /// </summary>
        public static bool SaveWords()
        {
            var insertQ = new Queue<string>();
            foreach (var word in _AntonymWords)
            {
                foreach (var item in word.Value)
                {
                    var insertStats = item.SaveCommand();
                    foreach (var q in insertStats)
                    {
                        insertQ.Enqueue(q);
                    }
                }
            }
            //Do the actual saving
            if (insertQ.Count > 0)
            {
                // If the batch fails, the entries stay new and are queued again on the next save.
                if (DBase.executeBatch(insertQ, false))
                {
                    foreach (var word in _AntonymWords) word.Value.ForEach(item => item.isNew = false);
                }
            }
            return true;
        }

        /// <summary>
        /// Exact key match with the default comparer, so Hot and hot count as different words.
        /// </summary>
        public static bool Exists(string FindWord)
        {
            return _AntonymWords.ContainsKey(FindWord);
        }

        /// <summary>
        /// The entry is stored only under its own Word. The reverse direction shows in memory only
        /// after SaveWords writes both rows and a Refresh reloads them.
        /// </summary>
        public void AddEntry(AntonymEntry newEntry)
        {
            if (!(_AntonymWords.ContainsKey(newEntry.Word)))
            {
                _AntonymWords.Add(newEntry.Word, new List<AntonymEntry> { newEntry });
            }
            else
            {
                _AntonymWords[newEntry.Word].Add(newEntry);
            }
        }
        /// <summary>
        /// Antonyms come back HTML-decoded, so a stored &amp;amp; returns as &amp;. An unknown
        /// word, or a word with no entries, gives a new empty list.
        /// </summary>
        public static List<string> Antonyms(string FindWord)
        {
            if (_AntonymWords.ContainsKey(FindWord))
            {
                var found = _AntonymWords[FindWord];

                var thelist = found.Select(s => s.Antonym).ToList();
                if (thelist.Any())
                {
                    var final = new List<string>();

                    foreach (var item in thelist)
                    {
                        final.Add(WebUtility.HtmlDecode(item));
                    }

                    return final;
                }

                return new List<string>();
            }

            return new List<string>();
        }
    }
}
