/*
 * Keeps a process-wide list of WordEntry objects loaded from WordList, joined to Dictionary to
 * tell which words have definitions. It also coordinates filling the dictionary and thesaurus from
 * web lookups or a file read through Eastons. The private constructor runs on the first access to
 * getInstance and opens the database, ensures WordList exists and loads the list. The static
 * members use DBase and _Words, so getInstance must be touched first. Update methods queue results
 * from parallel lookups, pass them to the dictionary, synonym and antonym services, mark or add
 * entries, save the dirty ones and reload.
 */
namespace CaldeVan.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using DBAccess;
    using System.Collections.Concurrent;
    using System.Windows.Forms;
    using System.Threading.Tasks;
    using DevExpress.XtraEditors;
    using System.Data;

    public class WordService
    {
        private static volatile WordService _instance;
        private static object syncRoot = new Object();
        /// <summary>
        /// Shared by all callers. Refresh replaces it wholesale while AddWord appends to the end,
        /// so alphabetical order holds only until the next AddWord, and positions from Index stay
        /// valid only until the next Refresh.
        /// </summary>
        private static List<WordEntry> _Words;
        private static DB DBase;

        public delegate void ThesaurusUpdateEventHandler(object sender, StatusMessage fe);
        public event ThesaurusUpdateEventHandler NotifyThesaurusUpdated;
        public delegate void DictionaryUpdateEventHandler(object sender, StatusMessage fe);
        public event DictionaryUpdateEventHandler NotifyDictionaryUpdated;
        
        /// <summary>
        /// Does nothing when no handler is subscribed; handlers run on the calling thread before
        /// this returns.
        /// </summary>
        private void NotifyThesaurusUpdate(string Message)
        {
            if (NotifyThesaurusUpdated!= null)
            {
                NotifyThesaurusUpdated(this, new StatusMessage(Message));
            }
        }
        private void NotifyDictionaryUpdate(string Message)
        {
            if (NotifyDictionaryUpdated!= null)
            {
                NotifyDictionaryUpdated(this, new StatusMessage(Message));
            }
        }

        private WordService()
        {
            // Order matters: CheckTables needs the connection, and Refresh queries WordList, which
            // CheckTables creates on the first run.
            DBase = new SQLite("Bible", "Dictionary");
            CheckTables();
            Refresh();
        }

        public static WordService getInstance
        {
            get
            {
                // Every access takes the lock, so two threads arriving first cannot both build an
                // instance and load the words twice.
                lock (syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new WordService();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Creates WordList only when it is absent; existing data is left as it is.
        /// </summary>
        private static void CheckTables()
        {
            if (!DBase.TableExists("WordList"))
            {
                string strSql = "CREATE TABLE WordList (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Word NVARCHAR(255), InDictionary BOOLEAN DEFAULT 'FALSE' NOT NULL)";
                DBase.executeDBCommand(strSql);
            }
        }
        /// <summary>
        /// Discards the current list, including entries not yet saved, and rebuilds it from the
        /// database; the update methods save before calling it.
        /// </summary>
        public static void Refresh()
        {
            _Words = new List<WordEntry>();
            // The LEFT JOIN keeps words without a Dictionary row, and IFNULL turns their missing
            // Definition into an empty string, so WordEntry reads them as not in the dictionary;
            // the stored InDictionary column is not read here.
            string strSql = "SELECT WordList.ID, WordList.Word, IFNULL(Definition,'') AS Definition FROM WordList LEFT JOIN Dictionary ON (Dictionary.Word = WordList.Word)";
            DataTable dtWords = DBase.Query(strSql);
            if (dtWords.Rows.Count > 0)
            {
                // AsParallel does not keep row order, so the list is sorted afterwards.
                _Words = (from x in dtWords.AsEnumerable().AsParallel()
                             select new WordEntry(x)).ToList<WordEntry>();

            }
            _Words.Sort();

        }

        /// <summary>
        /// Sends one statement per dirty entry as a single batch and returns its result, or returns
        /// true without touching the database when nothing is dirty. isDirty is not cleared here,
        /// so callers Refresh afterwards.
        /// </summary>
        public static bool SaveWords()
        {
            bool retVal;
            Queue<string> sqlStrings = new Queue<string>();
            foreach (WordEntry word in _Words)
            {
                if (word.isDirty)
                {
                    sqlStrings.Enqueue(word.SaveCommand());
                }
            }

            if (sqlStrings.Count > 0)
            {
                retVal = DBase.executeBatch(sqlStrings, false);
                if (retVal)
                {
                    // For each Word stored more than once, deletes only the row with the highest
                    // ID: with rows 3, 17 and 40 for one word, row 40 goes and rows 3 and 17 stay
                    // until a later successful save.
                    DBase.executeDBCommand("DELETE FROM WordList WHERE ID IN (SELECT MAX(ID) FROM WordList GROUP BY Word HAVING COUNT(*) > 1)");
                }
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Returns a sorted copy of the words with HTML entities decoded; sorting happens before
        /// decoding, so order follows the stored, encoded text. An empty list gives an empty
        /// result.
        /// </summary>
        public static List<string> Words()
        {
            List<string> sList = (from x in _Words
                                  select x.Word).ToList<string>();
            List<string> retList = new List<string>();
            if (sList.Any())
            {
                sList.Sort();
                foreach (string s in sList)
                {
                    retList.Add(WebUtility.HtmlDecode(s));
                }

            }
            return retList;
        }

        /// <summary>
        /// Normalises only the argument, trimming trailing whitespace and lower-casing it, then
        /// compares it exactly with each stored word.
        /// </summary>
        public static bool Exists(string FindWord)
        {
            var Query = from word in _Words
                        where word.Word == FindWord.TrimEnd().ToLower()
                        select word;
            return (Query.Any());
        }

        /// <summary>
        /// ID 0 makes the entry new and dirty, so the next SaveWords inserts it; until then it is
        /// absent from the database and is lost by a Refresh.
        /// </summary>
        public void AddWord(string newWord)
        {
            WordEntry newEntry = new WordEntry(0, newWord);
            _Words.Add(newEntry);
        }

        /// <summary>
        /// A linear scan that returns the position of the first match after the same normalisation
        /// as Exists, or -1; it does not rely on the list being sorted.
        /// </summary>
        public static int Index(string FindWord)
        {
            int i = 0;
            bool blnFound = false;
            while (i < _Words.Count() && !blnFound)
            {
                if (_Words[i].Word == FindWord.ToLower().TrimEnd())
                {
                    blnFound = true;
                }
                else
                {
                    i++;
                }
            }
            if (blnFound)
            {
                return i;
            }
            else
            {
                return -1;
            }

        }
        /// <summary>
        /// Does nothing, not even a notification, when there are no candidate words.
        /// </summary>
        public void UpdateThesaurusWithBigHugeWebService()
        {

            DictionaryService DictionaryService = DictionaryService.getInstance;
            SynonymService SynonymService = SynonymService.getInstance;

            List<string> CheckWords = ThesaurusWordsToCheck();
            int Count;

            if (CheckWords.Count > 0)
            {
                Count = 0;
                ConcurrentQueue<SynonymEntry> synonymEntries = new ConcurrentQueue<SynonymEntry>();
                NotifyThesaurusUpdate("Checking " + CheckWords.Count.ToString() + " Words with BigHugeLabs.com");
                // Each iteration builds its own checker and writes only to the concurrent queue,
                // since iterations run on several threads at once; a null result adds nothing.
                Parallel.ForEach(CheckWords.AsEnumerable(), word =>
                {
                    BigHugeThesaurusCheck Check = new BigHugeThesaurusCheck();
                    BigHugeLabsResult result = Check.CheckWord(word);
                    if (result != null)
                    {
                        foreach (string s in result.Synonyms)
                        {
                            synonymEntries.Enqueue(new SynonymEntry(word, s));
                        }
                    }
                    return;
                });

                // Count is the number of word-synonym pairs found, not the number of words
                // checked.
                Count = synonymEntries.Count;
                // Entries are added on this thread after Parallel.ForEach has finished, then saved
                // in one call.
                foreach (SynonymEntry entry in synonymEntries)
                {
                    SynonymService.AddEntry(entry);
                }
                SynonymService.SaveWords();
                if (Count > 0)
                {
                    NotifyThesaurusUpdate("Added " + Count.ToString() + " Entries to Thesaurus");
                }
            }
        }
        /// <summary>
        /// Starts from words that already have definitions. Keeps only those that are not numbers
        /// and have no synonym entry yet.
        /// </summary>
        private List<string> ThesaurusWordsToCheck()
        {
            List<string> CheckWords = new List<string>();
            SynonymService SynonymService = SynonymService.getInstance;
            AntonymService AntonymService = AntonymService.getInstance;
            List<string> WordsAlreadyChecked = (from word in DictionaryService.Dictionary() select word.Word).ToList<string>();
            // int.TryParse drops words that are whole integers, such as 12 or -3, but keeps 12th.
            WordsAlreadyChecked = WordsAlreadyChecked.Where(word => !int.TryParse(word, out int number)).ToList();
            foreach (string word in WordsAlreadyChecked)
            {
                if (!SynonymService.Exists(word))
                {
                    CheckWords.Add(word);

                }
            }
            return CheckWords;
        }

        /// <summary>
        /// Checks the union of dictionary and thesaurus candidates and stores antonyms, synonyms
        /// and a dictionary entry from each result. It then updates WordList to match.
        /// </summary>
        public void UpdateThesaurusWithStands4WebService()
        {
            DictionaryService DictionaryService = DictionaryService.getInstance;
            SynonymService SynonymService = SynonymService.getInstance;
            AntonymService AntonymService = AntonymService.getInstance;

            List<string> WordsFromDictionary = DictionaryWordsToCheck();
            List<string> WordsFromThesaurus = ThesaurusWordsToCheck();
            // Contains is checked against the growing list, so repeats within the dictionary
            // candidates are dropped as well.
            foreach (string g in WordsFromDictionary)
            {
                if (!WordsFromThesaurus.Contains(g))
                {
                    WordsFromThesaurus.Add(g);
                }
            }
            int SynonymCount = 0;
            int AntonymCount = 0;
            int DictionaryCount = 0;
            ConcurrentQueue<SynonymEntry> synonymEntries = new ConcurrentQueue<SynonymEntry>();
            ConcurrentQueue<AntonymEntry> antonymEntries = new ConcurrentQueue<AntonymEntry>();
            ConcurrentQueue<DictionaryEntry> dictionaryEntries = new ConcurrentQueue<DictionaryEntry>();

            NotifyThesaurusUpdate("Checking " + WordsFromThesaurus.Count.ToString() + " Words with Stands4.com");
            Parallel.ForEach(WordsFromThesaurus.AsEnumerable(), word =>
            {
                Stands4DictionaryCheck Check = new Stands4DictionaryCheck();
                Stands4Result result = Check.CheckWord(word);
                if (result != null)
                {
                    foreach (string s in result.Antonyms)
                    {
                        antonymEntries.Enqueue(new AntonymEntry(word, s));
                    }
                    foreach (string s in result.Synonyms)
                    {
                        synonymEntries.Enqueue(new SynonymEntry(word, s));
                    }
                    dictionaryEntries.Enqueue(result.DictionaryEntry);
                }
                return;
            });
            SynonymCount = synonymEntries.Count;
            AntonymCount = antonymEntries.Count;
            DictionaryCount = dictionaryEntries.Count;

            foreach (SynonymEntry entry in synonymEntries)
            {
                SynonymService.AddEntry(entry);
            }
            SynonymService.SaveWords();

            foreach (AntonymEntry entry in antonymEntries)
            {
                AntonymService.AddEntry(entry);
            }
            AntonymService.SaveWords();

            int index;
            foreach (DictionaryEntry entry in dictionaryEntries)
            {
                DictionaryService.AddEntry(entry);
                // A dictionary word already in _Words is flagged and made dirty so SaveWords
                // rewrites it; an unknown word is appended as a new entry to be inserted.
                index = WordService.Index(entry.Word);
                if (index > -1)
                {
                    _Words[index].InDictionary = true;
                    _Words[index].isDirty = true; 
                }
                else
                {
                    this.AddWord(entry.Word);
                }
            }
            DictionaryService.SaveWords();
            // Must run before Refresh, which would otherwise discard the flagged and added
            // entries.
            SaveWords();
            if (AntonymCount > 0 || SynonymCount > 0)
            {
                NotifyThesaurusUpdate("Added " + (SynonymCount + AntonymCount).ToString() + " Entries to Thesaurus");
            }
            if (DictionaryCount > 0)
            {
                NotifyDictionaryUpdate("Added " + DictionaryCount.ToString() + " Words to Dictionary");
            }

            // After reloading, InDictionary comes again from the Dictionary join rather than from
            // the flags set above.
            Refresh();

        }

        /// <summary>
        /// Removes in place the words in CheckWords that DictionaryService already has, and returns
        /// the remaining words that are not whole integers. For example, with [grace, 12, abba] and
        /// abba already defined, the argument becomes [grace, 12] and the result is [grace].
        /// </summary>
        private List<string> RemoveNumerics(List<string> CheckWords)
        {
            List<string> retList = new List<string>();
            int i = 0;
            while (i < CheckWords.Count)
            {
                if (DictionaryService.Exists(CheckWords[i]))
                {
                    // The index is not advanced after a removal, because the next word has moved
                    // into position i.
                    CheckWords.RemoveAt(i);
                }
                else
                {
                    int j = 0;
                    if (int.TryParse(CheckWords[i],out j) == false)
                    {
                        retList.Add(CheckWords[i]);
                    }
                    i++;
                }
            }
            return retList;
        }

        /// <summary>
        /// Builds the dictionary look-up candidates: WordList words that are neither defined nor
        /// numeric, plus synonym and antonym words with no definition. A word in both WordList and
        /// a synonym list can appear twice.
        /// </summary>
        private List<string> DictionaryWordsToCheck()
        {
            DictionaryService dictionaryService = DictionaryService.getInstance;
            List<string> CheckWords = RemoveNumerics((from word in _Words select word.Word).ToList<string>());
            foreach (string word in CheckWords)
            {
                if (DictionaryService.Exists(word))
                {
                    CheckWords.Remove(word);
                }
            }

            SynonymService SynonymService = SynonymService.getInstance;
            AntonymService AntonymService = AntonymService.getInstance;

            foreach (string s in SynonymService.SynonymWordList())
            {
                if (!DictionaryService.Exists(s))
                {
                    CheckWords.Add(s);
                }
            }
            foreach (string s in AntonymService.AntonymWordList())
            {
                if (!DictionaryService.Exists(s))
                {
                    CheckWords.Add(s);
                }
            }
            return CheckWords;
        }

        /// <summary>
        /// Asks for a file with a modal OpenFileDialog, so it must be called where a dialog can be
        /// shown; cancelling leaves FileName empty and nothing happens.
        /// </summary>
        public void UpdateDictionaryEastons()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.ShowDialog();
            if (dlg.FileName != string.Empty)
            {
                DictionaryService dictionaryService = DictionaryService.getInstance;
                Eastons eastons = new Eastons(dlg.FileName);
                eastons.Import();
                int entriesCount = eastons.TheDictionary.Count;

                int index;
                foreach (DictionaryEntry x in eastons.TheDictionary)
                {
                    dictionaryService.AddEntry(x);
                    index = WordService.Index(x.Word);
                    if (index >= 0)
                    {
                        _Words[index].InDictionary = true;
                        _Words[index].isDirty = true; 
                    }
                    else
                    {
                        this.AddWord(x.Word);
                    }
                }
                DictionaryService.SaveWords();
                SaveWords();
                if (entriesCount > 0)
                {
                    NotifyDictionaryUpdate("Added " + entriesCount.ToString() + " Words to Dictionary");
                }
                Refresh();

            }
        }

        /// <summary>
        /// Looks up each dictionary candidate in parallel with an AonawareDictionaryCheck and skips
        /// null results. It then records, saves and reloads as the other update methods do. With no
        /// candidates nothing runs, including Refresh.
        /// </summary>
        public void UpdateDictionary()
        {
            DictionaryService DictionaryService = DictionaryService.getInstance;
            List<string> CheckWords = DictionaryWordsToCheck();
            int Count;
            int index;

            if (CheckWords.Count > 0)
            {
                Count = 0;
                ConcurrentQueue<DictionaryEntry> Entries = new ConcurrentQueue<DictionaryEntry>();
                Parallel.ForEach(CheckWords.AsEnumerable(), word =>
                {
                    IDictionaryCheck Check = new AonawareDictionaryCheck();
                    DictionaryEntry entry = Check.CheckWord(word);
                    if (entry != null)
                    {
                        Entries.Enqueue(entry);
                    }
                    return;
                });
                Count = Entries.Count;
                foreach (DictionaryEntry entry in Entries)
                {
                    DictionaryService.AddEntry(entry);
                    index = WordService.Index(entry.Word);
                    if (index >= 0)
                    {
                        _Words[index].InDictionary = true;
                        _Words[index].isDirty = true;
                    }
                    else
                    {
                        this.AddWord(entry.Word);
                    }
                }
                DictionaryService.SaveWords();
                SaveWords();
                if (Count > 0)
                {
                    NotifyDictionaryUpdate("Added " + Count.ToString() + " Words to Dictionary");
                }
                Refresh();
            }
        }

        /// <summary>
        /// Returns a two-column table of string rows, synonyms first and then antonyms, each tagged
        /// in Type; a word unknown to both services gives an empty table that still has its
        /// columns.
        /// </summary>
        public static DataTable SearchThesaurus(string findWord)
        {
            DataTable retTable = new DataTable();
            retTable.Columns.Add("Type", System.Type.GetType("System.String"));
            retTable.Columns.Add("Result", System.Type.GetType("System.String"));


            DictionaryService dictionary = DictionaryService.getInstance;
            SynonymService synonyms = SynonymService.getInstance;
            AntonymService antonyms = AntonymService.getInstance;

            // findWord is passed to the services unchanged, with no trimming or lower-casing here.
            if (SynonymService.Exists(findWord))
            {
                List<string> theList = SynonymService.Synonyms(findWord);
                foreach (string synonym in theList)
                {
                    retTable.Rows.Add("Synonym", synonym);
                }
                retTable.AcceptChanges();

            }
            if (AntonymService.Exists(findWord))
            {
                List<string> theList = AntonymService.Antonyms(findWord);
                foreach (string antonym in theList)
                {
                    retTable.Rows.Add("Antonym", antonym);
                }
                retTable.AcceptChanges();


            }
            return retTable;
        }
    } 
}
