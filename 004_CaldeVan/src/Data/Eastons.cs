/*
 * Imports a dictionary from an XML file by plain string slicing instead of an XML parser, turning
 * each item into a DictionaryEntry tagged as the Easton dictionary. The constructor reads the file
 * and splits it into item chunks. Import then parses each chunk into the Result map of lower-cased
 * id to description text and copies that map into TheDictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CaldeVan.Data
{
    class Eastons
    {
        /* Example:
          <?xml version="1.0" encoding="UTF-8"?>
          <INFORMATION>
          <dictionary title="Eastons">
          <item id="YOD">
          <title>YOD</title>
          <transliteration>yōd</transliteration>
          <pronunciation>yōd</pronunciation>
          <description>A name given to the hand (Gen. 49:24), which, stretched out, points. out and directs to an object; the sign of power and influence.</description>
          </item>
          </dictionary>
          </INFORMATION>
        
         */
       

        private string _FileContent;

        private Dictionary<string, string> Result;
        public List<DictionaryEntry> TheDictionary;

        private string[] _TheItems;

        public Eastons(string FileName)
        {
            SetImportFile(FileName);
            Result = new Dictionary<string, string>();
            TheDictionary = new List<DictionaryEntry>();
        }

        /// <summary>
        /// When the marker is found, keeps only the text between the opening INFORMATION tag and
        /// the closing dictionary tag, strips reflink tags with the XXX target, and splits on the
        /// item end tag. The last chunk is whatever follows the final item. If the marker is not
        /// found, _TheItems is left as it was.
        /// </summary>
        public void SetImportFile(string FileName)
        {
            _FileContent = File.ReadAllText(FileName);
            if (_FileContent.IndexOf("<INFORMATION>") > 0)
            {
                _FileContent = _FileContent.Substring(_FileContent.IndexOf("<INFORMATION>") + "<INFORMATION>".Length);
                _FileContent = _FileContent.Substring(0, _FileContent.IndexOf("</dictionary>"));
                _FileContent = _FileContent.Replace("<reflink target=" + '"' + "XXX" + '"' + ">", "");
                _FileContent = _FileContent.Replace("</reflink>", "");
                _TheItems = _FileContent.Split(new string[] { "</item>" }, StringSplitOptions.None);
            }
        }
        /// <summary>
        /// The id starts four characters after id=, just past the opening quote, and runs to the
        /// next quote followed by &gt;, lower-cased: for &lt;item id="YOD"&gt; it is yod. Pieces
        /// split on the description tag are kept only when they contain none of the listed markers
        /// and are not blank. Any exception, including a repeated id on Result.Add, skips the chunk
        /// silently.
        /// </summary>
        private void processSection(string TheSection)
        {
            try
            {
                //we need the id
                Int32 sPos = TheSection.IndexOf("id=") + 4;
                Int32 ePos = TheSection.IndexOf(string.Format("{0}>", '\"'), sPos);
                string theID = TheSection.Substring(sPos, ePos - sPos).ToLower();
                string[] splitContent = TheSection.Split(new string[] { "<description>" }, StringSplitOptions.None);
                StringBuilder strDesc = new StringBuilder();
                foreach (var result in splitContent)
                {
                    if (!result.Contains("<pronunciation>") && !result.Contains("<title/>") && !result.Contains("<transliteration/>") && !result.Contains("</pronunciation>") && !result.Contains("<item id=") && result.TrimEnd() != string.Empty)
                    {
                        strDesc.AppendLine(result.Replace("<description>", "").Replace("</description>", "") + " ");
                    }
                }
                Result.Add(theID, strDesc.ToString());
            }
            catch
            {

            }
        }
        /// <summary>
        /// Needs SetImportFile to have found the marker; otherwise _TheItems is null and the
        /// foreach throws.
        /// </summary>
        public void Import()
        {
            foreach (string Section in _TheItems)
            {
                processSection(Section);
            }
            DictionaryEntry NewEntry;
            foreach (KeyValuePair<string, string> Entry in Result)
            {
                NewEntry = new DictionaryEntry(Entry.Key, "Easton Dictionary", Entry.Value);
                TheDictionary.Add(NewEntry);
            }
        }


    }
}
