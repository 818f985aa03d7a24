/*
 * Writes #CDev\data\EventPicturesData.csv, pairing each event id found in the top-level files of
 * the events folder with picture file names taken from the interface folder's .gfx files.
 * PerformUniquePictureCheck finds event headers and cleans the id, then scans every .gfx file for
 * lines naming that id and takes a file name from the line after each match. Each event gives one
 * row that starts with "id|", followed by each picture found or a not-found marker.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;

namespace AetherialModEditor
{
    class UniquePicturesCheck
    {
        /// <summary>
        /// Returns the assembly path cut before "AetherialModEditor", or the whole path if that
        /// name is absent or at index 0.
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
        /// Rows are written as events are found, and the writer replaces the file on each run. An
        /// exception ends the scan, and rows written before it are kept.
        /// </summary>
        public void PerformUniquePictureCheck()
        {
            string path = GetRootFolderPath();
            string cleanString;
            List<string> eventID = new List<string>();

            try
            {
                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Reading Event Information" + Environment.NewLine);

                using (StreamWriter writer = File.CreateText(path + @"\#CDev\data\EventPicturesData.csv"))
                {
                    writer.Write("ID|Picture" + "\n");

                    string[] events = Directory.GetFiles(path + @"events");
                    string[] localisation = Directory.GetFiles(path + @"localisation");

                    // Shared by all .gfx files for one event, so a match in any of them counts; it
                    // is cleared after that event's row.
                    bool pictureFound = false;

                    foreach (var file in events)
                    {
                        string[] data = File.ReadAllLines(file);

                        for (int i = 0; i < data.Length; i++)
                        {
                            // An event header is a line containing country_event or province_event
                            // where the line two below contains "title". The id is on the line
                            // directly after. A header in the last two lines of a file is passed by.
                            if ((Regex.IsMatch(data[i], "country_event") || Regex.IsMatch(data[i], "province_event")) && i + 2 < data.Length && Regex.IsMatch(data[i + 2], "title"))
                            {
                                // A trailing comment after the id is cut off, then the tokens are
                                // removed in order. For example, "\tid = flavor.12 # note" becomes
                                // "flavor.12".
                                string[] badstrings = { "@", ",", ";", "'", @"""", "id =", "title =", "desc =", "picture =", "has_dlc =" };

                                cleanString = data[i + 1];
                                int comment = cleanString.IndexOf("#", cleanString.IndexOf("=") + 1);
                                if (comment > 0)
                                    cleanString = cleanString.Substring(0, comment);
                                cleanString = cleanString.Replace("#", "");
                                foreach (string s in badstrings)
                                {
                                    cleanString = cleanString.Replace(s, string.Empty);
                                }
                                cleanString = cleanString.Trim();

                                eventID.Add(cleanString);

                                writer.Write(cleanString + "|");

                                // The interface folder is listed again for every event, and each
                                // .gfx file in it is read again each time.
                                string[] gui = Directory.GetFiles(path + @"interface");

                                for (int j = 0; j < gui.Length; j++)
                                {
                                    if (Regex.IsMatch(gui[j], @"\.gfx$"))
                                    {
                                        string[] gfxData = File.ReadAllLines(gui[j]);
                                        for(int k = 0; k < gfxData.Length; k++)
                                        {
                                            // The id followed by "_" is looked for as plain text,
                                            // on any line but the last. Every matching line adds a
                                            // picture, so one event can list several.
                                            if(k + 1 < gfxData.Length && Regex.IsMatch(gfxData[k], Regex.Escape(cleanString) + "_"))
                                            {
                                                // Takes the next line's last '/' segment and turns
                                                // each '"' into '|'. For example, `texturefile =
                                                // "gfx/event_pictures/flavor.12_a.dds"` gives
                                                // `flavor.12_a.dds|`, which closes that picture's
                                                // column.
                                                string[] picturePath = gfxData[k + 1].Split('/');
                                                writer.Write(picturePath[picturePath.Length - 1].Replace("\"", "|"));

                                                pictureFound = true;
                                            }
                                        }
                                    }
                                }

                                if (!pictureFound)
                                {
                                    // Gives a row with no picture the same shape as one with a
                                    // picture, ending in '|'.
                                    writer.Write("No New Picture Was Found|");
                                }

                                pictureFound = false;

                                writer.Write("\n");
                            }
                        }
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
