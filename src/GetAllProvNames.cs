/*
 * Builds #CDev\data\provloc.data, a merged list of province localisation lines. It first copies
 * every line starting with a space and PROV plus digits from the files in localisation\replace,
 * recording each line's key in loclist. It then adds the matching lines from the top-level
 * localisation files whose key was not already taken from a replace file. The root folder comes
 * from the running assembly's path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace AetherialModEditor
{
    class GetAllProvNames
    {
        /// <summary>
        /// Cuts the assembly path just before the first occurrence of AetherialModEditor, so
        /// C:\Mods\Game\AetherialModEditor\bin\Debug\x.exe gives C:\Mods\Game\ with its trailing
        /// backslash; if the text is missing or sits at index 0, the full assembly path is returned
        /// unchanged.
        /// </summary>
        public string GetRootFolderPath()
        {
            //Get Module folder of the Exe. To Replace it, when readinbg the files
            var RootFolderPathLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int indexOfEXE = RootFolderPathLocation.IndexOf("AetherialModEditor");
            if (indexOfEXE > 0)
                RootFolderPathLocation = RootFolderPathLocation.Substring(0, indexOfEXE);
            return RootFolderPathLocation;
        } 

        public void SaveAllProvNames()
        {
            string rootLocation = GetRootFolderPath();
            try
            {
                Boolean flag = true;
                List<string> loclist = new List<string>();
                using (StreamWriter file = System.IO.File.CreateText(rootLocation + "\\#CDev\\data\\provloc.data"))
                {
                    if (Directory.Exists(rootLocation + "localisation\\replace"))
                    {
                        string[] fileList = System.IO.Directory.GetFiles(rootLocation + "localisation\\replace");
                        foreach (string file2 in fileList)
                        {
                            string[] locs = System.IO.File.ReadAllLines(file2);
                            foreach (string line in locs)
                            {
                                // A line such as ' PROV12: "Paris"' splits on spaces into "",
                                // "PROV12:" and the rest, so loc[1] is the key "PROV12:"; lines
                                // that do not begin with a space are ignored.
                                if (Regex.IsMatch(line, @"^ PROV(\d+)"))
                                {
                                    file.WriteLine(line);
                                    string[] loc = line.Split(' ');
                                    loclist.Add(loc[1]);
                                }
                            }
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                    string[] fileList2 = System.IO.Directory.GetFiles(rootLocation + "localisation");
                    foreach (string file2 in fileList2)
                    {
                        string[] locs = System.IO.File.ReadAllLines(file2);
                        foreach (string line in locs)
                        {
                            if (Regex.IsMatch(line, @"^ PROV(\d+)"))
                            {
                                string[] loc = line.Split(' ');
                                // Without a replace folder every matching line is copied,
                                // duplicates included; with one, a key seen in any replace file
                                // suppresses every main-file line with that key.
                                if (flag)
                                {
                                    if (!loclist.Contains(loc[1]))
                                    {
                                        file.WriteLine(line);
                                    }
                                }
                                else
                                {
                                    file.WriteLine(line);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the remaining files; the using block still closes provloc.data
                // with the lines written so far, and the exception is appended to error.log with a
                // time stamp.
                File.AppendAllText(rootLocation + "\\#CDev\\logs\\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + ex + Environment.NewLine); //appends your text to the file, or creates the file if it doesn't exist
            }
        }
    }
}
