using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;

namespace AetherialModEditor
{
    /// <summary>
    /// Reports provinces whose capital names are the same, writing each match to
    /// provduplication.log under the mod root.
    /// </summary>
    class ProvinceDuplicationCheck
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
                // If the EXE is at C:\mods\AetherialModEditor\bin\app.exe, this gives "C:\mods\".
                // If the folder name is missing or starts the path, the full EXE path is returned
                // unchanged.
                assemblyLocation = assemblyLocation.Substring(0, folderNamePosition);
            }

            // Return the path of where the EXE is located
            return assemblyLocation;
        }

        public void PerformProvinceDuplicationCheck()
        {
            List<string> provinceCapitals = new List<string>();
            // Marks that the first match for the current entry has been seen, so that match is not
            // logged. It is reset after each outer pass.
            bool foundDupe = false;
            string rootPath = GetRootFolderPath();

            // Run main bit of program
            try
            {
                // Create Files
                string[] provFiles = Directory.GetFiles(rootPath + "history\\provinces\\");
                // Go through files
                foreach (string file_path in provFiles)
                {
                    // Set up
                    string[] path_parts = file_path.Split('\\', '/');
                    // The file name is the last segment of the path. The text before its first
                    // space is taken as the province number, so "12 - Roma.txt" gives "12".
                    string fileName = path_parts[path_parts.Length - 1];
                    string[] fileNameRaw = fileName.Split(' ');

                    // Get prov number
                    string[] allLines = System.IO.File.ReadAllLines(file_path);
                    foreach (string line in allLines)
                    {
                        // This is a substring match, so any line that contains "capital" anywhere
                        // is used.
                        if (Regex.IsMatch(line, "capital"))
                        {
                            string[] stringParts = line.Split('=');
                            // For file "12 - Roma.txt" and the line capital = "Roma", this gives
                            // "12 Roma". A matching line with no '=' throws, and the catch below
                            // ends the whole run.
                            string addString = fileNameRaw[0] + stringParts[1].Replace("\"", "");
                            provinceCapitals.Add(addString);
                        }
                    }
                }

                // Start info parsing
                using (StreamWriter sw = System.IO.File.CreateText(rootPath + "\\#CDev\\logs\\provduplication.log"))
                {
                    // Every entry is compared with every entry, itself included, after digits and
                    // hyphens are stripped. The first equal entry is skipped and each later one is
                    // logged. A pair of duplicates therefore produces two log lines, one from each
                    // side.
                    foreach (string myString in provinceCapitals)
                    {

                        // Post Duplication Loop

                        // Set first variable
                        string myStringModified = Regex.Replace(myString, @"[\d-]", string.Empty);
                        // Loop second variable
                        for (int i = 0; i < provinceCapitals.Count; i++)
                        {
                            // Set up
                            string exportableStringModified = Regex.Replace(provinceCapitals[i], @"[\d-]", string.Empty);
                            // Keeps only the digits, which is the province number of the entry
                            // being compared.
                            string exportableStringWoutText = Regex.Replace(provinceCapitals[i], @"[^\d]", string.Empty);
                            
                            // If Dupe
                            if (myStringModified == exportableStringModified && foundDupe == true)
                            {
                                sw.Write("DUPLICATION: " + exportableStringWoutText + myStringModified + "\n");
                            }
                            if (myStringModified == exportableStringModified && foundDupe == false)
                            {
                                // There is no duplication at 1!
                                foundDupe = true;
                            }
                        }
                        // End process
                        foundDupe = false;
                    }
                }
            }
            catch (Exception Error)
            {
                string errorLog = rootPath + "\\#CDev\\logs\\error.log";
                // Any failure stops the run and appends the exception with a 12-hour time stamp.
                // The log file may already hold partial output.
                System.IO.File.AppendAllText(errorLog, "[" + DateTime.Now.ToString("h:mm:ss") + "] " + Error + Environment.NewLine);
            }
        }
    }
}
