using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace AetherialModEditor
{
    /// <summary>
    /// Builds French, German and Spanish localisation files by pairing translated .docx files with
    /// English .yml files.
    /// </summary>
    class CreateLocalisation
    {
        // Obtain the assembly (EXE) location
        public string GetRootFolderPath()
        {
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
        /// Any exception propagates to the caller, because there is no catch here.
        /// </summary>
        public void PerformLocalisationCreation()
        {
            // Set variables
            string language = "english";
            // Set again for every matched pair.
            string outputDir = "\\#CDev\\localisation\\";

            // Get root folder path
            string rootPath = GetRootFolderPath();

            // Log our activities to the logfile.
            string logfilePath = rootPath + "\\#CDev\\logs\\error.log";
            // This message is logged once per run, whatever languages are processed.
            System.IO.File.AppendAllText(logfilePath, "[" + DateTime.Now.ToString("h:mm:ss") + "] Creating French Localisation!" + Environment.NewLine);

            // Get Docx file(s)
            string[] docxFile = Directory.GetFiles(rootPath + "#CDev\\localisation\\LocalisationDoc\\FR");
            string[] docxFile2 = Directory.GetFiles(rootPath + "#CDev\\localisation\\LocalisationDoc\\DE");
            string[] docxFile3 = Directory.GetFiles(rootPath + "#CDev\\localisation\\LocalisationDoc\\ES");
            string[] docxFile4 = Directory.GetFiles(rootPath + "#CDev\\localisation\\LocalisationDoc\\replace");
            // Files are processed in the order FR, DE, ES, then replace.
            docxFile = docxFile.Concat(docxFile2).ToArray();
            docxFile = docxFile.Concat(docxFile3).ToArray();
            docxFile = docxFile.Concat(docxFile4).ToArray();

            // Get English Loc File(s)
            string[] locFile = Directory.GetFiles(rootPath + "#CDev\\localisation\\#locdata");
            string[] locFile2 = Directory.GetFiles(rootPath + "#CDev\\localisation\\#locdata\\replace");
            locFile = locFile.Concat(locFile2).ToArray();

            // Step through each Docx file
            foreach (string file_path in docxFile)
            {
                string[] path_parts = file_path.Split('\\', '/');

                // Compare Docx files to ensure they're same as the loc files.
                foreach (string file_path2 in locFile)
                {
                    // Split it up.
                    string[] path_parts2 = file_path2.Split('\\', '/');

                    // Pairs files by base name, so "events_l_english.en.fr.docx" matches
                    // "events_l_english.yml". Every loc file is checked, including both folders.
                    if (path_parts[path_parts.Length - 1].Replace(".en.fr.docx", "").Replace(".en.de.docx", "").Replace(".en.es.docx", "") == path_parts2[path_parts2.Length - 1].Replace(".yml", ""))
                    {
                        // Define language
                        if (Regex.IsMatch(path_parts[path_parts.Length - 1], "en.fr.docx"))
                        {
                            // language is never reset. A document without a language suffix keeps
                            // the language of the previous match.
                            language = "french";
                        }
                        if (Regex.IsMatch(path_parts[path_parts.Length - 1], "en.de.docx"))
                        {
                            language = "german";
                        }
                        if (Regex.IsMatch(path_parts[path_parts.Length - 1], "en.es.docx"))
                        {
                            language = "spanish";
                        }

                        // Direct to correct directory
                        if (Regex.IsMatch(file_path, "LocalisationDoc\\\\replace"))
                        {
                            // The doubled backslash makes the regex match a literal "\" before
                            // "replace".
                            outputDir = "\\#CDev\\localisation\\replace\\";
                        }
                        else
                        {
                            outputDir = "\\#CDev\\localisation\\";
                        }

                        // Read input English data
                        string[] myLocale = System.IO.File.ReadAllLines(file_path2);

                        // Export a tempoutput.txt
                        using (StreamWriter sw = System.IO.File.CreateText(rootPath + "#CDev\\localisation\\tempoutput.txt"))
                        {
                        }

                        // Put together temp outout
                        using (WordprocessingDocument doc = WordprocessingDocument.Open(file_path, false))
                        {
                            // Find lines by finding paragraphs
                            IEnumerable<Paragraph> paragraphs = doc.MainDocumentPart.RootElement.Descendants<Paragraph>();
                            // Each non-blank paragraph becomes one temp line. Output lines are
                            // later paired with English lines by position, so the paragraph count
                            // must match.
                            foreach (Paragraph paragraph in paragraphs)
                            {
                                // Put output
                                Console.WriteLine(paragraph.InnerText);
                                // Blank and single-space paragraphs are skipped, and do not count
                                // towards the line pairing.
                                if (paragraph.InnerText != " " && paragraph.InnerText != "")
                                {
                                    // Find and replace stuff (namely semicolons)
                                    string paragraphText = paragraph.InnerText;

                                    // Write new paragraphs to separate lines
                                    System.IO.File.AppendAllText(rootPath + "#CDev\\localisation\\tempoutput.txt", paragraphText.Replace(":0", ":").Replace("«", "\"").Replace("»", "\"").Replace("”", "\"").Replace("“", "\"").Replace("\".", ".\"") + "\n");
                                }
                            }
                        }


                        // Create array for output
                        string[] myLocale3 = System.IO.File.ReadAllLines(rootPath + "#CDev\\localisation\\tempoutput.txt");

                        // Delete temp txt
                        System.IO.File.Delete(rootPath + "#CDev\\localisation\\tempoutput.txt");

                        // Recreate file with replaced statements
                        using (StreamWriter sw = System.IO.File.CreateText(rootPath + "#CDev\\localisation\\tempoutput.txt"))
                        {
                            // Loop through output lines
                            foreach (string line in myLocale3)
                            {
                                // Wipe any unwanted characters from the end of the string.
                                string output = Regex.Replace(line, " \"$", "?\"");
                                output = Regex.Replace(output, "\\.$", ".\"");

                                // Replace trigger words, trimming and replace space before punctuation.
                                output = output.Replace("??", "?").Replace("?.", "?").Replace("!.", "!");
                                output = output.Replace("\"?\"", "\"\"").Replace("\".\"", "\"\"").Replace("\"!\"", "\"\"").Replace("§\u00A0!", "§!");
                                Regex narrowSpace = new Regex("\\s+(\\p{P})"); // Won't elim S : s as apparently elims : in main sentence

                                // Do it
                                output = Regex.Replace(output, @"\s*""\s*", "");
                                // Runs after the quote strip on the line above. It removes
                                // whitespace before punctuation, so "Bonjour !" becomes
                                // "Bonjour!".
                                output = narrowSpace.Replace(output, "$1");

                                // Remove misrecognised characters that remain
                                output = Regex.Replace(output, @"!\.", "!");
                                output = Regex.Replace(output, @"\?\.", "?");

                                // Remove double punctuation but leave correct
                                output = Regex.Replace(output, @"\.!", "!");
                                output = Regex.Replace(output, @"\.\?", "?");

                                // Replace mistranslation attempts
                                output = Regex.Replace(output, @"\.\.$", ".");
                                // Trailing ".." is reduced to "." first. Any remaining ".."
                                // becomes "...".
                                output = Regex.Replace(output, @"\.\.", "...");

                                // Shorten silly semi-colons we purposely left in.
                                output = Regex.Replace(output, @"\.\.\.\.", "...");

                                // Wipe speech marks in language
                                output = Regex.Replace(output, @"\\", "'");

                                // Fix speech marks at the beginning
                                output = Regex.Replace(output, @":\.", ":");
                                output = Regex.Replace(output, @":0\.", ":");

                                // Fix speech mark
                                output = Regex.Replace(output, @"'n", @"\n");

                                // Write to temp output file
                                sw.Write(output + "\n");
                            }
                        }

                        // Create array for other output
                        string[] myLocale2 = System.IO.File.ReadAllLines(rootPath + "#CDev\\localisation\\tempoutput.txt");

                        // Create Results text file
                        using (StreamWriter sw = System.IO.File.CreateText(rootPath + outputDir + path_parts2[path_parts2.Length - 1].Replace("english", language)))
                        {
                            // Write byte order mark
                            sw.Write("\uFEFF");

                            // Create string
                            for (int i = 0; i < myLocale.Length && i < myLocale2.Length; i++)
                            {
                                // Create output2
                                string output2 = myLocale2[i].Substring(myLocale2[i].IndexOf(":") + 1);

                                // Define line leader for segregation
                                string output;
                                // Line 0 of the English file is replaced by the header, for
                                // example "l_french:". Each later line i takes the translated text
                                // after the first ':' on temp line i. English lines past the last
                                // temp line are left out.
                                if (i == 0)
                                {
                                    output = "l_" + language + ":";

                                    // Write data to file.
                                    sw.Write(output);
                                }
                                else
                                {
                                    // The whole English line is used as the key, followed by the
                                    // translated text in quotes. The output file name swaps
                                    // "english" for the language.
                                    output = "\n" + myLocale[i] + ": \"" + output2 + "\"";

                                    // Write data to file.
                                    sw.Write(output);
                                }
                            }
                        }
                    }
                }
                // Delete Final Temp File
                System.IO.File.Delete(rootPath + "#CDev\\localisation\\tempoutput.txt");
            }
        }
    }

}
