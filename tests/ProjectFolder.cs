using System;
using System.IO;
using Editor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // A project folder of the test's own, opened in the editor stand-in.
    static class ProjectFolder
    {
        public static Project Open(string projectXml)
        {
            string folder = Path.Combine(Path.GetTempPath(), "prj_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "project.xml"), projectXml);
            return EditorApp.Open(folder);
        }
    }
}
