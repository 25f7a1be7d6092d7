/*
 * Reads a whole delimited text file into a DataTable through the ODBC text driver, which treats
 * the file's folder as the database and the file name as the table.
 */
using System;
using System.Data;
using System.IO;

namespace DBAccess
{
    public class CSV
    {
        public DataTable Query(string FullFilePath, string SQL)
        {
            var fileInfo = new FileInfo(FullFilePath);
            var directory = fileInfo.DirectoryName;
            var filename = fileInfo.Name;
            var retDataTable = new DataTable();
            // HDR=No makes the first line an ordinary data row, and chr(34) wraps the Extended
            // Properties value in double quotes.
            var connectionString =
                "Driver={Microsoft Text Driver (*.txt; *.csv)};Dbq=" + directory +
                ";Extended Properties=" + ConfigReader.getInstance.chr(34) + "Text;HDR=No;FMT=Delimited" + ConfigReader.getInstance.chr(34) + ";";
            var connection = new System.Data.Odbc.OdbcConnection(connectionString);

            try
            {
                var cmd = new System.Data.Odbc.OdbcDataAdapter("SELECT * FROM [" + filename + "]", connection);
                cmd.Fill(retDataTable);
            }
            catch (Exception)
            {
                retDataTable.TableName = "Empty";
            }
            return retDataTable;
        }
    }
}
