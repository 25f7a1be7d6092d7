/*
 * Caches the Synonym table of the shared SQLite database as a map from each word to its list of
 * SynonymEntry pairs, behind a lazily created single instance. As in DictionaryService, the
 * constructor opens the database, creates the table and index if absent and loads the rows, and
 * the static members depend on getInstance having run first. New pairs enter the map through
 * AddEntry and reach the database when SaveWords or Refresh runs, after which they are marked as
 * no longer new.
 */
using System;
using System.Data;
using System.Linq;
using DBAccess;
using System.Collections.Generic;

namespace CaldeVan.Data
{
    public class SynonymService
    {
        #region private fields

        private static volatile SynonymService _instance;
        private static Dictionary<string, List<SynonymEntry>> _SynonymWords;
        private static DB DBase;
        private static List<string> InDatabase;

        #endregion

        #region Constructors

        private SynonymService()
        {
            DBase = new SQLite("Bible", "Dictionary");
            InDatabase = new List<string>();
            CheckTables();
            Refresh();
        }
        private static object syncRoot = new Object();
        public static SynonymService getInstance
        {
            get
            {
                lock (syncRoot)
                {
                    if (_instance == null)
                        _instance = new SynonymService();
                }

                return _instance;
            }
        }
        #endregion

        #region Methods


        /// <summary>
        /// Saves pending pairs first, then rebuilds the map. ORDER BY Word groups the rows so that
        /// a new list starts only when Word changes: rows (a,b), (a,c), (b,a) give a -&gt; [b,c]
        /// and b -&gt; [a]. Without the ordering, a word seen again after another word would hit
        /// Add with a duplicate key and throw.
        /// </summary>
        public static void Refresh()
        {
            if (_SynonymWords != null)
                SaveWords();
            _SynonymWords = new Dictionary<string, List<SynonymEntry>>();
            DataTable _Dictionary = DBase.Query("SELECT * FROM Synonym ORDER BY Word");
            if (_Dictionary.Rows.Count > 0)
            {
                string currentWord = "";
                List<SynonymEntry> theSynonyms = new List<SynonymEntry>();
                foreach (DataRow row in _Dictionary.Rows)
                {
                    if (currentWord != row.Field<string>("Word"))
                    {
                        currentWord = row.Field<string>("Word");
                        theSynonyms = new List<SynonymEntry>();
                        _SynonymWords.Add(currentWord, theSynonyms);
                    }
                    theSynonyms.Add(new SynonymEntry(row));
                }

            }
        }

        /// <summary>
        /// Never returns an empty list: with no words it returns a list holding one empty string.
        /// </summary>
        public static List<string> SynonymWordList()
        {
            if (_SynonymWords.Keys.Count>0)
                return _SynonymWords.Keys.ToList();
            else
                return new List<string> { "" };
        }

        /// <summary>
        /// The index on Word is created only when creating the table succeeds.
        /// </summary>
        private static void CheckTables()
        {
            if (!DBase.TableExists("Synonym"))
            {
                string TBLCommand = "CREATE TABLE Synonym (Word NVARCHAR(255), Synonym NVARCHAR(255), UNIQUE (Word, Synonym))";
                if (DBase.executeDBCommand(TBLCommand))
                {
                    DBase.executeDBCommand("CREATE INDEX IX_Synonym ON [Synonym](Word ASC)");
                }
            }
        }
        /// <summary>
        /// Runs every new pair's statements as one batch. All entries are marked as no longer new
        /// only if the batch succeeds, so a failed batch is sent again on the next save. Returns
        /// true in every case.
        /// </summary>
        public static bool SaveWords()
        {
            Queue<string> TheInsertStatements = new Queue<string>();
            List<string> CurrentList;
            foreach (KeyValuePair<string, List<SynonymEntry>> Entry in _SynonymWords)
            {
                 foreach (SynonymEntry Item in Entry.Value)
                 {
                     CurrentList = Item.SaveCommand();
                     foreach (string Statement in CurrentList)
                     {
                         TheInsertStatements.Enqueue(Statement);
                     }
                 }
            }
            if (TheInsertStatements.Count > 0)
            {
                if (DBase.executeBatch(TheInsertStatements))
                {
                    foreach (KeyValuePair<string, List<SynonymEntry>> Entry in _SynonymWords) Entry.Value.ForEach(Item => Item.isNew = false);
                }
            }
            return true;
        }
      
        public static bool Exists(string FindWord)
        {
            return _SynonymWords.ContainsKey(FindWord);
        }
      
        /// <summary>
        /// Appends the pair to the list under its Word, starting a new list for an unseen word.
        /// Only the Word key is indexed, so the reverse direction appears in Synonyms only after a
        /// save and a Refresh.
        /// </summary>
        public void AddEntry(SynonymEntry newEntry)
        {
            if (!_SynonymWords.ContainsKey(newEntry.Word))
            {
                string theWord = newEntry.Word;
                List<SynonymEntry> Synonyms = new List<SynonymEntry>();
                Synonyms.Add(newEntry);
                _SynonymWords.Add(theWord,Synonyms);
            }
            else
            {
                _SynonymWords[newEntry.Word].Add(newEntry);
            }
        }
      
        /// <summary>
        /// Returns the synonyms under the exact key with HTML entities decoded, so &amp;amp;
        /// becomes &amp;, or an empty list when the word is unknown.
        /// </summary>
        public static List<string> Synonyms(string FindWord)
        {
            if (_SynonymWords.ContainsKey(FindWord))
            {
                List<SynonymEntry> Entries = _SynonymWords[FindWord];
                List<string> tempSyn = Entries.Select(s => s.Synonym).ToList();
                if (tempSyn.Any())
                {
                    List<string> result = new List<string>();
                    foreach (string syn in tempSyn)
                    {
                        result.Add(System.Net.WebUtility.HtmlDecode(syn));
                    }
                    return result;
                }
                else
                    return new List<string>();
            }
            else
                return new List<string>(); 
         }
        #endregion

    }

}
