using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;

namespace AetherialModEditor
{
    /// <summary>
    /// Builds eventinfo.csv, a '|'-delimited table with one row per event. Each row has the event's
    /// file, id, type, hidden flag, pictures, resolved title and description text, and DLC
    /// conditions.
    /// </summary>
    class EventInfo
    {
        public string GetRootFolderPath()
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int firstIndex = path.IndexOf("AetherialModEditor");
            if (firstIndex > 0)
                path = path.Substring(0, firstIndex);
            return path;
        }

        public void GetEventInfo()
        {
            string path = GetRootFolderPath();
            string id, type, data;
            // Each lookup starts again from these defaults, so a key that is not found gives this
            // text and not the previous event's.
            string title = "No Title is Found", desc = "No Description is Found";
            string descType;
            string picture = "No Picture", titleCustom = "No title", descCustom = "No Description";
            string dlc;
            bool check = false;
            bool check2 = false;
            bool check3 = false;
            bool check4 = false;
            List<string> rawEvent = new List<string>();
            List<string> rawTitle = new List<string>();
            List<string> rawDesc = new List<string>();
            List<string> rawPicture = new List<string>();
            List<string> rawDLC = new List<string>();

            try
            {
                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] Reading Event Information" + Environment.NewLine);

                using (StreamWriter writer = File.CreateText(path + @"\#CDev\data\eventinfo.csv"))
                {
                    writer.Write("File|ID|Type|Hidden|Picture|Title|Description|DLC" + "\n");
                    string[] events = Directory.GetFiles(path + @"events");
                    string[] localisation = Directory.GetFiles(path + @"localisation");

                    foreach (var file in events)
                    {
                        string[] eventData = File.ReadAllLines(file);

                        for (int i = 0; i < eventData.Length; i++)
                        {
                            if ((Regex.IsMatch(eventData[i], "country_event") || Regex.IsMatch(eventData[i], "province_event")) && i + 2 < eventData.Length && Regex.IsMatch(eventData[i + 2], "title"))
                            {
                                // check3 and check4 record the event type for the column added
                                // below. Only check3 is read.
                                if (Regex.IsMatch(eventData[i], "country_event"))
                                    check3 = true; //country_event
                                else
                                    check4 = true; //province_event

                                string[] badstrings = { "@", ",", ";", "'", @"""", "id =", "title =", "desc =", "picture =", "has_dlc =" };
                                // The File column is the event file name without its folder and
                                // ".txt".
                                id = Path.GetFileName(file);
                                id = id.Replace(".txt", "");
                                rawEvent.Add(id);
                                // A trailing comment after the id is cut off first.
                                data = eventData[i+1];
                                int idComment = data.IndexOf("#", data.IndexOf("=") + 1);
                                if (idComment > 0)
                                    data = data.Substring(0, idComment);
                                data = data.Replace("#", "");
                                foreach (string s in badstrings)
                                {
                                    data = data.Replace(s, string.Empty);
                                }
                                data = data.Trim();
                                rawEvent.Add(data);

                                if (check3)
                                {
                                    rawEvent.Add("CountryEvent");
                                    check3 = false;
                                }
                                else
                                {
                                    rawEvent.Add("ProvinceEvent");
                                    check4 = false;
                                }

                                // Scans forward from the header until the first line containing
                                // "option". Lines i + 1 and i + 2 are therefore scanned again. If
                                // a file has no "option" after a header, the scan stops at the end
                                // of the file. The outer for loop then continues after the option
                                // line.
                                while (i < eventData.Length && !Regex.IsMatch(eventData[i], "option"))
                                {
                                    // Inline "title = key" lines only. Block forms such as "title
                                    // = {" are skipped.
                                    if (Regex.IsMatch(eventData[i], "title =") && !Regex.IsMatch(eventData[i], "title = {"))
                                    {
                                        type = eventData[i].Replace("#title", "title");
                                        type = type.Replace("# title", "title");
                                        foreach (string s in badstrings)
                                        {
                                            type = type.Replace(s, string.Empty);
                                        }

                                        // Keeps only the text before the last '#' that is not at
                                        // position 0, which strips a trailing comment.
                                        int comment = type.LastIndexOf("#");
                                        if (comment > 0)
                                            type = type.Substring(0, comment);
                                        type = type.Trim();

                                        title = "No Title is Found";
                                        foreach (var lFile in localisation)
                                        {
                                            string[] loc = File.ReadAllLines(lFile);
                                            for (int j = 0; j < loc.Length; j++)
                                            {
                                                // The cleaned key must be the whole key before a
                                                // line's first ':'. The first match in directory
                                                // order wins.
                                                if (Regex.IsMatch(loc[j], "^\\s*" + Regex.Escape(type) + ":"))
                                                {
                                                    title = loc[j];
                                                    check = true;
                                                    break;
                                                }
                                            }
                                            if (check)
                                            {
                                                check = false;
                                                break;
                                            }
                                        }

                                        int firstComma;
                                        int SecondComma;
                                        // Takes the text between the first two double quotes. For
                                        // example, `flavor.t:0 "Hello"` gives "Hello". Without a
                                        // closing quote, the rest of the line is taken.
                                        firstComma = title.IndexOf('"') + 1;
                                        SecondComma = title.IndexOf('"', firstComma);
                                        titleCustom = SecondComma < 0 ? title.Substring(firstComma) : title.Substring(firstComma, SecondComma - firstComma);

                                        rawTitle.Add(titleCustom);
                                    }

                                    if (Regex.IsMatch(eventData[i], "desc =") && !Regex.IsMatch(eventData[i], "desc = {"))
                                    {
                                        descType = eventData[i].Replace("#desc", "desc");
                                        descType = descType.Replace("# desc", "desc");

                                        foreach (string s in badstrings)
                                        {
                                            descType = descType.Replace(s, string.Empty);

                                        }

                                        int comment = descType.LastIndexOf("#");
                                        if(comment > 0)
                                            descType = descType.Substring(0, comment);
                                        descType = descType.Trim();

                                        desc = "No Description is Found";
                                        foreach (var lFile in localisation)
                                        {
                                            string[] loc = File.ReadAllLines(lFile);
                                            for (int j = 0; j < loc.Length; j++)
                                            {
                                                if (Regex.IsMatch(loc[j], "^\\s*" + Regex.Escape(descType) + ":"))
                                                {
                                                    desc = loc[j];
                                                    check = true;
                                                    break;
                                                }
                                            }
                                            if (check)
                                            {
                                                check = false;
                                                break;
                                            }
                                        }

                                        int firstComma;
                                        int SecondComma;
                                        firstComma = desc.IndexOf('"') + 1;
                                        SecondComma = desc.IndexOf('"', firstComma);
                                        descCustom = SecondComma < 0 ? desc.Substring(firstComma) : desc.Substring(firstComma, SecondComma - firstComma);

                                        rawDesc.Add(descCustom);
                                    }

                                    if (Regex.IsMatch(eventData[i], "picture") && !Regex.IsMatch(eventData[i], "picture = {"))
                                    {
                                        picture = eventData[i].Replace("# picture", "picture");
                                        picture = picture.Replace("#picture", "picture");
                                        foreach (string s in badstrings)
                                        {
                                            picture = picture.Replace(s, string.Empty);

                                        }

                                        int comment = picture.LastIndexOf("#");
                                        if (comment > 0)
                                            picture = picture.Substring(0, comment);
                                        picture = picture.Trim();
                                        rawPicture.Add(picture);
                                        
                                    }

                                    // check2 makes sure "HIDDEN EVENT" is added only once per
                                    // event, even when several lines match.
                                    if (Regex.IsMatch(eventData[i], "hidden = yes") && !check2)
                                    {
                                        rawEvent.Add("HIDDEN EVENT");
                                        check2 = true;
                                    }
                                    if (Regex.IsMatch(eventData[i], "has_dlc"))
                                    {
                                        dlc = eventData[i];
                                        foreach (string s in badstrings)
                                        {
                                            dlc = dlc.Replace(s, string.Empty);

                                        }

                                        int comment = dlc.LastIndexOf("#");
                                        if (comment > 0)
                                            dlc = dlc.Substring(0, comment);
                                        dlc = dlc.Trim();
                                        rawDLC.Add(dlc);

                                    }

                                    i++;
                                }

                                if (!check2)
                                {
                                    rawEvent.Add("Event is not Hidden!");
                                }

                                // Column order is the rawEvent values (file, id, type, hidden),
                                // then pictures, titles, descriptions and DLC. The values in each
                                // list are joined with spaces.
                                foreach (var d in rawEvent)
                                {
                                    writer.Write(d + "|");
                                }

                                foreach (var d in rawPicture)
                                {
                                    writer.Write(d + " ");
                                }
                                writer.Write("|");

                                foreach (var d in rawTitle)
                                {
                                    writer.Write(d + " ");
                                }
                                writer.Write("|");

                                foreach (var d in rawDesc)
                                {
                                    writer.Write(d + " ");
                                }
                                writer.Write("|");

                                foreach (var d in rawDLC)
                                {
                                    writer.Write(d + " ");
                                }
                                

                                rawEvent.Clear();
                                rawTitle.Clear();
                                rawDesc.Clear();
                                rawPicture.Clear();
                                rawDLC.Clear();
                                // Clears the lists and the hidden flag so the next event starts
                                // with empty columns.
                                check2 = false;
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
