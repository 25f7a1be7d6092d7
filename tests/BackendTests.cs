/*
 * Drives each DB back end through the same calls in a theory: first with working SQL, then with
 * statements against a table that does not exist, checking the answer each call gives. The back
 * end and its command type are chosen from the kind string, and server details come from
 * environment variables. The other facts cover three areas: the config-reading constructors in a
 * separate domain, the SQLite constructors and shrink, and the failure answers of MSSQL and CSV.
 * Being in the xUnit "Program" collection keeps these tests from running in parallel with the rest
 * of that collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using DBAccess;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every member of DB against each back end these machines have: SQLite files, the MariaDB
    /// server that tests/run starts (mySQL), and the same server through its ODBC data source.
    /// </summary>
    [Collection("Program")]
    public class BackendTests
    {
        /// <summary>
        /// Reads DBACCESS_TEST_ plus the given name from the environment. An unset variable gives
        /// null, which is passed on to the constructors as it is.
        /// </summary>
        private static string Setting(string name)
        {
            return Environment.GetEnvironmentVariable("DBACCESS_TEST_" + name);
        }

        /// <summary>
        /// This is static, so every SQLite row of the theory in one run shares the same temporary
        /// file, while the GUID keeps separate runs apart.
        /// </summary>
        private static readonly string SQLiteFile = Path.Combine(Path.GetTempPath(), "dbaccess-" + Guid.NewGuid() + ".db");

        /// <summary>
        /// Any kind other than SQLite and mySQL, ODBC included, gets an ODBC connection.
        /// </summary>
        private static DB Backend(string kind)
        {
            switch (kind)
            {
                case "SQLite": return new SQLite(SQLiteFile);
                case "mySQL": return new mySQL(Setting("SERVER"), Setting("DATABASE"), Setting("USER"), Setting("PASSWORD"));
                default: return new ODBC(Setting("SERVER"), Setting("DATABASE"), Setting("USER"), Setting("PASSWORD"));
            }
        }

        /// <summary>
        /// Builds the provider's own command type for the back end, with no connection set, for the
        /// overloads that take a DbCommand instead of SQL text.
        /// </summary>
        private static DbCommand Command(string kind, string sql)
        {
            switch (kind)
            {
                case "SQLite": return new SQLiteCommand(sql);
                case "mySQL": return new MySqlCommand(sql);
                default: return new OdbcCommand(sql);
            }
        }

        /// <summary>
        /// The queue keeps argument order, so batches and query lists run in the order they are
        /// written.
        /// </summary>
        private static Queue<T> Queue<T>(params T[] items)
        {
            return new Queue<T>(items);
        }

        [Theory]
        [InlineData("SQLite", "AUTOINCREMENT", true, true)]
        [InlineData("mySQL", "AUTO_INCREMENT", true, true)]
        // ODBC pings with SQL Server's GETDATE(), which MariaDB lacks; and Mono's ODBC provider has
        // no schema collections, so TableExists and ShowTables can't run through it here.
        [InlineData("ODBC", "AUTO_INCREMENT", false, false)]
        public void EveryMemberWorksAndFailuresGiveTheirAnswers(string kind, string autoIncrement, bool pings, bool schema)
        {
            DB db = Backend(kind);
            // The kind is part of the table name because mySQL and ODBC reach the same server and
            // would otherwise share one table.
            string table = "Items" + kind;
            string insert = "INSERT INTO " + table + " (Name, Made) VALUES ";

            // Dropping first restarts the numbering at 1 on the server back ends, whose tables
            // outlive a run, so the IDs asserted below hold on every run.
            Assert.True(db.executeDBCommand("DROP TABLE IF EXISTS " + table));
            Assert.True(db.executeDBCommand("CREATE TABLE " + table + " (ID INTEGER PRIMARY KEY " + autoIncrement + ", Name VARCHAR(50), Made DATETIME)"));
            Assert.Equal(1, db.executeAutoIncInsertCommand(insert + "('one', '2020-01-02 03:04:05')"));
            Assert.Equal(2, db.executeAutoIncInsertCommand(Command(kind, insert + "('two', '2020-01-02 03:04:05')")));
            Assert.True(db.executeBatch(Queue(insert + "('three', NULL)", insert + "('four', NULL)")));
            // After the two-statement batch, LastIdentity is the ID of the later insert, which is
            // four.
            Assert.Equal(4, db.LastIdentity);
            Assert.True(db.executeBatch(Queue(Command(kind, insert + "('five', NULL)"))));
            Assert.True(db.executeDBCommand(Command(kind, "UPDATE " + table + " SET Name = 'FIVE' WHERE ID = 5")));
            // Only IDs 4 and 5 are above 3, so two rows change. Rows 1 and 2 keep their 2020 time
            // and row 3 keeps NULL.
            Assert.Equal(2, db.executeDBCommandRowsAffected("UPDATE " + table + " SET Made = '2021-06-07 08:09:10' WHERE ID > 3"));

            DataTable names = db.Query("SELECT Name FROM " + table + " ORDER BY ID");
            Assert.Equal("Result", names.TableName);
            Assert.Equal(new[] { "one", "two", "three", "four", "FIVE" }, names.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            // The second query names a missing table. It is left out of the set while the other
            // two tables keep their given names, so one failing query does not fail the whole
            // call.
            DataSet set = db.Query(Queue("SELECT * FROM " + table, "SELECT * FROM Missing", "SELECT COUNT(*) FROM " + table), Queue("All", "Missing", "Count"));
            Assert.Equal(new[] { "All", "Count" }, set.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(5, set.Tables["All"].Rows.Count);
            // The integer type that COUNT(*) comes back as depends on the provider, and
            // Convert.ToInt32 accepts any of them.
            Assert.Equal(5, Convert.ToInt32(set.Tables["Count"].Rows[0][0]));
            Assert.Equal(5, db.getScalarInteger("SELECT COUNT(*) FROM " + table));
            // Row 5 got this time from the update above.
            Assert.Equal(new DateTime(2021, 6, 7, 8, 9, 10), db.getScalarDate("SELECT Made FROM " + table + " WHERE ID = 5"));
            Assert.Equal("two", db.getScalarString("SELECT Name FROM " + table + " WHERE ID = 2"));
            if (schema)
            {
                Assert.True(db.TableExists(table));
                Assert.False(db.TableExists("Missing"));
                Assert.Contains(table, db.ShowTables().Rows.Cast<DataRow>().Select(r => (string)r["TABLE_NAME"]));
            }
            Assert.Equal(pings, db.PingDB());

            // The second statement fails, and the count of five that follows shows the first
            // insert of the batch was not kept either.
            Assert.False(db.executeBatch(Queue(insert + "('six', NULL)", "INSERT INTO Missing VALUES (1)")));
            Assert.Equal(5, db.getScalarInteger("SELECT COUNT(*) FROM " + table));
            // Each call from here on hits the missing table and gives that call's failure answer:
            // the table name Empty, -1, the sentinel date in 1900, the string Error, and -1 rows.
            Assert.Equal("Empty", db.Query("SELECT * FROM Missing").TableName);
            Assert.Equal(-1, db.getScalarInteger("SELECT ID FROM Missing"));
            Assert.Equal(new DateTime(1900, 1, 1), db.getScalarDate("SELECT Made FROM Missing"));
            Assert.Equal("Error", db.getScalarString("SELECT Name FROM Missing"));
            Assert.Equal(-1, db.executeDBCommandRowsAffected("DELETE FROM Missing"));
        }

        /// <summary>
        /// The parameterless constructors read the program's config, found beside DBAccess.dll; so
        /// they run in a domain of their own, with a config naming the test server and holding a
        /// comment. Every instance after the first must read it too, and SQL Server gets the
        /// configured login.
        /// </summary>
        [Fact]
        public void EveryConfigBuiltConnectionReadsTheSettings()
        {
            // Each pair splits into a setting name and an environment variable suffix, so
            // "dbServer SERVER" becomes a dbServer setting holding DBACCESS_TEST_SERVER.
            string settings = string.Concat(new[] { "dbServer SERVER", "dbName DATABASE", "dbUserName USER", "dbPassword PASSWORD" }
                .Select(pair => pair.Split(' ')).Select(pair => "<setting name=\"" + pair[0] + "\"><value>" + Setting(pair[1]) + "</value></setting>"));
            // The config places an XML comment ahead of the settings. The array comes back from
            // what QueryThroughSecondInstances stores under "result" in the other domain.
            string[] answers = (string[])Domain.Run("<configuration><userSettings><Settings><!-- the test server -->" + settings + "</Settings></userSettings></configuration>", QueryThroughSecondInstances);

            // The first two answers are the database names from the mySQL and ODBC queries. The
            // third is the MSSQL connection string.
            Assert.Equal(new[] { Setting("DATABASE"), Setting("DATABASE") }, answers.Take(2));
            Assert.EndsWith(";User Id=" + Setting("USER") + ";Password=" + Setting("PASSWORD"), answers[2]);
        }

        /// <summary>
        /// This is static and captures nothing, so DoCallBack can run it in the other domain.
        /// </summary>
        private static void QueryThroughSecondInstances()
        {
            // These first instances are discarded, so the queries below go through a second
            // instance of each class.
            new mySQL();
            new ODBC();
            AppDomain.CurrentDomain.SetData("result", new[] { new mySQL().getScalarString("SELECT DATABASE()"), new ODBC().getScalarString("SELECT DATABASE()"), new MSSQL().ConnectionString });
        }

        [Fact]
        public void EachSQLiteConstructorReachesItsFileAndShrinkKeepsTheData()
        {
            ProgramData.Make();
            // The parameterless constructor opens the program's database, whose Bibles table must
            // list a TST translation.
            Assert.Contains("TST", new SQLite().Query("SELECT Translation FROM Bibles").Rows.Cast<DataRow>().Select(r => (string)r[0]));

            string named = Path.Combine(ProgramData.Folder, "DBAccessTest.db");
            // Deleting first means the existence check below proves that the two-argument
            // constructor created the file under the given name in the program's folder.
            File.Delete(named);
            Assert.True(new SQLite("Server", "DBAccessTest").executeDBCommand("CREATE TABLE Named (Value INTEGER)"));
            Assert.True(File.Exists(named));
            // The four-argument constructor, given an empty user and password, finds the table
            // made through the two-argument one, so it reaches the same file.
            Assert.True(new SQLite("Server", "DBAccessTest", "", "").TableExists("Named"));

            SQLite file = new SQLite(Path.Combine(Path.GetTempPath(), "dbaccess-shrink-" + Guid.NewGuid() + ".db"));
            file.executeDBCommand("CREATE TABLE Kept (Value INTEGER)");
            file.executeDBCommand("INSERT INTO Kept VALUES (7)");
            // The value inserted before shrinking must still read back after it.
            file.ShrinkDatabase();
            Assert.Equal(7, file.getScalarInteger("SELECT Value FROM Kept"));
        }

        [Fact]
        public void SqlServerAndCsvGiveTheirFailureAnswers()
        {
            // Points at the test server with a database and login that do not work, so every call
            // below takes its failure path.
            MSSQL sqlServer = new MSSQL(Setting("SERVER"), "Missing", "nobody", "nothing");
            Assert.Equal("Empty", sqlServer.Query("SELECT 1").TableName);
            Assert.Equal(-1, sqlServer.getScalarInteger("SELECT 1"));
            Assert.Equal(new DateTime(1900, 1, 1), sqlServer.getScalarDate("SELECT GETDATE()"));
            Assert.Equal("Error", sqlServer.getScalarString("SELECT 'x'"));
            Assert.False(sqlServer.PingDB());

            string csv = Path.Combine(Path.GetTempPath(), "dbaccess-" + Guid.NewGuid() + ".csv");
            File.WriteAllText(csv, "a,b\n1,2\n");
            // A query on this CSV file gives a table named Empty, the same answer the other back
            // ends give on failure.
            Assert.Equal("Empty", new CSV().Query(csv, "SELECT * FROM x").TableName);
            File.Delete(csv);
        }
    }
}
