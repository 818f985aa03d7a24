/*
 * Turns the map files area.txt, region.txt and terrain.txt under the root folder into per-region
 * CSV files listing each province with its terrain category and localised name. The work runs in
 * four steps that depend on their order. First, the terrain categories block is parsed into
 * #CDev\terrain.csv and into one temporary .data file of override province ids per category, whose
 * paths are collected in categoryFiles. Second, terrain.csv is rewritten twice to normalise its
 * '!' separators. Third, provloc.data is rebuilt from the localisation files. Fourth, each region
 * is expanded through its areas into regions\<region>.csv, using the .data files and provloc.data,
 * after which the stray regions\.csv and every category .data file are deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace AetherialModEditor
{
    class ReadTerrain
    {
        /// <summary>
        /// Returns the assembly path up to the first AetherialModEditor, trailing separator
        /// included, or the whole path when that text is absent or at index 0; every path below is
        /// built on it.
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

        public void SaveTerrainTXT()
        {
            //all the lines
            string rootLocation = GetRootFolderPath();
            string arealocation = rootLocation + "\\map\\area.txt";
            // All three map files are read before any try block, so a missing file throws out of
            // SaveTerrainTXT instead of being logged.
            string[] areaLines = System.IO.File.ReadAllLines(arealocation);

            string regionlocation = rootLocation + "\\map\\region.txt";
            string[] regionLines = System.IO.File.ReadAllLines(regionlocation);

            string terrainlocation = rootLocation + "\\map\\terrain.txt";
            string[] terrainLines = System.IO.File.ReadAllLines(terrainlocation);

            //List of the category province files
            List<string> categoryFiles = new List<string>();

            //Read the Cultural and Colonial Entries, create them in new files
            try
            {
                // terrain.csv gets one row per category: the header's first token, ';', the three
                // colour numbers, ';', then every later line of the category followed by '!'.
                using (StreamWriter file = System.IO.File.CreateText(rootLocation + "\\#CDev\\terrain.csv"))
                {
                    //flag is true when it's colonial or cultural
                    bool flag = false;
                    // flag is on from a line containing categories until a line containing terrain
                    // = {. The index is also advanced inside the body, so each category block is
                    // consumed in one iteration and the for loop's i++ moves past its closing
                    // brace.
                    for (int i = 0; i < terrainLines.Length; i++)
                    {
                        if (terrainLines[i].Contains("categories"))
                        {
                            flag = true;
                            File.AppendAllText(rootLocation + "\\#CDev\\logs\\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Found Category Entry!" + Environment.NewLine);
                            // After the jump, the checks below still run in the same pass, on the
                            // line two ahead of the categories line.
                            i += 2; //Skip 2 lines
                        }
                        // Everything from this line to the end of terrain.txt is copied to
                        // restterraindata.data. Scanning continues, but with flag now false no
                        // more categories are parsed unless another categories line turns it back
                        // on; a later terrain = { line would recreate the file from that point.
                        if (terrainLines[i].Contains("terrain = {"))
                        {
                            flag = false;
                            try
                            {
                                //Restterrain.data
                                //Create File
                                using (StreamWriter restterraindata = System.IO.File.CreateText(rootLocation + "\\#CDev\\data\\restterraindata.data"))
                                {
                                    for (int k = i; k < terrainLines.Length; k++)
                                    {
                                        restterraindata.WriteLine(terrainLines[k]);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                File.AppendAllText(rootLocation + "\\#CDev\\logs\\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + ex + Environment.NewLine);
                            }
                        }
                        // Lines with { that open a terrain_override block are excluded, so only
                        // category headers start a row; e.g. '\tforest = {' gives name[0]
                        // '\tforest', which goes into terrain.csv as is, while Remove(0,1) drops
                        // its first character to name forest.data.
                        if (flag && terrainLines[i].Contains("{") && !terrainLines[i].Contains("terrain_override"))
                        {
                            string[] name = terrainLines[i].Split(' ');
                            file.Write(name[0] + ";");
                            i++; //Skip Line
                            try
                            {
                                //Create Colonial File
                                using (StreamWriter Colonialfile = System.IO.File.CreateText(rootLocation + "\\\\#CDev\\data\\" + name[0].Remove(0, 1) + ".data"))
                                {
                                    // The path is kept so the region step can search this file and
                                    // the cleanup at the end can delete it.
                                    categoryFiles.Add(rootLocation + "\\\\#CDev\\data\\" + name[0].Remove(0, 1) + ".data");

                                    // The line after the header is expected to hold the colour:
                                    // '\t\tcolor = { 10 20 30 }' splits on spaces into
                                    // '\t\tcolor', '=', '{', '10', '20', '30', '}', so parts 3 to
                                    // 5 give '10 20 30'.
                                    string[] colorParts = terrainLines[i].Split(' ');
                                    file.Write(colorParts[3] + " " + colorParts[4] + " " + colorParts[5] + ";");
                                    i++; //Skip Line 
                                    // Every line up to the category's closing brace is appended to
                                    // the row with a '!' separator; the closing brace itself is
                                    // not written, and i stays on it when the loop ends.
                                    while (!terrainLines[i].Contains("}"))
                                    {
                                        //Write Provinces
                                        file.Write(terrainLines[i] + "!");
                                        i++;
                                        // The override's opening line is skipped, then each
                                        // space-separated token of its body lines is trimmed and
                                        // written on its own line in the category file, so '1 2 3'
                                        // becomes three lines; the override's closing line is
                                        // skipped before the category loop tests the next line.
                                        if (terrainLines[i].Contains("terrain_override"))
                                        {
                                            i++; //skip Override Line
                                            //Write Colonial/Cutlural Terrain
                                            while (!terrainLines[i].Contains("}"))
                                            {
                                                string[] Csplit = terrainLines[i].Split(' ');
                                                foreach (string str in Csplit)
                                                {
                                                    if (str != "")
                                                        Colonialfile.WriteLine(str.Trim());
                                                }
                                                i++;
                                            }
                                            i++; //Skip Ending 
                                        }
                                    }
                                    file.Write("\n");
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure in one category is logged and the outer loop resumes
                                // from the current i, so later categories are still processed.
                                File.AppendAllText(rootLocation + "\\#CDev\\logs\\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + ex + Environment.NewLine);
                            }
                        }
                    }
                }
                //If Next Char is ! and next char is not ! -> write ! then after that line is ! do not write
                string[] tloc2 = System.IO.File.ReadAllLines(rootLocation + "\\#CDev\\terrain.csv");
                // The file is read back, deleted and written anew. This pass drops every '!' that
                // is followed by another '!' or ends the row, so a run of '!' collapses to one and
                // no row ends with '!': 'a!!b!' gives 'a!b'.
                System.IO.File.Delete(rootLocation + "\\#CDev\\terrain.csv");
                using (StreamWriter sw = System.IO.File.CreateText(rootLocation + "\\#CDev\\terrain.csv"))
                {
                    foreach (string str in tloc2)
                    {
                        char[] charArray = str.ToCharArray();
                        for (int i = 0; i < charArray.Length; i++)
                        {
                            if (charArray[i] != '!')
                            {
                                //write char in file
                                sw.Write(charArray[i]);
                            }
                            else
                            {
                                if (i + 1 < charArray.Length)
                                {
                                    if (charArray[i + 1] != '!')
                                    {
                                        //write ! in file
                                        sw.Write('!');
                                    }
                                }
                            }
                        }
                        sw.Write("\n");
                    }
                }

                // Since the previous pass leaves no row ending with '!', this pass adds exactly
                // one to each row: 'a!b' becomes 'a!b!' and an empty row becomes '!'.
                tloc2 = System.IO.File.ReadAllLines(rootLocation + "\\#CDev\\terrain.csv");
                System.IO.File.Delete(rootLocation + "\\#CDev\\terrain.csv");
                using (StreamWriter sw2 = System.IO.File.CreateText(rootLocation + "\\#CDev\\terrain.csv"))
                {
                    foreach (string str in tloc2)
                    {
                        if (str.EndsWith("!"))
                        {
                            sw2.WriteLine(str);
                        }
                        else
                        {
                            sw2.WriteLine(str + "!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(rootLocation + "\\#CDev\\logs\\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + ex + Environment.NewLine); //appends your text to the file, or creates the file if it doesn't exist
            }

            // Same merge as GetAllProvNames.SaveAllProvNames: PROV lines from localisation\replace
            // are written first and recorded by key. Main localisation lines are then added only
            // for keys not seen there, or all of them when the replace folder is missing.
            try
            {
                Boolean flag2 = true;
                List<string> loclist = new List<string>();
                using (StreamWriter file = System.IO.File.CreateText(rootLocation + "\\#CDev\\data\\provloc.data"))
                {
                    if (Directory.Exists(rootLocation + "localisation\\replace"))
                    {
                        string[] fileList = System.IO.Directory.GetFiles(rootLocation + "localisation\\replace");
                        foreach (string file2 in fileList)
                        {
                            string[] locs2 = System.IO.File.ReadAllLines(file2);
                            foreach (string line in locs2)
                            {
                                if (Regex.IsMatch(line, @"^ PROV(\d+)"))
                                {
                                    file.WriteLine(line);
                                    string[] loc2 = line.Split(' ');
                                    loclist.Add(loc2[1]);
                                }
                            }
                        }
                    }
                    else
                    {
                        flag2 = false;
                    }
                    string[] fileList2 = System.IO.Directory.GetFiles(rootLocation + "localisation");
                    foreach (string file2 in fileList2)
                    {
                        string[] locs2 = System.IO.File.ReadAllLines(file2);
                        foreach (string line in locs2)
                        {
                            if (Regex.IsMatch(line, @"^ PROV(\d+)"))
                            {
                                string[] loc2 = line.Split(' ');
                                if (flag2)
                                {
                                    if (!loclist.Contains(loc2[1]))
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
                // provloc.data is read right below outside any try block, so if it could not be
                // created the exception leaves SaveTerrainTXT.
                File.AppendAllText(rootLocation + "\\#CDev\\logs\\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + ex + Environment.NewLine); //appends your text to the file, or creates the file if it doesn't exist
            }

            string[] provLocLines = System.IO.File.ReadAllLines(rootLocation + "\\#CDev\\data\\provloc.data");
            for (int i = 0; i < regionLines.Length; i++)
            {
                // A region header is any line with {, and its first space-separated token names
                // the CSV; a header starting with a space gives an empty name and the file
                // regions\.csv, which is deleted at the end.
                if (regionLines[i].Contains("{")) //land_civd_region = {
                {
                    string[] reg = regionLines[i].Split(' ');
                    try
                    {
                        using (StreamWriter file = System.IO.File.CreateText(rootLocation + "\\#CDev\\regions\\" + reg[0] + ".csv"))
                        {
                            // Walks the region's lines; when a line with { opens the areas list,
                            // each following line is taken as an area name until a line with }.
                            // That same closing line also ends this outer while, since both loops
                            // test the same line.
                            while (!regionLines[i].Contains("}"))
                            {
                                i++;
                                if (regionLines[i].Contains("{")) //areas
                                {
                                    while (!regionLines[i].Contains("}"))
                                    {
                                        i++;
                                        // The area is found by comparing the first space-separated
                                        // token of each area.txt line with the trimmed region
                                        // line, and its province ids are taken from the next
                                        // area.txt line; setting j to the length after the first
                                        // match ends the scan.
                                        for (int j = 0; j < areaLines.Length; j++)
                                        {
                                            string[] areaString = areaLines[j].Split(' ');
                                            if (String.Equals(areaString[0], regionLines[i].Trim()))
                                            {
                                                string[] provs = areaLines[j + 1].Split(' ');
                                                foreach (string p in provs)
                                                {
                                                    if (p != "")
                                                    {
                                                        string name = "x";
                                                        bool foundInData = false;
                                                        // Every category file is read from disk again for
                                                        // each province; a province listed in several files
                                                        // gets the name of the last one in categoryFiles
                                                        // order, e.g. forest.data.
                                                        foreach (string data in categoryFiles)
                                                        {
                                                            string[] lines = System.IO.File.ReadAllLines(data);
                                                            foreach (string line in lines)
                                                            {
                                                                if (String.Equals(p.Trim(), line))
                                                                {
                                                                    name = data.Substring(data.LastIndexOf("\\") + 1).TrimStart();
                                                                    foundInData = true;
                                                                }
                                                            }
                                                        }
                                                        if (foundInData)
                                                        {
                                                            foreach (string line in provLocLines)
                                                            {
                                                                string[] line2 = line.Split(' ');
                                                                // The key loses its first four characters: ' PROV12:
                                                                // "Paris"' has key 'PROV12:', which becomes '12:'
                                                                // and matches p '12' plus ':'. Splitting on quotes
                                                                // makes line3[1] 'Paris', so the row is
                                                                // '12;forest;Paris' once Substring removes the
                                                                // five-character .data suffix.
                                                                if (String.Equals(p.Trim() + ":", line2[1].Remove(0, 4)))
                                                                {
                                                                    string[] line3 = line.Split('"');
                                                                    //prov - col/tor - name
                                                                    file.WriteLine(p.Trim() + ";" + name.Substring(0, name.Length - 5) + ";" + line3[1]);
                                                                    // Only the first matching line is used, and
                                                                    // provloc.data lists replace-folder lines before
                                                                    // main ones, so a replaced name wins; a province
                                                                    // with no matching line gets no row.
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //add line into file
                                                            foreach (string line in provLocLines)
                                                            {
                                                                string[] line2 = line.Split(' ');
                                                                if (String.Equals(p.Trim() + ":", line2[1].Remove(0, 4)))
                                                                {
                                                                    string[] line3 = line.Split('"');
                                                                    //prov - col/tor - name
                                                                    file.WriteLine(p.Trim() + ";" + "x" + ";" + line3[1]);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                j = areaLines.Length;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error inside a region is logged and the for loop continues from
                        // wherever i was left.
                        File.AppendAllText(rootLocation + "\\#CDev\\logs\\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + ex + Environment.NewLine);
                    }
                }
            }

            //del regions\.csv
            FileInfo file3 = new FileInfo(rootLocation + "\\#CDev\\regions\\.csv");
            // FileInfo.Delete does nothing when the file does not exist, so this step does not
            // fail when no empty region name occurred.
            file3.Delete();

            //del all data files
            foreach (string str in categoryFiles)
            {
                FileInfo file4 = new FileInfo(str);
                // The category .data files only carry data from the terrain step to the region
                // step and are removed once all regions are written.
                file4.Delete();
            }
        }
    }
}
