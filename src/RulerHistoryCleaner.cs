using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;

namespace AetherialModEditor
{
    /// <summary>
    /// Removes ruler, consort, heir and dated blocks from the history files and writes the result
    /// to RHG\output.
    /// </summary>
    class RulerHistoryCleaner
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
        /// The number of "{" in a line less the number of "}".
        /// </summary>
        static int BraceBalance(string line)
        {
            return Regex.Matches(line, "{").Count - Regex.Matches(line, "}").Count;
        }

        /// <summary>
        /// This runs in two passes. The first pass drops monarch, queen and heir blocks. The second
        /// pass rewrites each output file in place without its dated blocks.
        /// </summary>
        public void PerformRulerHistoryClearing()
        {
            string rootPath = GetRootFolderPath();
            // Braces opened and not yet closed in the ruler block being skipped; lines are skipped
            // while it is above 0. Reset for every file, so a block still open at the end of one
            // file does not carry into the next.
            int depth = 0;

            // Run main bit of program
            try
            {
                // History cleaning
                string[] files = Directory.GetFiles(rootPath + "#CDev\\RHG\\history");

                foreach (string file_path in files)
                {
                    string[] allLines = System.IO.File.ReadAllLines(file_path);
                    string[] path_parts = file_path.Split('\\', '/');
                    depth = 0;

                    using (StreamWriter sw = System.IO.File.CreateText(rootPath + "#CDev\\RHG\\output\\" + path_parts[path_parts.Length - 1]))
                    {
                        for (int i = 0; i < allLines.Length; i++)
                        {
                            if (depth <= 0)
                            {
                                // Substring matches. A line that contains any of these openers
                                // is not written, and starts skipping when it leaves the block
                                // open.
                                if (!Regex.IsMatch(allLines[i], "monarch = {") && !Regex.IsMatch(allLines[i], "queen = {") && !Regex.IsMatch(allLines[i], "heir = {"))
                                {
                                    sw.WriteLine(allLines[i]);
                                }
                                else
                                {
                                    // Start of a ruler block, don't write it
                                    depth = BraceBalance(allLines[i]);
                                }
                            }
                            else
                            {
                                // The block ends at the line that closes its last open brace, and
                                // that line is dropped as well. Nested blocks are skipped whole.
                                depth += BraceBalance(allLines[i]);
                            }
                        }
                    }
                }


                // Put File Names into array
                string[] newFilesInput = Directory.GetFiles(rootPath + "#CDev\\RHG\\output");

                foreach (string new_file_path in newFilesInput)
                {
                    // Create lines for all lines

                    string[] allNewLines = System.IO.File.ReadAllLines(new_file_path);
                    string[] path_parts = new_file_path.Split('\\', '/');

                    // Delete old file
                    System.IO.File.Delete(new_file_path);

                    // Start process
                    using (StreamWriter sw = System.IO.File.CreateText(rootPath + "#CDev\\RHG\\output\\" + path_parts[path_parts.Length - 1]))
                    {
                        for (int i = 0; i < allNewLines.Length; i++)
                        {
                            // Find rulers
                            if (Regex.IsMatch(allNewLines[i], @"^\d\d"))
                            {
                                // Skips through the line that contains "}" and closes the last
                                // open brace, so nested blocks go with it. That line is also
                                // dropped, because the for loop advances past it. If no such line
                                // follows, the index runs past the end and the catch ends the run.
                                int dateDepth = BraceBalance(allNewLines[i]);
                                while (dateDepth > 0 || !Regex.IsMatch(allNewLines[i], @"}"))
                                {
                                    // Move forward by one lines to delete it
                                    i++;
                                    dateDepth += BraceBalance(allNewLines[i]);
                                }
                            }
                            else
                            {
                                sw.WriteLine(allNewLines[i]);
                            }
                        }

                    }
                }
            }
            catch (Exception Error)
            {
                string errorLog = rootPath + "\\#CDev\\logs\\error.log";
                // A failure stops all remaining files. Files already written stay in output.
                System.IO.File.AppendAllText(errorLog, "[" + DateTime.Now.ToString("h:mm:ss") + "] " + Error + Environment.NewLine);
            }
        }
    }
}
