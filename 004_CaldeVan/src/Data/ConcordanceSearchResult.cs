/*
 * Wraps a DataTable named after the search term, with one row per matching verse. BookID is a
 * string column even though the concordance stores numeric IDs in it, and VerseText is filled by
 * BibleTranslation.Search after the lookup.
 */
using System;
using System.Data;


namespace CaldeVan.Data
{
    public struct ConcordanceSearchResult
    {
        public DataTable Result;

        public ConcordanceSearchResult(String SearchTerm)
        {
            Result = new DataTable(SearchTerm);
            Result.Columns.Add("BibleTranslation", Type.GetType("System.String"));
            Result.Columns.Add("BookID", Type.GetType("System.String"));
            Result.Columns.Add("Book", Type.GetType("System.String"));
            Result.Columns.Add("Chapter", Type.GetType("System.Int64"));
            Result.Columns.Add("Verse", Type.GetType("System.Int64"));
            Result.Columns.Add("VerseText", Type.GetType("System.String"));
        }
    }
}
