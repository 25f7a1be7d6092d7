/*
 * Groups every occurrence of one concordance word. WordID is the database ID when loaded and 0
 * when built in memory. Because this struct is copied out of lists, every copy shares one Entries
 * list.
 */
using System;
using System.Collections.Generic;

namespace CaldeVan.Data
{
    public struct ConcordanceSection
    {
        public string Key;
        public Int64 WordID;
        private string _Translation;
        public List<ConcordanceEntry> Entries;

        public ConcordanceSection(string BibleTranslationName)
        {
            Key = "";
            WordID = 0;
            _Translation = BibleTranslationName;
            Entries = new List<ConcordanceEntry>();
        }
    }
}
