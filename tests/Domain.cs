using System;
using System.IO;
using System.Linq;

namespace Tests
{
    /// <summary>
    /// Runs code in an application domain of its own, over a copy of this build (its libraries and
    /// programs, not their data files or configs) beside the given config, so the singletons start
    /// afresh and read that config. The code hands its answer back with SetData("result").
    /// </summary>
    public static class Domain
    {
        public static object Run(string config, CrossAppDomainDelegate code, Action whileLoaded = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "caldevan-domain-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(ProgramData.Folder).Where(f => f.EndsWith(".dll") || f.EndsWith(".dll.config") || f.EndsWith(".exe")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(folder, "Program.exe.config"), config);

            AppDomain domain = AppDomain.CreateDomain("config", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                domain.DoCallBack(code);
                if (whileLoaded != null)
                    whileLoaded();
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }
    }
}
