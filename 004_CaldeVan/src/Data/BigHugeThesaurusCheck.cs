/*
 * Fetches a word's thesaurus entry from a remote web API as plain text and parses it into a
 * BigHugeLabsResult. The response is split into lines, blank lines are dropped, and each line is
 * read as pipe-separated fields. The first field of the first line becomes the part of speech. The
 * third field of each line whose second field is "syn" becomes a synonym. Network errors give an
 * empty string, and CheckWord returns null for that or for any parse error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaldeVan.Data
{
    internal class BigHugeThesaurusCheck
    {
        private const string URL = "http://words.bighugelabs.com/api/2/";
        private const string APIKey = "YOUR_BIGHUGELABS_API_KEY";

        private string getWebResult(string Word)
        {
            try
            {
                // The escaped word is placed as a path segment after the key and followed by a
                // trailing slash.
                string WordURL = URL + APIKey + "/" + Uri.EscapeDataString(Word) + "/";
                System.Net.HttpWebRequest HttpReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(WordURL);
                using (System.Net.WebResponse HttpRes = HttpReq.GetResponse())
                {
                    System.IO.Stream ResponseStream = HttpRes.GetResponseStream();
                    System.IO.StreamReader ResponseReader = new System.IO.StreamReader(ResponseStream);
                    string PageContent = ResponseReader.ReadToEnd();
                    ResponseReader.Close();
                    ResponseStream.Close();
                    HttpRes.Close();
                    return PageContent;
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Split always returns at least one element, so a line without "|" is returned whole as
        /// the part of speech.
        /// </summary>
        private string getPartofSpeech(string theLine) { string[] linebits = theLine.Split(new[] { "|" }, StringSplitOptions.None); if (linebits.Count() > 0) { return linebits[0]; } return ""; }
        private List<string> getSynonyms(string[] theLines)
        {
            List<string> lsSynonyms = new List<string>();
            try
            {
                string[] linebits;
                foreach (string Line in theLines)
                {
                    linebits = Line.Split(new[] { "|" }, StringSplitOptions.None);
                    if (linebits.Count() > 0)
                    {
                        // For example, "noun|syn|lamp" adds "lamp". A line with fewer than three
                        // fields makes the indexing throw, which discards every synonym collected
                        // so far and returns an empty list.
                        if (linebits[1] == "syn")
                        {
                            lsSynonyms.Add(linebits[2]);
                        }
                    }
                }
            }
            catch
            {
                lsSynonyms = new List<string>();
            }
            return lsSynonyms;
        }
        public BigHugeLabsResult CheckWord(string Word)
        {
            string PageContent = this.getWebResult(Word);
            BigHugeLabsResult Result = null;
            if (PageContent.Length > 0)
            {
                try
                {
                    Result = new BigHugeLabsResult(Word);
                    // Splitting on "\n" alone leaves any "\r" at the end of a line.
                    // SynonymSaveCommands trims trailing whitespace before writing.
                    List<string> Lines = System.Text.RegularExpressions.Regex.Split(PageContent, @"\n").ToList();
                    // i only advances when nothing is removed, because RemoveAt shifts the next
                    // line into position i. Lines holding only whitespace, such as a lone "\r",
                    // count as blank.
                    for (int i = 0; i < Lines.Count; )
                    {
                        if (Lines[i].TrimEnd() == string.Empty)
                        {
                            Lines.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                    string[] ResultLines = Lines.ToArray();
                    if (Lines.Count > 0)
                    {
                        Result.PartofSpeech = getPartofSpeech(ResultLines[0]);
                        Result.Synonyms = getSynonyms(ResultLines);
                    }
                    else
                    {
                        // A response made up only of blank lines gives null rather than an empty
                        // result.
                        return null;
                    }
                }
                catch
                {
                    Result = null;
                }
            }
            return Result;
        }
    }
}
