/*
 * Looks a word up on a remote thesaurus service over HTTP and turns the XML reply into a
 * Stands4Result holding the definition, part of speech, synonyms and antonyms. CheckWord drives
 * the flow: it fetches the body, then each private helper cuts out the text between one pair of
 * tags by index arithmetic. Stands4Result builds SQLite statements for the Dictionary, Synonym and
 * Antonym tables, writing each pair in both directions and linking every list member to the
 * others. It can also return a DictionaryEntry.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;

namespace CaldeVan.Data
{
    public class Stands4DictionaryCheck
    {
        /// <summary>
        /// getWebResult appends the escaped word to the end, so word has to stay the last
        /// parameter.
        /// </summary>
        private const string URL = "http://www.stands4.com/services/v2/syno.php?uid=YOUR_UID&tokenid=YOUR_TOKEN_ID&word=";

        /// <summary>
        /// Any failure, such as a bad URL, a network error or a non-success status thrown by
        /// GetResponse, yields an empty string, which CheckWord treats as no result.
        /// </summary>
        private string getWebResult(string Word)
        {
            try
            {

                string WordURL = URL + Uri.EscapeDataString(Word);
                //create the WebRequest and a HttpWebReqest object
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(WordURL);
                using (WebResponse response = request.GetResponse())
                {
                    Stream dataStream = response.GetResponseStream();
                    StreamReader reader = new StreamReader(dataStream);
                    string body = reader.ReadToEnd();
                    //clean up
                    reader.Close();
                    dataStream.Close();
                    response.Close();
                    return body;
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// A missing closing tag gives ePos of -1, and Substring throws on the negative length;
        /// CheckWord catches this and returns null.
        /// </summary>
        private string getDefinition(string theContent)
        {
            //<?xml version="1.0" encoding="ISO-8859-1"?>
            //<result><term>knights</term><partofspeech>verb</partofspeech><definition>These were soldiers trained to fight on horseback, or in armoured stage coaches and chariots. They were also often wealthy landowners who had been knighted by a king or by some other important person. This is now an honorary title.</definition></result>  

            Int32 sPos = theContent.IndexOf("<definition>") + "<definition>".Length;
            Int32 ePos = theContent.IndexOf("</definition>");
            string newContent = theContent.Substring(sPos, ePos - sPos);
            return newContent;
        }

        /// <summary>
        /// Same slicing as getDefinition for the partofspeech element, and it throws in the same
        /// way when the closing tag is absent.
        /// </summary>
        private string getPartofSpeech(string theContent)
        {
            Int32 sPos = theContent.IndexOf("<partofspeech>") + "<partofspeech>".Length;
            Int32 ePos = theContent.IndexOf("</partofspeech>");
            string newContent = theContent.Substring(sPos, ePos - sPos);
            return newContent;
        }

        /// <summary>
        /// The text between the synonyms tags is split on commas and empty pieces are dropped, so
        /// "big,,large" gives big and large, with any spaces kept. On failure the catch returns an
        /// empty list, so the result is never null.
        /// </summary>
        private List<string> getSynonyms(string theContent)
        {
            List<string> Synonyms = new List<string>();
            try
            {

                Int32 sPos = theContent.IndexOf("<synonyms>") + "<synonyms>".Length;
                Int32 ePos = theContent.IndexOf("</synonyms>");
                string newContent = theContent.Substring(sPos, ePos - sPos);
                string[] splitSynonyms = newContent.Split(new string[] { "," }, StringSplitOptions.None);
                foreach (string s in splitSynonyms)
                {
                    if (s != string.Empty) Synonyms.Add(s);
                }
            }
            catch
            {
                Synonyms = new List<string>();
            }
            return Synonyms;
        }

        /// <summary>
        /// Subtracting one from ePos and adding it back gives the same slice as getSynonyms, and
        /// the splitting, filtering and empty list on failure also match.
        /// </summary>
        private List<string> getAntonyms(string theContent)
        {
            List<string> Antonyms = new List<string>();
            try
            {
                Int32 sPos = theContent.IndexOf("<antonyms>") + "<antonyms>".Length;
                Int32 ePos = theContent.IndexOf("</antonyms>") - 1;
                string newContent = theContent.Substring(sPos, ePos - sPos + 1);
                string[] splitAntonyms = newContent.Split(new string[] { "," }, StringSplitOptions.None);
                foreach (string s in splitAntonyms)
                {
                    if (s != string.Empty) Antonyms.Add(s);
                }
            }
            catch
            {
                Antonyms = new List<string>();
            }
            return Antonyms;
        }

        /// <summary>
        /// Returns null when the fetch gave an empty body or a parsing step throws. Only the
        /// definition and part-of-speech helpers can throw here, because the list helpers catch
        /// their own errors.
        /// </summary>
        public Stands4Result CheckWord(string Word)
        {
            string webLook = getWebResult(Word);
            Stands4Result Result = null;
            if (webLook.Length > 0) //if result.Legth is zero no results were found
            {
                try
                {
                    Result = new Stands4Result(Word);
                    Result.Antonyms = getAntonyms(webLook);
                    Result.Definition = getDefinition(webLook);
                    Result.PartofSpeech = getPartofSpeech(webLook);
                    Result.Synonyms = getSynonyms(webLook);
                    return Result;
                }
                catch (Exception e)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Holds one lookup's parsed values; the word is fixed at construction and CheckWord sets the
    /// rest.
    /// </summary>
    public class Stands4Result
    {
        private string Word;
        public string Definition { get; set; }
        public string PartofSpeech { get; set; }
        public List<string> Synonyms { get; set; }
        public List<string> Antonyms { get; set; }

        public Stands4Result(string theWord)
        {
            Word = theWord;
        }
        public string TheWord { get { return Word; } }

        /// <summary>
        /// Quotes are doubled as in DictionaryEntry.SaveCommand; a null Definition or PartofSpeech
        /// makes TrimEnd throw.
        /// </summary>
        public string SaveDefinitionCommand()
        {
                
                return "INSERT OR REPLACE INTO Dictionary (Word,Dictionary,Definition,PartofSpeech) VALUES ('" + Word.TrimEnd().Replace("'", "''") + "','Stands4DictionaryCheck.com','" + Definition.TrimEnd().Replace("'", "''") + "','" + PartofSpeech.TrimEnd().Replace("'","''") + "')";          
        }

        /// <summary>
        /// For n synonyms builds n word-to-synonym rows, n synonym-to-word rows and n(n-1) rows
        /// linking each synonym to every other, so 3 synonyms give 3 + 3 + 6 = 12 statements.
        /// Repeats are absorbed by OR REPLACE and the table's UNIQUE pair. An empty list gives no
        /// commands.
        /// </summary>
        public List<string> SynonymSaveCommands()
        {
            List<string> Commands = new List<string>();
            if (this.Synonyms.Count > 0)
            {
                foreach (string Synonym in Synonyms)
                {
                    Commands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + Word.TrimEnd().Replace("'", "''") + "','" + Synonym.TrimEnd().Replace("'", "''") + "')");      
                }
                for (int x = 0; x < Synonyms.Count; x++)
                {
                    string Synonym = Synonyms[x];
                    Commands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + Synonym.TrimEnd().Replace("'", "''") + "','" + Word.TrimEnd().Replace("'", "''") + "')");      
                    for (int y = 0; y < Synonyms.Count; y++)
                    {
                        if (y != x)
                        {
                            Commands.Add("INSERT OR REPLACE INTO Synonym (Word,Synonym) VALUES ('" + Synonym.TrimEnd().Replace("'", "''") + "','" + Synonyms[y].TrimEnd().Replace("'", "''") + "')");      
                        }
                    }
                }
            }
            return Commands;
        }

        /// <summary>
        /// Same pattern on the Antonym table: 2 antonyms give 2 + 2 + 2 = 6 statements, including a
        /// link between the two antonyms themselves.
        /// </summary>
        public List<string> AntonymSaveCommands()
        {
            List<string> Commands = new List<string>();
            if (Antonyms.Count > 0)
            {
                foreach (string Antonym in Antonyms)
                {
                    Commands.Add("INSERT OR REPLACE INTO Antonym (Word,Antonym) VALUES ('" + Word.TrimEnd().Replace("'", "''") + "','" + Antonym.TrimEnd().Replace("'", "''") +"')");
                }
                for (int x = 0; x < Antonyms.Count; x++)
                {
                    string Antonym = Antonyms[x];
                    Commands.Add("INSERT OR REPLACE INTO Antonym (Word,Antonym) VALUES ('" + Antonym.TrimEnd().Replace("'", "''") + "','" + Word.TrimEnd().Replace("'", "''") + "')");
                    for (int y = 0; y < Antonyms.Count; y++)
                    {
                        if (y != x)
                        {
                            Commands.Add("INSERT OR REPLACE INTO Antonym (Word,Antonym) VALUES ('" + Antonym.TrimEnd().Replace("'", "''") + "','" + Antonyms[y].TrimEnd().Replace("'", "''") + "')");
                        }
                    }
                }
            }
            return Commands;
        }

        /// <summary>
        /// Builds a new entry on each read; that constructor marks it new, so its SaveCommand
        /// writes it.
        /// </summary>
        public DictionaryEntry DictionaryEntry
        {
            get
            {
                return new DictionaryEntry(Word, "Stands4.com", Definition, PartofSpeech);
            }
        }
    }
}
