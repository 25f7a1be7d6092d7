/*
 * Exercises the dictionary and thesaurus updates against the server that Server starts, which web
 * requests reach through the default proxy. ByName orders the tests by method name, and the A_ to
 * D_ prefixes fix the run order. Under that order the C_ test runs before D_, although D_ is
 * declared first. Click builds a window, calls one of its private handlers inside WithDialogs, and
 * returns the texts of the message boxes that appear. Stored reads one value back through the
 * program's own DBAccess class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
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
            // Touching Server.Port runs Server's static initializer, which starts the server,
            // waits for its port and sets the default proxy before any update request.
            Assert.True(Server.Port > 0);
        }

        /// <summary>
        /// The messages the update behind the window's handler shows, once each: every window
        /// made in this run still listens to the one word service.
        /// </summary>
        private static List<string> Click(string handler)
        {
            // Assigned on the UI thread inside Run and read only after Run returns.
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
            // Collects every status message the thesaurus update raises, in the order it raises
            // them.
            WordService.getInstance.NotifyThesaurusUpdated += (sender, status) => bigHuge.Add(status.Message);
            // Called directly rather than through a window; WithDialogs closes any message box the
            // update opens.
            Ui.Run(() => Ui.WithDialogs(() => WordService.getInstance.UpdateThesaurusWithBigHugeWebService()));
            Assert.Equal(2, bigHuge.Count);
            Assert.Matches(@"Checking \d+ Words with BigHugeLabs.com", bigHuge[0]);
            Assert.Equal("Added 6 Entries to Thesaurus", bigHuge[1]);
            Assert.Equal(new[] { "land", "world" }, SynonymService.Synonyms("earth").OrderBy(s => s));

            List<string> messages = Click("btnUpdateThesaurus_Click");

            Assert.Contains(messages, m => Regex.IsMatch(m, @"Checking \d+ Words with Stands4.com"));
            Assert.Contains(messages, m => Regex.IsMatch(m, @"Added \d+ Entries to Thesaurus"));
            Assert.Contains(messages, m => Regex.IsMatch(m, @"Added \d+ Words to Dictionary"));
            DataTable thesaurus = WordService.SearchThesaurus("earth");
            // Distinct removes repeated type and word pairs before comparing.
            Assert.Equal(new[] { "Antonym heaven", "Synonym land", "Synonym world" }, thesaurus.Rows.Cast<DataRow>().Select(r => r["Type"] + " " + r["Result"]).Distinct().OrderBy(s => s));
            Assert.Equal("heaven", Stored("SELECT Antonym FROM Antonym WHERE Word = 'earth'"));
            Assert.Contains("firmament", WordService.Words());

            AntonymService.getInstance.AddEntry(new AntonymEntry("first", "last"));
            AntonymService.SaveWords();
            AntonymService.Refresh();
            // After the one added entry is saved and reloaded, two rows are expected to have last
            // as either the word or the antonym.
            Assert.Equal("2", Stored("SELECT COUNT(*) FROM Antonym WHERE 'last' IN (Word, Antonym)"));
        }

        [Fact]
        public void D_DictionaryServiceMakesItsTableOnAFreshDatabase()
        {
            // "True A pause." is the string SaveToAFreshDictionary stores: the SaveWords result
            // True, a space, then the definition read back for selah.
            Assert.Equal("True A pause.", Domain.Run("<configuration><userSettings /></configuration>", SaveToAFreshDictionary));
        }

        private static void SaveToAFreshDictionary()
        {
            DictionaryService service = DictionaryService.getInstance;
            service.AddEntry(new DictionaryEntry("selah", "Test", "A pause."));
            bool saved = DictionaryService.SaveWords();
            DictionaryService.Refresh();
            // The result is stored as data on the current AppDomain under the key result, rather
            // than being returned.
            AppDomain.CurrentDomain.SetData("result", saved + " " + service.Definition("selah"));
        }

        [Fact]
        public void C_DictionaryCheckFactoryGivesTheFirstServiceThatAnswers()
        {
            // While the server is reachable, the factory is expected to return an
            // AonawareDictionaryCheck.
            Assert.IsType<AonawareDictionaryCheck>(DictonaryCheckFactory.GetDictionaryCheck());

            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Port 1 on the loopback address is given as the proxy, so no service answers and the
            // factory returns null; the finally block restores the proxy for later tests.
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
            // Sorted by method name, so the A_, B_, C_ and D_ prefixes decide the order the tests
            // run in.
            return testCases.OrderBy(c => c.TestMethod.Method.Name);
        }
    }
}
