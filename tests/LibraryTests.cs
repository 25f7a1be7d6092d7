using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using DBAccess;
using DBAccess.CyvoVex;
using iTextSharp.text;
using iTextSharp.text.pdf;
using netDumbster.smtp;
using Xunit;

namespace Tests
{
    /// <summary>The services of 001_DBAccess beside the back ends.</summary>
    [Collection("Program")]
    public class LibraryTests
    {
        [Fact]
        public void ConfigReaderReadsTheProgramsUserSettingsWithDefaults()
        {
            ConfigReader config = ConfigReader.getInstance;

            Assert.Equal("SQLite", ConfigReader.dbType);
            Assert.Equal("Bibles", ConfigReader.dbName);
            Assert.Equal("errors@reports.example", ConfigReader.ErrorReportEmail);
            Assert.Equal("", ConfigReader.dbServer);
            Assert.Equal("", ConfigReader.dbUserName);
            Assert.False(ConfigReader.dbIntegratedSecurity);
            // A setting the config leaves out, here dbPassword, is reported as not existing.
            Assert.False(ConfigReader.ConfigValueExists("dbPassword"));

            // With an empty configuration, dbType falls back to an empty string and the SMTP
            // server to localhost, joined here by a bar.
            Assert.Equal("|localhost", Domain.Run("<configuration />", ReadDefaults));
        }

        /// <summary>
        /// This is static and captures nothing, so DoCallBack can run it in the other domain.
        /// </summary>
        private static void ReadDefaults()
        {
            ConfigReader config = ConfigReader.getInstance;
            AppDomain.CurrentDomain.SetData("result", ConfigReader.dbType + "|" + ConfigReader.ErrorReportSMTPServer);
        }

        /// <summary>
        /// Builds a one-page PDF with two text fields, Name and Town, each holding "blank" in its
        /// own rectangle. An empty password leaves the file unencrypted. Any other password becomes
        /// both the user and owner password, with 128-bit encryption and printing allowed.
        /// </summary>
        private static string MakeForm(string password)
        {
            string file = Path.Combine(Path.GetTempPath(), "form-" + Guid.NewGuid() + ".pdf");
            using (FileStream stream = new FileStream(file, FileMode.Create))
            {
                Document document = new Document();
                PdfWriter writer = PdfWriter.GetInstance(document, stream);
                if (password != "")
                    writer.SetEncryption(System.Text.Encoding.UTF8.GetBytes(password), System.Text.Encoding.UTF8.GetBytes(password), PdfWriter.AllowPrinting, PdfWriter.STRENGTH128BITS);
                document.Open();
                document.Add(new Paragraph("Form"));
                foreach (string name in new[] { "Name", "Town" })
                {
                    TextField field = new TextField(writer, new Rectangle(100, name == "Name" ? 700 : 650, 300, name == "Name" ? 720 : 670), name);
                    field.Text = "blank";
                    writer.AddAnnotation(field.GetTextField());
                }
                document.Close();
            }
            return file;
        }

