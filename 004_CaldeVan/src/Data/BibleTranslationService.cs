/*
 * Lists the names of every translation in the Bibles table, read once at construction and again on
 * each call to Refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DBAccess;

namespace CaldeVan.Data
{
    public class BibleTranslationService
    {
        private DB DBase;

        private List<String> _Translations; 
       
        public BibleTranslationService()
        {
            DBase = new SQLite("Bible", "Bibles");
            Refresh();
        }

        public void Refresh()
        {
            // Each refresh builds a new list, so a list taken earlier from Translations keeps its
            // old contents.
            _Translations = new List<string>();

            DataTable Results = DBase.Query("SELECT Translation FROM Bibles");
            if(Results.Rows.Count > 0)
            {
                foreach (DataRow R in Results.Rows)
                {
                    _Translations.Add(R.Field<string>("Translation"));
                }
            }
        }
        #region PROPERTIES
        public List<String> Translations { get { return _Translations; } }
        #endregion

    }
}
