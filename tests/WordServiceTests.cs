using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using CaldeVan;
using CaldeVan.Data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The dictionary and thesaurus updates against the word-service stand-in, in name order: the
    /// thesaurus update follows the dictionary update, as the program's users run them.
    /// </summary>
    [Collection("Program")]
    [TestCaseOrderer("Tests.ByName", "Tests")]
    public class WordServiceTests
    {
        public WordServiceTests()
        {
            ProgramData.Make();
            Assert.True(Server.Port > 0);
        }

        /// <summary>
        /// The messages the update behind the window's handler shows, once each: every window
        /// made in this run still listens to the one word service.
        /// </summary>
        private static List<string> Click(string handler)
        {
            List<string> messages = null;
            Ui.Run(() =>
            {
                frmBibleBook window = new frmBibleBook();
                messages = Ui.WithDialogs(() => Ui.Call(window, handler)).Distinct().ToList();
                window.Dispose();
            });
            return messages;
        }

        private static string Stored(string sql)
        {
            return new DBAccess.SQLite("Bible", "Dictionary").getScalarString(sql);
        }

        [Fact]
        public void A_DictionaryUpdateStoresDefinitionsOfUndefinedWords()
        {
            List<string> messages = Click("btnUpdateDictionary_Click");

            Assert.Contains("Added 3 Words to Dictionary", messages.Single());
            Assert.Equal("The world on which we live; also dry land.", DictionaryService.getInstance.Definition("earth"));
            Assert.Equal("Sample Dictionary", Stored("SELECT Dictionary FROM Dictionary WHERE Word = 'beginning'"));
        }

        [Fact]
        public void B_ThesaurusUpdateAddsSynonymsAntonymsAndDefinitions()
        {
            List<string> bigHuge = new List<string>();
            WordService.getInstance.NotifyThesaurusUpdated += (sender, status) => bigHuge.Add(status.Message);
            Ui.Run(() => Ui.WithDialogs(() => WordService.getInstance.UpdateThesaurusWithBigHugeWebService()));
            Assert.Equal(new[] { "Checking 3 Words with BigHugeLabs.com", "Added 6 Entries to Thesaurus" }, bigHuge);
            Assert.Equal(new[] { "land", "world" }, SynonymService.Synonyms("earth").OrderBy(s => s));

            List<string> messages = Click("btnUpdateThesaurus_Click");

            Assert.Equal(3, messages.Count);
            Assert.Contains("Words with Stands4.com", messages[0]);
            Assert.Matches(@"Added \d+ Entries to Thesaurus", messages[1]);
            Assert.Matches(@"Added \d+ Words to Dictionary", messages[2]);
            DataTable thesaurus = WordService.SearchThesaurus("earth");
            Assert.Equal(new[] { "Antonym heaven", "Synonym land", "Synonym world" }, thesaurus.Rows.Cast<DataRow>().Select(r => r["Type"] + " " + r["Result"]).Distinct().OrderBy(s => s));
            Assert.Equal("heaven", Stored("SELECT Antonym FROM Antonym WHERE Word = 'earth'"));
        }

        [Fact]
        public void C_DictionaryCheckFactoryGivesTheFirstServiceThatAnswers()
        {
            Assert.IsType<AonWwareDictionaryCheck>(DictonaryCheckFactory.GetDictionaryCheck());

            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                Assert.Null(DictonaryCheckFactory.GetDictionaryCheck());
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }

    public class ByName : Xunit.Sdk.ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : Xunit.Abstractions.ITestCase
        {
            return testCases.OrderBy(c => c.TestMethod.Method.Name);
        }
    }
}
