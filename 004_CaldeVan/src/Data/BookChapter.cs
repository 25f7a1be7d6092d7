/*
 * Holds one chapter's verses keyed by verse number, renders them as tab-separated text, and breaks
 * them into per-word concordance entries. AddVerse keeps a text buffer in step with the
 * dictionary. Read builds that buffer from the dictionary only if AddVerse was never called.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace CaldeVan.Data
{
    public class BookChapter
    {
        private StringBuilder Text;

        public Int64 Chapter { get; set; }
        public Dictionary<Int64, String> Verses { get; set; }

        public BookChapter() { Verses = new Dictionary<Int64, String>(); }
        /// <summary>
        /// Dictionary.Add throws when a verse number repeats, so each verse can be added only once.
        /// </summary>
        public void AddVerse(Int64 Verse, String VerseText)
        {
            if (Text == null)
            {
                Text = new StringBuilder();
            }
            Text.AppendLine(Verse.ToString() + "\t" + VerseText);
            this.Verses.Add(Verse, VerseText);
        }

        /// <summary>
        /// The text is cached: once it is built, changes made to Verses without AddVerse are not
        /// reflected.
        /// </summary>
        public string Read()
        {
            if (Text == null)
            {
                Text = new StringBuilder();
                foreach (var Verse in this.Verses)
                {
                    Text.AppendLine(Verse.Key + "\t" + Verse.Value);
                }
            }
            return Text.ToString();
        }

        public List<VerseConcordanceEntry> WordList()
        {
            List<VerseConcordanceEntry> Results = new List<VerseConcordanceEntry>();
            string[] words;
            foreach (var verse in this.Verses)
            {
                // \W+ splits on runs of non-word characters, so "Lord's" becomes "Lord" and "s".
                // Leading punctuation produces an empty first element, which the blank check below
                // drops.
                words = Regex.Split(verse.Value, @"\W+");

                ConcurrentQueue<VerseConcordanceEntry> results = new ConcurrentQueue<VerseConcordanceEntry>();

                // A verse's words are handled in parallel through a concurrent queue, so entries
                // within a verse come out in no fixed order. Verses are still appended one after
                // another.
                Parallel.ForEach(words, word =>
                {
                    if (word.TrimEnd() != string.Empty)
                    {
                        // Lowercasing makes "The" and "the" share one concordance key.
                        VerseConcordanceEntry C = new VerseConcordanceEntry(word.TrimEnd().ToLower());
                        C.Verse = verse.Key;
                        C.Chapter = this.Chapter;
                        results.Enqueue(C);
                    }
                });
                Results.AddRange(results.ToArray());
            }
            return Results;
        }
    }
}
