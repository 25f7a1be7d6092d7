/*
 * Holds one word's part of speech and synonyms from a thesaurus lookup, and turns the synonyms
 * into SQL statements for the Synonym table.
 */
using System.Collections.Generic;

namespace CaldeVan.Data
{
    public class BigHugeLabsResult
    {
        private string Word;
        public string PartofSpeech { get; set; }
        public List<string> Synonyms { get; set; }
        public BigHugeLabsResult(string theWord)
        {
            Word = theWord;
        }
        public string TheWord {  get { return Word; } }
        /// <summary>
        /// Links the word to each synonym, each synonym back to the word, and every synonym to
        /// every other. For word W with synonyms A and B this gives W-A, W-B, A-W, A-B, B-W and
        /// B-A, so n synonyms give n + n*n commands. Synonyms must be set first, since a null list
        /// throws. Values are trimmed at the end and single quotes are doubled.
        /// </summary>
        public List<string> SynonymSaveCommands()
        {
            List<string> Commands = new List<string>();
            if (Synonyms.Count > 0)
            {
                foreach (string S in Synonyms)
                {
                    Commands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + Word.TrimEnd().Replace("'", "''") + "','" + S.TrimEnd().Replace("'", "''") + "')");
                }
                for (int i = 0; i < Synonyms.Count; i++)
                {
                    string Synonym = Synonyms[i];
                    Commands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + Synonym.TrimEnd().Replace("'", "''") + "','" + Word.TrimEnd().Replace("'", "''") + "')");
                    for (int n = 0; n < Synonyms.Count; n++)
                    {
                        if (n != i)
                        {
                            Commands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + Synonym.TrimEnd().Replace("'", "''") + "','" + Synonyms[n].TrimEnd().Replace("'", "''") + "')");
                        }
                    }
                }
            }
            return Commands;
        }
    }
}
