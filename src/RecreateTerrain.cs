/*
 * Regenerates #CDev\map\terrain.txt from saved terrain data. The output is a fixed header, then
 * one category block for each line of #CDev\terrain.csv, then the contents of restterraindata.data
 * copied unchanged. RecrateTerrainTXT needs that remainder file first; if it is absent, the method
 * calls ReadTerrain.SaveTerrainTXT and writes no terrain.txt on that call. Each non-ocean category
 * gets a terrain_override list of province ids, gathered from every file in #CDev\regions whose
 * terrain matches the category.
 */
using System;
using System.IO;
using System.Reflection;

namespace AetherialModEditor
{
    class RecreateTerrain
    {
        /// <summary>
        /// Same root lookup as the other tools: the assembly path is cut before
        /// "AetherialModEditor", or returned whole if that name is absent or at index 0.
        /// </summary>
        public string GetRootFolderPath()
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int firstIndex = path.IndexOf("AetherialModEditor");
            if (firstIndex > 0)
                path = path.Substring(0, firstIndex);
            return path;
        }

        public void RecrateTerrainTXT()
        {
            string path = GetRootFolderPath();
            // idPosition is the place of the next province id on the current output line, 1 to 10.
            int idPosition = 1;

            // Reading and rebuilding happen on separate calls. The first call only reads the
            // terrain, and a later call does the rebuild.
            if(!File.Exists(path + @"\#CDev\data\restterraindata.data"))
            {
                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Terrain.txt was never Read. Reading it now!" + Environment.NewLine);
                ReadTerrain readTerrain = new ReadTerrain();
                readTerrain.SaveTerrainTXT();
            }
            else
            {
                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Terrain.txt was already Read!" + Environment.NewLine);
                try
                {
                    using (StreamWriter writer = File.CreateText(path + @"\#CDev\map\terrain.txt"))
                    {
                        writer.Write("##################################################################\n" +
                            "### Terrain Categories" + "\n" +
                            "###" + "\n" +
                            "### Terrain types: plains, mountains, hills, desert, artic, forest, jungle, marsh, pti" + "\n" +
                            "### Types are used by the game to apply certain bonuses/maluses on movement/combat etc." + "\n" +
                            "###" + "\n" +
                            "### Sound types: plains, forest, desert, sea, jungle, mountains" + "\n" +
                            " " + "\n" +
                            "categories =  {" + "\n" +
                            "\tpti = {" + "\n" +
                            "\t\ttype = pti" + "\n" +
                            "\t}" + "\n" +
                            " " + "\n");

                        // Each line is "name;color;extra". The name keeps its leading tab, which
                        // the "\tocean" and region comparisons rely on, and the extra field holds
                        // several output lines joined by '!'. A line with fewer than three fields
                        // throws; the exception is logged, and terrain.txt keeps only what was
                        // written before that line.
                        string[] oldTerrain = File.ReadAllLines(path + @"\#CDev\terrain.csv");
                        
                        foreach (string line in oldTerrain)
                        {
                            string[] data = line.Split(';');

                            writer.WriteLine(data[0] + " = {");
                            writer.WriteLine("\t\tcolor = { " + data[1] + " }");

                            string[] custom = data[2].Split('!');
                            foreach(string d in custom)
                            {
                                writer.WriteLine(d);
                            }

                            if (data[0] != "\tocean")
                            {
                                writer.WriteLine("\t\tterrain_override = {");

                                // Region files are read again for every category. Each line is
                                // "id;terrain"; empty fields are removed, and a line without both
                                // parts is passed by.
                                string[] regions = Directory.GetFiles(path + @"\#CDev\regions");
                                foreach (var file in regions)
                                {
                                    string[] temData = File.ReadAllLines(file);

                                    foreach (var cTerrain in temData)
                                    {
                                        string[] newTerrain = cTerrain.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                                        // The region's terrain gets a tab prefix before it is
                                        // compared with the category name, so a region line
                                        // "12;plains" is listed under "\tplains".
                                        if (newTerrain.Length > 1 && "\t" + newTerrain[1] == data[0])
                                        {
                                            // Ids go ten to a line. The first id is indented by
                                            // twelve spaces, the next eight are each followed by a
                                            // space, and the tenth ends the line and resets the
                                            // count. For example, 23 matching ids give lines of
                                            // 10, 10 and 3.
                                            if (idPosition == 1)
                                            {
                                                writer.Write("            " + newTerrain[0] + " ");
                                                idPosition++;
                                            }
                                            else if (idPosition < 10)
                                            {
                                                writer.Write(newTerrain[0] + " ");
                                                idPosition++;
                                            }
                                            else
                                            {
                                                writer.Write(newTerrain[0] + "\n");
                                                idPosition = 1;
                                            }
                                        }

                                    }

                                }

                                // The first newline ends any partly filled id line before the
                                // override list and the category are closed. idPosition is reset
                                // so the next category's ids start on a freshly indented line.
                                writer.Write("\n");
                                writer.Write("\t\t}" + "\n");
                                writer.Write("\n");
                                writer.Write("\t}" + "\n");
                                writer.Write("\n");
                                idPosition = 1;
                            }
                            else
                            {
                                // The ocean category gets no override list and is closed at once.
                                writer.WriteLine("\t}\n");
                            }
                        }
                        writer.Write("}" + "\n");
                        writer.Write("\n");

                        string[] restData = File.ReadAllLines(path + @"\#CDev\data\restterraindata.data");

                        foreach (string line in restData)
                        {
                            writer.WriteLine(line);
                        }
                    }
                }
                catch (Exception e)
                {
                    File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + e + Environment.NewLine);
                }
            }
        }

    }
}
