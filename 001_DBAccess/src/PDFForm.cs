/*
 * Moves AcroForm field data between PDF files and two-column DataTables of field name and value.
 * getData reads a form's fields out, createFormFieldTable makes an empty table of the same shape,
 * and fillForm writes such a table into a copy of a form.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using iTextSharp.text.pdf;

namespace DBAccess
{
    public class PDFForm
    {
        /// <summary>
        /// Any failure clears the rows already added, so a bad file gives an empty table rather
        /// than an exception.
        /// </summary>
        public DataTable getData(string PDFFileName)
        {
            var retDataTable = new DataTable("PDFFormData");
            retDataTable.Columns.Add("FieldName", System.Type.GetType("System.String"));
            retDataTable.Columns.Add("FieldValue", System.Type.GetType("System.String"));

            try
            {
                using (var pdfFile = new iTextSharp.text.pdf.PdfReader(PDFFileName))
                {
                    var PDFFields = pdfFile.AcroFields;

                    //Pull the form fields from the PDF
                    var fields = PDFFields.Fields.Keys.AsEnumerable().ToList();
                    foreach (string fieldKey in fields)
                    {
                        retDataTable.Rows.Add(fieldKey, PDFFields.GetField(fieldKey).ToString());
                    }
                }
            }
            catch (Exception) { retDataTable.Rows.Clear(); }
            return retDataTable;
        }
        /// <summary>
        /// Rows are read by position, column 0 as the field name and column 1 as the value, so
        /// column names do not matter.
        /// </summary>
        public void fillForm(string InputFileName, string OutputFileName, DataTable data, string Password = "", Boolean FlattenForm = false)
        {
            PdfStamper ps = null;
            PdfReader pr;
            if (Password == "")
            {
                pr = new PdfReader(new iTextSharp.text.pdf.RandomAccessFileOrArray(InputFileName), null);
            }
            else
            {
                pr = new PdfReader(new iTextSharp.text.pdf.RandomAccessFileOrArray(InputFileName), System.Text.Encoding.UTF8.GetBytes(Password));
            }
            
            // The output is created or truncated only after the reader opened the input, so a
            // failure reading the input leaves an existing output file untouched.
            var fs = new System.IO.FileStream(OutputFileName, System.IO.FileMode.Create);
            // Both are closed on every path, also when setting a field throws.
            using (fs)
            using (pr)
            {
                ps = new PdfStamper(pr, fs);
                AcroFields af = ps.AcroFields;

                //Put the data into the pdf form fields
                foreach (DataRow dr in data.Rows)
                {
                    af.SetField(dr.ItemArray[0].ToString(), dr.ItemArray[1].ToString());
                }
                // Flattening turns the fields into fixed page content, so the output form is no
                // longer editable.
                ps.FormFlattening = FlattenForm;
                // Close writes the stamped PDF to the stream, so it has to run before the using
                // blocks dispose the stream and reader.
                ps.Close();
            }
        }
        public DataTable createFormFieldTable()
        {
            var retDataTable = new DataTable("PDFForm");
            retDataTable.Columns.Add("FieldName", typeof(System.String));
            retDataTable.Columns.Add("FieldValue", typeof(System.String));
            retDataTable.TableName = "PDFForm";
            return retDataTable;
        }

    }

}