        [Fact]
        public void PdfFormReadsAndFillsFormsWithOrWithoutPasswordFlattenedOrNot()
        {
            PDFForm pdf = new PDFForm();
            DataTable data = pdf.createFormFieldTable();
            Assert.Equal(new[] { "FieldName", "FieldValue" }, data.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Empty(data.Rows);
            data.Rows.Add("Name", "Ada");
            data.Rows.Add("Town", "Leeds");

            string form = MakeForm("");
            // The rows are sorted because field order in the table is not what is being checked.
            Assert.Equal(new[] { "Name=blank", "Town=blank" }, pdf.getData(form).Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]).OrderBy(s => s));
            string filled = form + ".filled.pdf";
            pdf.fillForm(form, filled, data);
            Assert.Equal(new[] { "Name=Ada", "Town=Leeds" }, pdf.getData(filled).Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]).OrderBy(s => s));
            string flat = form + ".flat.pdf";
            pdf.fillForm(form, flat, data, "", true);
            // A flattened form keeps no fields, so getData finds no rows.
            Assert.Equal(0, pdf.getData(flat).Rows.Count);

            string locked = MakeForm("secret");
            string unlocked = locked + ".filled.pdf";
            pdf.fillForm(locked, unlocked, data, "secret");
            // The filled copy of the locked form is read back with iTextSharp, giving the same
            // password.
            Assert.Equal("Ada", new PdfReader(unlocked, System.Text.Encoding.UTF8.GetBytes("secret")).AcroFields.GetField("Name"));
            // A file that does not exist gives an empty table.
            Assert.Empty(pdf.getData(Path.Combine(Path.GetTempPath(), "missing.pdf")).Rows);
        }

        [Fact]
        public void AFailingQueryMailsTheErrorReport()
        {
            SimpleSmtpServer smtp = SimpleSmtpServer.Start(25);
            try
            {
                new SQLite(Path.Combine(Path.GetTempPath(), "dbaccess-mail-" + Guid.NewGuid() + ".db")).Query("SELECT * FROM NoSuchTable");
                // Polls every 100 ms, up to 100 times, so the report has ten seconds to arrive.
                for (int i = 0; i < 100 && smtp.ReceivedEmailCount == 0; i++)
                    Thread.Sleep(100);

                SmtpMessage mail = smtp.ReceivedEmail.Single();
                Assert.Equal("errors@reports.example", mail.ToAddresses.Single().Address);
                Assert.Contains("NoSuchTable", mail.MessageParts[0].BodyData);
                Assert.Contains("An Error Occured for : " + Environment.UserName, mail.MessageParts[0].BodyData);

                // Reported before anything made the reporter.
                Func<bool> reported = () => smtp.ReceivedEmail.Any(m => m.MessageParts[0].BodyData.Contains("Reported first"));
                // The new domain's config has no settings, and the report is sent before any other
                // DBAccess object exists there. The waiting runs as whileLoaded, so the mail can
                // arrive before the domain is unloaded.
                Domain.Run("<configuration><userSettings /></configuration>", () => ErrorReporter.sendErrorReport("Reported first"), () =>
                {
                    for (int i = 0; i < 100 && !reported(); i++)
                        Thread.Sleep(100);
                });
                Assert.True(reported());
            }
            finally
            {
                smtp.Stop();
            }
        }

        [Fact]
        public void WebServiceReadsAPagesTableAndUpdateCheckComparesHashes()
        {
            Assert.True(Server.Port > 0);
            WebService page = new WebService("https://updates.example/qStudyAid/bibles.php");
            Assert.True(page.Download());
            DataTable table = page.Query();
            Assert.Equal(new[] { "File", "FileName", "HASH", "URL" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("Bibles.zip", table.Rows[1]["FileName"]);
            Assert.Equal("https://updates.example/qStudyAid/Bibles.zip", table.Rows[1]["URL"]);
            Assert.False(new WebService("http://updates.example/missing.php").Download());

            byte[] bytes = System.Text.Encoding.ASCII.GetBytes("abc");
            // The hex string is the MD5 of "abc", so the two hashes match and no update is needed.
            WebUpdateCheck same = new WebUpdateCheck(bytes, "900150983cd24fb0d6963f7d28e17f72");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", same.CurrentHash());
            Assert.False(same.NeedUpdate());
            // Row 0 holds the MD5 of the served Bibles.db, which differs from the hash of "abc".
            Assert.True(new WebUpdateCheck(bytes, (string)table.Rows[0]["HASH"]).NeedUpdate());
        }

        [Fact]
        public void FormModeMonitorRaisesTheNewMode()
        {
            FormModeMonitor monitor = new FormModeMonitor();
            string raised = null;
            monitor.ModeChanged += (sender, e) => raised = e.Mode;

            // Setting Mode raises ModeChanged carrying the mode just set.
            monitor.Mode = FormModeMonitor.EDIT;

            Assert.Equal("EDIT", raised);
            // A FormModeEventArgs made without a mode carries READ.
            Assert.Equal("READ", new FormModeEventArgs().Mode);
        }

        [Fact]
        public void FactoryGivesMondaysAndTheUserAndSingletonOneInstance()
        {
            // The Sunday, the Wednesday and the Monday itself of one week all give that week's
            // Monday at midnight, so weeks run Monday to Sunday and the time of day is dropped.
            Assert.Equal(new DateTime(2026, 12, 14), DBAccess.DBFactory.Factory.MondayDate(new DateTime(2026, 12, 20, 15, 30, 0)));
            Assert.Equal(new DateTime(2026, 12, 14), DBAccess.DBFactory.Factory.MondayDate(new DateTime(2026, 12, 16)));
            Assert.Equal(new DateTime(2026, 12, 14), DBAccess.DBFactory.Factory.MondayDate(new DateTime(2026, 12, 14, 9, 0, 0)));
            Assert.Equal(Environment.UserName, DBAccess.DBFactory.Factory.currentUser());
            Assert.Equal(Environment.UserDomainName, DBAccess.DBFactory.Factory.GetUserDomain());
            Assert.Same(Singleton.Instance, Singleton.Instance);
        }
    }
}
