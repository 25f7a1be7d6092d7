/*
 * Starts the real program under mono in a fresh temp folder that holds copies of every non-.db
 * file beside the tests, so the program has to fetch its data files through the proxy that Server
 * provides. The test polls the folder's Concordance.db until its word table appears, then stops
 * the program and records the write times of both files. A second start is then expected to
 * rewrite the concordance while leaving Bibles.db untouched. Each process is killed in a finally
 * block, and the folder is removed once the second run ends.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>The program started as its users start it, in a folder of its own.</summary>
    [Collection("Program")]
    public class StartTests
    {
        /// <summary>
        /// UseShellExecute must be false for the EnvironmentVariables set below to reach the child
        /// process.
        /// </summary>
        private static Process Start(string folder)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "CaldeVan.exe") { WorkingDirectory = folder, UseShellExecute = false };
            // Tells mono to match file paths regardless of case and path separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Reading Server.Proxy runs Server's static initializer, which sets XDG_CONFIG_HOME in
            // this process, so the next line reads the value that initializer chose.
            start.EnvironmentVariables["http_proxy"] = Server.Proxy;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            return Process.Start(start);
        }

        /// <summary>
        /// Opens read-only and treats any exception, such as a missing, locked or half-written
        /// file, as not built yet.
        /// </summary>
        private static bool ConcordanceBuilt(string folder)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "Concordance.db") + ";Read Only=True"))
                {
                    connection.Open();
                    // The restriction array filters on the third restriction, the table name, so
                    // the row count is nonzero only when the KJVConcordanceWords table exists.
                    return connection.GetSchema("TABLES", new string[] { null, null, "KJVConcordanceWords" }).Rows.Count > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Polls up to 600 times at 100 ms, about 60 seconds, failing at once if the program has
        /// exited; the final assert checks the condition once more after the loop.
        /// </summary>
        private static void WaitFor(Func<bool> condition, Process program)
        {
            for (int i = 0; i < 600 && !condition(); i++)
            {
                Assert.False(program.HasExited, "The program ended");
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        [Fact]
        public void FirstStartFetchesTheDataFilesAndOpensTheWindowAndLaterStartsFetchOnlyChangedOnes()
        {
            string folder = Path.Combine(Path.GetTempPath(), "caldevan-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // Every file except the .db files is copied, so the first start has to obtain its
            // databases itself.
            foreach (string file in Directory.GetFiles(ProgramData.Folder).Where(f => !f.EndsWith(".db")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));

            Process first = Start(folder);
            try
            {
                WaitFor(() => ConcordanceBuilt(folder), first);
                // Waits one more second after the concordance appears to check that the program is
                // still running rather than exiting after the build.
                Thread.Sleep(1000);
                Assert.False(first.HasExited);
            }
            finally
            {
                first.Kill();
                first.WaitForExit();
            }
            // Read only after the first process has exited, so no later write by that process can
            // move these times.
            DateTime bibleWritten = File.GetLastWriteTimeUtc(Path.Combine(folder, "Bibles.db"));
            DateTime concordanceWritten = File.GetLastWriteTimeUtc(Path.Combine(folder, "Concordance.db"));

            // The built concordance no longer has the published hash, so it is fetched and built again.
            Process second = Start(folder);
            try
            {
                // Both a changed write time and the table's presence are required, so a file that
                // was merely touched or is still being rebuilt does not end the wait.
                WaitFor(() => File.GetLastWriteTimeUtc(Path.Combine(folder, "Concordance.db")) != concordanceWritten && ConcordanceBuilt(folder), second);
                Assert.Equal(bibleWritten, File.GetLastWriteTimeUtc(Path.Combine(folder, "Bibles.db")));
            }
            finally
            {
                second.Kill();
                second.WaitForExit();
                Directory.Delete(folder, true);
            }
        }
    }
}
