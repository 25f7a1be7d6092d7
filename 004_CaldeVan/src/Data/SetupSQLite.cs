/*
 * Makes sure a SQLite database file exists at the given path by constructing a SQLite object for
 * it only when no file is there. DBFactory.checkDBCreate calls it when the configured file is
 * absent.
 */
using System;
using System.IO;
using DBAccess;

namespace CaldeVan.Data
{
    public class SetupSQLite
    {
        private String _Database;

        public SetupSQLite(String DatabaseFile)
        {
            _Database = DatabaseFile;
            if (!File.Exists(_Database))
            {
                new SQLite(_Database);
            }
        }
    }
}
