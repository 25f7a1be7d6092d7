/*
 * Downloads a page over HTTP with WebRequest and turns its HTML table into a DataTable whose
 * columns are all strings. Download must succeed before Query is called, because Query splits the
 * stored page text, which is null until a download finishes. Query cuts the page at each "<TR>",
 * hands header rows to GetTableFields and cell rows to GetDataRow, then builds one column per
 * header field and one row per cell row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Data;

namespace DBAccess.CyvoVex
{
    public class WebService
    {
        private string _URL;
        private string _WebContent;

        public WebService(string URL)
        {
            _URL = URL;
        }

        /// <summary>
        /// Any exception (bad URL, network or HTTP error) is swallowed, and the only sign of it is
        /// a false return.
        /// </summary>
        public bool Download()
        {
            bool blnSuccess = false;
            try
            {
                WebRequest Request = WebRequest.Create(_URL);
                using (WebResponse Response = Request.GetResponse())
                {
                    Stream ResponseStream = Response.GetResponseStream();
                    StreamReader Reader = new StreamReader(ResponseStream);
                    _WebContent = Reader.ReadToEnd();
                    Reader.Close();
                }
                blnSuccess = true;
            }
            catch
            {

            }
            return blnSuccess;
        }

        /// <summary>
        /// The split is case-sensitive, so lowercase "&lt;tr&gt;" tags do not start new rows, and
        /// the text before the first "&lt;TR&gt;" becomes a row of its own.
        /// </summary>
        private List<string> SplitIntoRows(string PageContent)
        {
            List<string> Sep = new List<string>();
            Sep.Add("<TR>");
            List<string> Rows = PageContent.Split(Sep.ToArray(), StringSplitOptions.None).ToList();
            return Rows;
        }

        private List<string> GetTableFields(string TableHeader)
        {
            List<string> Sep = new List<string>();
            Sep.Add("<TR>");
            Sep.Add("<TH>");
            Sep.Add("</TR>");
            Sep.Add("</TH>");
            // Example: "<TH>Name</TH><TH>Age</TH></TR>" splits into "", "Name", "", "Age", "", "",
            // and the loop below keeps only "Name" and "Age".
            List<string> Data = TableHeader.Split(Sep.ToArray(), StringSplitOptions.None).ToList();
            int intPointer = 0;
            while(intPointer < Data.Count)
            {
                // Empty or whitespace-only entries are removed in place. The index advances only
                // when nothing was removed, so the entry that shifts into the slot is still
                // checked; kept entries are not trimmed.
                if(Data[intPointer].TrimEnd() == String.Empty)
                {
                    Data.RemoveAt(intPointer);
                }
                else
                {
                    intPointer++;
                }
            }
            return Data;
        }

        private string[] GetDataRow(string DataLine)
        {
            List<string> Sep = new List<string>();
            Sep.Add("<TR>");
            Sep.Add("<TD>");
            Sep.Add("</TD>");
            Sep.Add("</TR>");
            Sep.Add("</TABLE>");
            Sep.Add("</BODY>");
            Sep.Add("</HTML");
            // Bare "<" and ">" also act as separators, so any other tag inside a cell is cut apart
            // and its name survives as an extra value.
            Sep.Add("<");
            Sep.Add(">");
            List<string> Data = DataLine.Split(Sep.ToArray(), StringSplitOptions.None).ToList();
            int intPointer = 0;
            while(intPointer < Data.Count)
            {
                if(Data[intPointer].TrimEnd() == String.Empty)
                {
                    Data.RemoveAt(intPointer);
                }
                else
                {
                    intPointer++;
                }
            }
            return Data.ToArray();
        }

        public DataTable Query()
        {
            DataTable Result = new DataTable("Result");
            List<string> PageRows = SplitIntoRows(_WebContent);
            List<string> FieldArray = new List<string>();
            List<string[]> DataRow = new List<string[]>();
            foreach (String Row in PageRows)
            {
                // The check runs on the upper-cased row, and when several rows hold "<TH>", the
                // last one sets the columns.
                if (Row.ToUpper().Contains("<TH>"))
                {
                    FieldArray = GetTableFields(Row);
                }
                if (Row.ToUpper().Contains("<TD>"))
                {
                    DataRow.Add(GetDataRow(Row));
                }
            }
            // Without a header row the result has no columns, and all cell rows are dropped.
            if ((FieldArray.Count > 0))
            {
                foreach (string FieldName in FieldArray)
                {
                    Result.Columns.Add(FieldName, typeof(String));
                }
                foreach (String[] row in DataRow)
                {
                    // Each string array fills the columns in order; a row with more values than
                    // columns makes Rows.Add throw.
                    Result.Rows.Add(row);
                }
            }
            return Result;
        }
    }
}
