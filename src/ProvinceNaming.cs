using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace AetherialModEditor
{
    /// <summary>
    /// Names the provinces after their history files, writing a localisation file of
    /// " PROV&lt;id&gt;" lines under #CDev\localisation.
    /// </summary>
    class ProvinceNaming
    {
        public string GetRootFolderPath()
        {
            // Obtain the assembly (EXE) location
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;

            // Find the position of the folder name "AetherialModEditor"
            int folderNamePosition = assemblyLocation.IndexOf("AetherialModEditor");

            // Extract the portion of the string up to the position of "AetherialModEditor"
            // to get the root folder above it
            if (folderNamePosition > 0)
            {
                assemblyLocation = assemblyLocation.Substring(0, folderNamePosition);
            }

            // Return the path of where the EXE is located
            return assemblyLocation;
        }
        /// <summary>
        /// Each file in history\provinces, named "12 - Roma.txt" or "12-Roma.txt", gives the line
        /// ' PROV12: "Roma"'. The output file is overwritten on each run.
        /// </summary>
        public void PerformProvinceNaming()
        {
            string rootPath = GetRootFolderPath();

            // Run main bit of program
            try
            {
                string[] provFiles = Directory.GetFiles(rootPath + "history\\provinces\\");
                using (StreamWriter sw = System.IO.File.CreateText(rootPath + "\\#CDev\\localisation\\prov_names_l_english.yml"))
                {
                    // Write byte order mark and header
                    sw.Write("\uFEFF");
                    sw.Write("l_english:");
                    foreach (string file_path in provFiles)
                    {
                        string[] path_parts = file_path.Split('\\', '/');
                        // The text before the first '-' is the province number, the rest is its name.
                        string[] fileNameRaw = path_parts[path_parts.Length - 1].Replace(".txt", "").Split(new char[] { '-' }, 2);
                        sw.Write("\n PROV" + fileNameRaw[0].Trim() + ": \"" + fileNameRaw[1].Trim() + "\"");
                    }
                }
            }
            catch (Exception Error)
            {
                string errorLog = rootPath + "\\#CDev\\logs\\error.log";
                System.IO.File.AppendAllText(errorLog, "[" + DateTime.Now.ToString("h:mm:ss") + "] " + Error + Environment.NewLine);
            }
        }
    }
}
