/*
 * Builds the three SQLite files the program reads, in the folder the DBAccess assembly was loaded
 * from, at most once per process. Make deletes any earlier Bibles.db, Concordance.db and
 * Dictionary.db, then runs the shipped Bibles.sql schema and adds two translations and the Verses
 * rows. It also gives the concordance file only a user_version, and creates a small dictionary
 * with synonyms and antonyms. Execute opens a new connection for each statement and binds its
 * extra values by position as @p0, @p1 and so on. Test classes call Make from their constructors,
 * so only the first test of a run rebuilds the files.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace Tests
{
    /// <summary>
    /// The program's data files, made once per run beside the program from its Bibles.sql and the
    /// tests' own verses: translations TST (Genesis 1-2, John 1) and ALT (Genesis 1, John 1).
    /// </summary>
    public static class ProgramData
    {
        /// <summary>
        /// Resolved once from the assembly's location, and every path handed to Execute goes
        /// through PathOf onto this folder.
        /// </summary>
        public static readonly string Folder = Path.GetDirectoryName(typeof(DBAccess.DB).Assembly.Location);
        /// <summary>
        /// Set before any file is touched, so later calls return at once even if the first Make
        /// threw part way.
        /// </summary>
        private static bool made;

        public static readonly object[][] Verses =
        {
            new object[] { "TST", 1, 1, 3, "And God said, Let there be light: and there was light." },
            new object[] { "TST", 1, 1, 1, "In the beginning God created the heaven and the earth." },
            new object[] { "TST", 1, 1, 2, "And the earth was without form, and void; and darkness was upon the face of the deep." },
            new object[] { "TST", 1, 2, 1, "Thus the heavens and the earth were finished, and all the host of them." },
            new object[] { "TST", 1, 2, 2, "And on the seventh day God ended his work which he had made." },
            new object[] { "TST", 43, 1, 1, "In the beginning was the Word, and the Word was with God, and the Word was God." },
            new object[] { "TST", 43, 1, 5, "And the light shineth in darkness; and the darkness comprehended it not." },
            new object[] { "ALT", 1, 1, 1, "In the beginning, God created the heavens and the earth." },
            new object[] { "ALT", 43, 1, 1, "In the beginning was the Word, and the Word was with God, and the Word was God." },
            new object[] { "ALT", 43, 1, 5, "The light shines in the darkness, and the darkness hasn't overcome it." },
        };

        public static string PathOf(string file)
        {
            return Path.Combine(Folder, file);
        }

        public static void Make()
        {
            if (made)
                return;
            made = true;
            // File.Delete does not throw when the file is absent, so the first run on a clean
            // folder passes here too.
            foreach (string file in new[] { "Bibles.db", "Concordance.db", "Dictionary.db" })
                File.Delete(PathOf(file));

            Execute("Bibles.db", File.ReadAllText(PathOf("Bibles.sql")));
            // The database assigns the IDs; the verse inserts look them up by translation code
            // rather than assuming values.
            Execute("Bibles.db", "INSERT INTO Bibles (Translation) VALUES ('TST'), ('ALT')");
            foreach (object[] verse in Verses)
            {
                // The subselect turns @p0, the translation code, into the Bibles ID inserted just
                // above, so this must follow the Bibles insert.
                Execute("Bibles.db", "INSERT INTO BibleChapterVerse (BibleID, BookID, Chapter, Verse, VerseText) " +
                    "VALUES ((SELECT ID FROM Bibles WHERE Translation = @p0), @p1, @p2, @p3, @p4)", verse);
            }
            // No tables are created here; WindowTests expects the program to build
            // TSTConcordanceWords in this file on its first window load.
            Execute("Concordance.db", "PRAGMA user_version = 1");
            // The light definition holds HTML bold markup, which the window tests read back both
            // as HTML and as plain text.
            Execute("Dictionary.db",
                "CREATE TABLE Dictionary (Word NVARCHAR(255) PRIMARY KEY, Dictionary NVARCHAR(255), Definition TEXT, PartofSpeech NVARCHAR(255));" +
                "CREATE TABLE Synonym (Word NVARCHAR(255), Synonym NVARCHAR(255));" +
                "CREATE TABLE Antonym (Word NVARCHAR(255), Antonym NVARCHAR(255));" +
                "INSERT INTO Dictionary VALUES ('light', 'Test', 'That which makes things <b>visible</b>.', 'noun'), ('firmament', 'Test', 'The vault of the sky.', 'noun');" +
                "INSERT INTO Synonym VALUES ('light', 'radiance'), ('light', 'brightness');" +
                "INSERT INTO Antonym VALUES ('light', 'darkness');");
        }

        public static void Execute(string file, string sql, params object[] values)
        {
            // Each call opens and closes its own connection, so every statement commits by itself
            // and SQLite creates the file if it does not exist.
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + PathOf(file)))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    // Value i becomes parameter @pi, so the SQL must name its parameters in the
                    // same order as the values.
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
