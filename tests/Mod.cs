using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AetherialModEditor.Tests
{
    /// <summary>
    /// The sample mod that the tests write under the root that GetRootFolderPath() returns for the
    /// loaded assembly. Every test starts from an empty mod and a fresh #CDev tree made by MainForm.
    /// </summary>
    static class Mod
    {
        public static readonly string Root = new ReadTerrain().GetRootFolderPath();

        public static void Reset()
        {
            foreach (string dir in new[] { "#CDev", "map", "localisation", "events", "interface", "history", "common" })
            {
                if (Directory.Exists(Path.Combine(Root, dir)))
                    Directory.Delete(Path.Combine(Root, dir), true);
            }
            new MainForm().Dispose();
        }

        public static void Write(string relativePath, params string[] lines)
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Join("\n", lines) + "\n");
        }

        public static string Read(string relativePath)
        {
            return File.ReadAllText(Path.Combine(Root, relativePath)).Replace("\r\n", "\n");
        }

        public static string[] Lines(string relativePath)
        {
            return Read(relativePath).Split('\n').Where(l => l != "").ToArray();
        }
    }
}
