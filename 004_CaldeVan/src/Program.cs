using System;
using System.Windows.Forms;
using CaldeVan.Data;

namespace CaldeVan
{
    static class Program
    {
        /// <summary>
        /// Fetches the data files that are missing or out of date from the update server, then
        /// opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            UpdateEngine engine = new UpdateEngine();
            if (engine.CheckforUpdates())
            {
                if (engine.CheckBible())
                {
                    engine.UpdateBible();
                }
                if (engine.CheckConcordance())
                {
                    engine.UpdateConcordance();
                }
                if (engine.CheckDictionary())
                {
                    engine.UpdateDictionary();
                }
            }

            // The window closes itself in its constructor when the data files are missing.
            frmBibleBook mainWindow = new frmBibleBook();
            if (!mainWindow.IsDisposed)
            {
                Application.Run(mainWindow);
            }
        }
    }
}
