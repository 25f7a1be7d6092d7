/*
 * Chooses a working dictionary lookup by probing: AonawareDictionaryCheck is asked to define
 * "Test", and if it returns null, StandsForDictionaryCheck is tried. The first check that returns
 * an entry is handed back; otherwise the result is null. Each call makes live network requests.
 * getInstance creates a singleton under a lock, but GetDictionaryCheck is static and does not use
 * it.
 */
using System;

namespace CaldeVan.Data
{
    public class DictonaryCheckFactory
    {
        private static volatile DictonaryCheckFactory _instance;
        private static object syncRoot = new System.Object();

        private DictonaryCheckFactory() { }

        public static DictonaryCheckFactory getInstance
        {
            get
            {
                // The lock is taken on every read, so two threads cannot both see null and each
                // create an instance.
                lock (syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new DictonaryCheckFactory();
                    }
                }
                return _instance;
            }
        }

        public static IDictionaryCheck GetDictionaryCheck()
        {
            IDictionaryCheck Result = null;

            if (Result == null)
            {
                try
                {
                    AonawareDictionaryCheck AonawareCheck = new AonawareDictionaryCheck();
                    if (AonawareCheck.CheckWord("Test") != null)
                    {
                        Result = AonawareCheck;
                    }
                    else
                    {
                        StandsForDictionaryCheck StandsForCheck = new StandsForDictionaryCheck();
                        if (StandsForCheck.CheckWord("Test") != null)
                        {
                            Result = StandsForCheck;
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception during either probe stops the search and returns null.
                    Result = null;
                }

            }
            return Result;
        }
    }
}
