/*
 * Exports changed English localisation files as Word documents and key lists, judging change
 * against saved copies kept under #CDev\localisation\OldLocFolder. PerformLocalisationCompare
 * resolves the root folder through GetRootFolderPath and then runs two passes in separate try
 * blocks, one over localisation\english and one over localisation\replace. In each pass a current
 * file is paired with a saved copy of the same file name. When they differ, or when no copy
 * exists, the file is written to a .docx under LocalisationDoc and its keys to #locdata. Progress
 * and exceptions go to #CDev\logs\error.log, so a failure in the first pass is logged and the
 * second pass still runs.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;

using Xceed.Document.NET;
using Xceed.Words.NET;

namespace AetherialModEditor
{
    class CompareLocalisation
    {
        /// <summary>
        /// Cuts the running assembly's path just before the first occurrence of
        /// "AetherialModEditor", so the result keeps its trailing separator and callers can append
        /// relative folders such as "localisation\english" directly. For example,
        /// C:\mods\AetherialModEditor\bin\app.exe gives C:\mods\. If the name is absent, IndexOf
        /// gives -1; if it starts the path, IndexOf gives 0. In both cases the whole assembly path
        /// is returned.
        /// </summary>
        public string GetRootFolderPath()
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int firstIndex = path.IndexOf("AetherialModEditor");
            if (firstIndex > 0)
                path = path.Substring(0, firstIndex);
            return path;
        }

        /// <summary>
        /// Compares the current localisation with the saved copies and exports what differs.
        /// Nothing here writes to OldLocFolder, so whether a file counts as unchanged depends only
        /// on what that folder already holds.
        /// </summary>
        public void PerformLocalisationCompare()
        {
            // savedCopyFound marks that a saved copy with the same file name was found for the
            // current file. It is reset after every file, and the second pass reuses it.
            bool savedCopyFound = false;
            // firstRun is true when there are no saved copies at all. Then every English file is
            // exported without comparison.
            bool firstRun = false;
            // Set in the second pass when OldLocFolder\replace holds no files.
            bool firstReplaceRun = false;
            string path = GetRootFolderPath();

            try {
                // CreateDirectory does nothing when a folder already exists, so these calls run
                // every time to make sure the output and saved-copy folders exist before files are
                // listed or written. The log is appended to directly, so #CDev\logs must already
                // exist for AppendAllText to succeed.
                Directory.CreateDirectory(path + @"#CDev\localisation\LocalisationDoc\FR");
                Directory.CreateDirectory(path + @"#CDev\localisation\LocalisationDoc\DE");
                Directory.CreateDirectory(path + @"#CDev\localisation\LocalisationDoc\ES");
                Directory.CreateDirectory(path + @"#CDev\localisation\LocalisationDoc\replace");
                Directory.CreateDirectory(path + @"#CDev\localisation\#locdata\replace");
                Directory.CreateDirectory(path + @"#CDev\localisation\OldLocFolder\english");
                Directory.CreateDirectory(path + @"#CDev\localisation\OldLocFolder\replace");

                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Starting to Compare Localisation!" + Environment.NewLine);

                // GetFiles returns full paths for files directly inside each folder, not in
                // subfolders. A missing localisation\english folder throws here, and the catch
                // below ends the first pass.
                string[] newLocFiles = Directory.GetFiles(path + @"localisation\english");
                string[] oldLocFolder = Directory.GetFiles(path + @"#CDev\localisation\OldLocFolder\english");

                if (Directory.GetFiles(path + @"#CDev\localisation\OldLocFolder\english").Length == 0)
                {
                    firstRun = true;
                }

                foreach (var newLoc in newLocFiles)
                {
                    foreach (var OLLFile in oldLocFolder)
                    {
                        // Files are paired by their last path segment, split on both separator
                        // kinds. The == test is case-sensitive, so a saved copy matches only when
                        // its name and extension are identical.
                        string[] newLocSplit = newLoc.Split('\\', '/');
                        string[] OLLSplit = OLLFile.Split('\\', '/');

                        if (newLocSplit[newLocSplit.Length - 1] == OLLSplit[OLLSplit.Length - 1] && !firstRun)
                        {
                            File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Comparing Identical Files:" + newLoc + Environment.NewLine);

                            // Both files are read whole and compared at equal line positions. One
                            // line inserted near the top makes every later position differ, and
                            // the file is exported at the first of them.
                            string[] temData1 = File.ReadAllLines(newLoc);
                            string[] temData2 = File.ReadAllLines(OLLFile);

                            // The loop runs over the current file's length. A line past the end
                            // of a shorter saved copy counts as changed. If the saved copy has
                            // extra lines at the end, they are not seen.
                            for (int i = 0; i < temData1.Length; i++)
                            {
                                // On the first differing line the file is exported. The break
                                // inside the export branch then ends the comparison, so each file
                                // is written at most once per pass.
                                if (i >= temData2.Length || temData1[i] != temData2[i])
                                {
                                    string[] fileName = newLoc.Split('\\', '/');
                                    string[] data = File.ReadAllLines(newLoc);

                                    // The file name is tested as a regex pattern. "english"
                                    // anywhere in it, as in events_l_english.yml, selects the
                                    // file. Other files are still compared but are never exported.
                                    if (Regex.IsMatch(fileName[fileName.Length - 1], "english"))
                                    {
                                        // The output name removes every ".yml" from the file name
                                        // and adds ".docx", so events_l_english.yml becomes
                                        // events_l_english.docx in LocalisationDoc.
                                        string temPath = path + @"\#CDev\localisation\LocalisationDoc\" + fileName[fileName.Length - 1].Replace(".yml", "") + ".docx";

                                        DocX temDoc = DocX.Create(temPath, DocumentTypes.Document);
                                        foreach (var line in data)
                                        {
                                            // Each source line becomes one paragraph, blank lines
                                            // included, so the document follows the file line for
                                            // line.
                                            temDoc.InsertParagraph(line);
                                        }

                                        temDoc.Save();

                                        // The key list keeps the text before each line's first
                                        // ':', one key per line. For example, ` flavor.t:0
                                        // "Hello"` gives " flavor.t" with its leading space kept,
                                        // and the header "l_english:" gives "l_english". A line
                                        // without ':' is written whole. Lines whose first part is
                                        // empty, one space, two spaces or a single tab are
                                        // dropped, but other whitespace-only text, such as three
                                        // spaces, is still written.
                                        using (StreamWriter writer = File.CreateText(path + @"\#CDev\localisation\#locdata\" + fileName[fileName.Length - 1]))
                                        {
                                            foreach (var line in data)
                                            {
                                                string[] locid = line.Split(':');
                                                if (locid[0] != " " && locid[0] != "" && locid[0] != "  " && locid[0] != "\t")
                                                {
                                                    writer.Write(locid[0] + "\n");
                                                }
                                            }
                                        }

                                        // This break leaves only the line loop. The saved-copy
                                        // loop is left by the break after savedCopyFound is set.
                                        break;
                                    }
                                }
                            }

                            // Set whether or not any line differed, so the fallback export below
                            // is skipped for a file that matched its copy.
                            savedCopyFound = true;
                            break;
                        }
                    }

                    // Reached for a file with no same-named saved copy, or for every file on a
                    // first run. On a first run oldLocFolder is empty, so the inner loop never
                    // runs. These files are exported without comparison, using the same steps as
                    // above.
                    if (!savedCopyFound || firstRun)
                    {
                        string[] fileName = newLoc.Split('\\', '/');
                        string[] data = File.ReadAllLines(newLoc);

                        if (Regex.IsMatch(fileName[fileName.Length - 1], "english"))
                        {
                            string temPath = path + @"\#CDev\localisation\LocalisationDoc\" + fileName[fileName.Length - 1].Replace(".yml", "") + ".docx";

                            DocX temDoc = DocX.Create(temPath, DocumentTypes.Document);

                            foreach (var line in data)
                            {
                                temDoc.InsertParagraph(line);
                            }

                            temDoc.Save();

                            using (StreamWriter writer = File.CreateText(path + @"\#CDev\localisation\#locdata\" + fileName[fileName.Length - 1]))
                            {
                                foreach (var line in data)
                                {
                                    string[] locid = line.Split(':');
                                    if(locid[0] != " " && locid[0] != "" && locid[0] != "  " && locid[0] != "\t")
                                    {
                                        writer.Write(locid[0] + "\n");
                                    }
                                }
                            }
                        }
                    }

                    savedCopyFound = false;
                }
            }
            catch(Exception e)
            {
                // An exception ends the whole first pass and files after the failing one are not
                // processed. The log entry holds the full exception text.
                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + e + Environment.NewLine);
            }

            // The second pass follows the same steps for localisation\replace and writes into the
            // replace subfolders. Only the name test, the extra log line and the output folders
            // differ.
            try
            {
                if (Directory.GetFiles(path + @"#CDev\localisation\OldLocFolder\replace").Length == 0)
                {
                    firstReplaceRun = true;
                }

                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Starting to Compare Replaced Localisation!" + Environment.NewLine);

                string[] newLocFiles = Directory.GetFiles(path + @"localisation\replace");
                string[] oldLocFolder = Directory.GetFiles(path + @"#CDev\localisation\OldLocFolder\replace");

                foreach (var newLoc in newLocFiles)
                {
                    foreach (var OLLFile in oldLocFolder)
                    {
                        string[] newLocSplit = newLoc.Split('\\', '/');
                        string[] OLLSplit = OLLFile.Split('\\', '/');

                        // firstReplaceRun plays the role of firstRun for the replace pass.
                        if (newLocSplit[newLocSplit.Length - 1] == OLLSplit[OLLSplit.Length - 1] && !firstReplaceRun)
                        {
                            File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Comparing Identical Files:" + newLoc + Environment.NewLine);

                            string[] temData1 = File.ReadAllLines(newLoc);
                            string[] temData2 = File.ReadAllLines(OLLFile);

                            for (int i = 0; i < temData1.Length; i++)
                            {
                                if (i >= temData2.Length || temData1[i] != temData2[i])
                                {
                                    string[] fileName = newLoc.Split('\\', '/');
                                    string[] data = File.ReadAllLines(newLoc);

                                    // Here the name must contain "_l_english", a narrower test
                                    // than the first pass uses.
                                    if (Regex.IsMatch(fileName[fileName.Length - 1], "_l_english"))
                                    {
                                        // Logs the exported file name written directly after the
                                        // timestamp text.
                                        File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + fileName[fileName.Length - 1] + Environment.NewLine);

                                        string temPath = path + @"\#CDev\localisation\LocalisationDoc\replace\" + fileName[fileName.Length - 1].Replace(".yml", "") + ".docx";

                                        DocX temDoc = DocX.Create(temPath, DocumentTypes.Document);
                                        foreach (var line in data)
                                        {
                                            temDoc.InsertParagraph(line);
                                        }

                                        temDoc.Save();
                                        using (StreamWriter writer = File.CreateText(path + @"\#CDev\localisation\#locdata\replace\" + fileName[fileName.Length - 1]))
                                        {
                                            foreach (var line in data)
                                            {
                                                string[] locid = line.Split(':');
                                                if (locid[0] != " " && locid[0] != "" && locid[0] != "  " && locid[0] != "\t")
                                                {
                                                    writer.Write(locid[0] + "\n");
                                                }
                                            }
                                        }

                                        break;
                                    }
                                }
                            }

                            savedCopyFound = true;
                            break;
                        }
                    }

                    if (!savedCopyFound || firstReplaceRun)
                    {
                        string[] fileName = newLoc.Split('\\', '/');
                        string[] data = File.ReadAllLines(newLoc);

                        if (Regex.IsMatch(fileName[fileName.Length - 1], "_l_english"))
                        {
                            string temPath = path + @"\#CDev\localisation\LocalisationDoc\replace\" + fileName[fileName.Length - 1].Replace(".yml", "") + ".docx";

                            DocX temDoc = DocX.Create(temPath, DocumentTypes.Document);

                            foreach (var line in data)
                            {
                                temDoc.InsertParagraph(line);
                            }

                            temDoc.Save();

                            using (StreamWriter writer = File.CreateText(path + @"\#CDev\localisation\#locdata\replace\" + fileName[fileName.Length - 1]))
                            {
                                foreach (var line in data)
                                {
                                    string[] locid = line.Split(':');
                                    if (locid[0] != " " && locid[0] != "" && locid[0] != "  " && locid[0] != "\t")
                                    {
                                        writer.Write(locid[0] + "\n");
                                    }
                                }
                            }
                        }
                    }

                    savedCopyFound = false;
                }

            }
            catch (Exception e)
            {
                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + e + Environment.NewLine);
            }
        }
    }
}
