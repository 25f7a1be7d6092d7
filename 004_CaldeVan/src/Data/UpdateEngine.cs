/*
 * Decides whether the local Bibles, Concordance and Dictionary database files beside the running
 * assembly need replacing, then downloads and unpacks the replacements. CheckforUpdates must run
 * first: it fetches a table of available files from a web service and keeps one row per database
 * file and one per zip. Those rows supply the hash and download URL the other methods read. Each
 * Check method reports true when the local file is missing or WebUpdateCheck says its hash calls
 * for an update. Each Update method downloads a zip, extracts its first entry over the database
 * file and checks it again.
 */
using System;
using System.Data;
using System.Net;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using DBAccess.CyvoVex;
using System.Collections.Generic;

namespace CaldeVan.Data
{
    public class UpdateEngine
    {
        #region Private Fields

        DataTable _OnlineBibles;
        /// <summary>
        /// These rows are null until CheckforUpdates runs; the Check and Update methods read HASH
        /// and URL from them.
        /// </summary>
        DataRow _BibleRow, _ConcordanceRow, _DictionaryRow;
        DataRow _BibleZipRow, _ConcordanceZipRow, _DictionaryZipRow;
        WebService _WebService;
        #endregion

        #region Constructor

        public UpdateEngine()
        {
            _WebService = new WebService("https://updates.example/qStudyAid/bibles.php");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each Select must find its file name, or indexing with [0] throws and control moves to
        /// the catch. The catch puts in an empty table with six added rows that have no columns, so
        /// a later read of HASH throws and the Check methods return false. Returns whether the
        /// fetch and all lookups succeeded.
        /// </summary>
        public bool CheckforUpdates()
        {
            try
            {
                _WebService.Download();
                _OnlineBibles = _WebService.Query();
                // Keys the table on the File column, so a repeated File value makes this
                // assignment throw and sends control to the catch.
                _OnlineBibles.PrimaryKey = new List<DataColumn>
                {
                    _OnlineBibles.Columns["File"] //should be unique
                }.ToArray();
                _BibleRow = _OnlineBibles.Select("FileName = 'Bibles.db'")[0];
                _BibleZipRow = _OnlineBibles.Select("FileName = 'Bibles.zip'")[0]; 
                _ConcordanceZipRow = _OnlineBibles.Select("FileName = 'Concordance.zip'")[0];
                _ConcordanceRow = _OnlineBibles.Select("FileName = 'Concordance.db'")[0];
                _DictionaryRow = _OnlineBibles.Select("FileName = 'Dictionary.db'")[0];
                _DictionaryZipRow = _OnlineBibles.Select("FileName = 'Dictionary.zip'")[0];
                return true;
            }
            catch(System.Exception e)
            {
                _OnlineBibles = new DataTable();
                _BibleRow = _OnlineBibles.Rows.Add();
                _BibleZipRow = _OnlineBibles.Rows.Add();
                _ConcordanceRow = _OnlineBibles.Rows.Add();
                _ConcordanceZipRow = _OnlineBibles.Rows.Add();
                _DictionaryRow = _OnlineBibles.Rows.Add();
                _DictionaryZipRow = _OnlineBibles.Rows.Add();
                return false;
            }
        }

        /// <summary>
        /// Reads the whole file into memory and lets WebUpdateCheck compare it with the published
        /// hash; its NeedUpdate answer is returned unchanged.
        /// </summary>
        private bool CheckFile(string FilePath, string UpdateHash)
        {
            byte[] Bytes = File.ReadAllBytes(FilePath);
            WebUpdateCheck wb = new WebUpdateCheck(Bytes, UpdateHash);
            return wb.NeedUpdate();
        }
        /// <summary>
        /// The path methods use the folder of the executing assembly's first module, so the
        /// database files sit beside the program file.
        /// </summary>
        public string BiblePath()
        {
            string codeBase = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string appPath = Path.GetDirectoryName(codeBase);
            return Path.Combine(appPath, "Bibles.db");
        }

        public string DictionaryPath()
        {
            string codeBase = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string appPath = Path.GetDirectoryName(codeBase);
            return Path.Combine(appPath, "Dictionary.db");
        }

        public string ConcordancePath()
        {
            string codeBase = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string appPath = Path.GetDirectoryName(codeBase);
            return Path.Combine(appPath,"Concordance.db");
        }
        /// <summary>
        /// True when the file is missing; otherwise the hash check result. Any error, such as an
        /// unset row or a missing HASH column, is reported as false.
        /// </summary>
        public bool CheckBible()
        {
            bool result = false;
            string FilePath = BiblePath();
            if (!File.Exists(FilePath))
            {
                result = true;
            }
            else
            {
                try
                {

                    result = CheckFile(FilePath, _BibleRow.Field<string>("HASH"));
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        public bool CheckConcordance()
        {
            bool result = false;
            string FilePath = ConcordancePath();
            if (!File.Exists(FilePath))
            {
                result = true;
            }
            else
            {
                try
                {
                    result = CheckFile(FilePath, _ConcordanceRow.Field<string>("HASH"));
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }
        #region CheckDictionary

        public bool CheckDictionary()
        {
            bool result = false;
            string FilePath = DictionaryPath();
            if (!File.Exists(FilePath))
            {
                result = true;
            }
            else
            {
                try
                {

                    result = CheckFile(FilePath, _DictionaryRow.Field<string>("HASH"));
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Saves the zip as Bible.zip in the program folder and extracts it over Bibles.db. The zip
        /// is deleted only when the recheck says no further update is needed, and kept otherwise. A
        /// failed download returns an empty path and nothing more happens; errors from extraction
        /// or from an unset row are not caught here.
        /// </summary>
        public void UpdateBible()
        {
            string codeBase = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string appPath = Path.GetDirectoryName(codeBase);

            string fileSave = Path.Combine(appPath, "Bible.zip");
            string newFile = DownloadFile(_BibleZipRow.Field<string>("URL"), fileSave);
            if (newFile != string.Empty)
            {
                //file has downloaded successfully. 
                UnzipFile(newFile, BiblePath());
                if (!CheckBible())
                {
                    try
                    {
                        File.Delete(fileSave);
                    }
                    catch {/*Does it matter that the Zip wasn't delete - Not Really*/ }
                }
            }
        }

        /// <summary>
        /// Same steps as UpdateBible, using Concordance.zip and Concordance.db.
        /// </summary>
        public void UpdateConcordance()
        {
            string codeBase = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string appPath = Path.GetDirectoryName(codeBase);

            string fileSave = Path.Combine(appPath, "Concordance.zip");
            string newFile = DownloadFile(_ConcordanceZipRow.Field<string>("URL"), fileSave);
            if (newFile != string.Empty)
            {
                //file has downloaded successfully. 
                UnzipFile(fileSave, ConcordancePath());
                if (!CheckConcordance())
                {
                    try
                    {
                        File.Delete(fileSave);
                    }
                    catch {/*Does it matter that the Zip wasn't delete - Not Really*/ }
                }
            }
        }

        /// <summary>
        /// Same steps as UpdateBible, using Dictionary.zip and Dictionary.db.
        /// </summary>
        public void UpdateDictionary()
        {
            string codeBase = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string appPath = Path.GetDirectoryName(codeBase);

            string fileSave = Path.Combine(appPath, "Dictionary.zip");
            string newFile = DownloadFile(_DictionaryZipRow.Field<string>("URL"), fileSave);
            if (newFile != string.Empty)
            {
                //file has downloaded successfully. 
                UnzipFile(newFile, DictionaryPath());
                if (!CheckDictionary())
                {
                    try
                    {
                        File.Delete(fileSave);
                    }
                    catch {/*Does it matter that the Zip wasn't delete - Not Really*/ }
                }
            }
        }


        /// <summary>
        /// Only the first entry in the archive is extracted, overwriting outputFile; an empty
        /// archive makes Entries[0] throw.
        /// </summary>
        private void UnzipFile(string SourceFile, string outputFile)
        {
            using (ZipArchive archive = ZipFile.Open(SourceFile, ZipArchiveMode.Read))
            {
                ZipArchiveEntry entry = archive.Entries[0];
                entry.ExtractToFile(outputFile, true);
            }
        }

        /// <summary>
        /// Returns the save path on success and an empty string on any failure; the Update methods
        /// test for the empty string before unzipping.
        /// </summary>
        private string DownloadFile(string URL, string SaveFilePath)
        {
            try
            {

                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(URL, SaveFilePath);
                    client.Dispose();
                }
                return SaveFilePath;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        #endregion
        #endregion
    }
}
