/*
 * Builds #CDev\data\eventinfo.csv, with one '|'-separated row for each event found in the
 * top-level files of the events folder. GetEventInfo finds an event header, takes the id from the
 * next line, and then scans the event's lines up to its first option line. During the scan it
 * collects title and description keys, pictures, a hidden flag and DLC names. Title and
 * description keys are resolved to display text by searching the top-level localisation files and
 * taking the quoted text of the first matching line. Per-event values build up in the raw lists
 * and hiddenAdded, which are written and reset at the end of each event; any exception is logged
 * to error.log.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;

namespace AetherialModEditor
{
    class EventInfo
    {
        /// <summary>
        /// Returns the part of the assembly path before "AetherialModEditor", ending in a separator
        /// so relative folder names can be appended. If that name is absent, or starts the path,
        /// the full assembly path is returned.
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
        /// The writer is opened before any event is read, so eventinfo.csv is replaced on every
        /// run.
        /// </summary>
        public void GetEventInfo()
        {
            string path = GetRootFolderPath();
            string fileName, titleKey, eventId;
            // Each lookup starts again from these defaults, so a key that is not found gives this
            // text and not the previous event's.
            string title = "No Title is Found", desc = "No Description is Found";
            string descKey;
            string picture = "No Picture", titleCustom = "No title", descCustom = "No Description";
            string dlc;
            // Carries a hit from the inner line loop out to the file loop. It is cleared before
            // that loop is left, so each lookup starts with it false.
            bool keyFound = false;
            bool hiddenAdded = false;
            bool countryEvent = false;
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
                    // Each row fills these columns in order. rawEvent supplies File, ID, Type and
                    // Hidden, each ending in '|'. Pictures, titles and descriptions follow as
                    // space-joined lists, each closed by '|'. DLC names come last with no closing
                    // '|'.
                    writer.Write("File|ID|Type|Hidden|Picture|Title|Description|DLC" + "\n");
                    // GetFiles returns only files directly inside events and localisation;
                    // subfolders are not searched.
                    string[] events = Directory.GetFiles(path + @"events");
                    string[] localisation = Directory.GetFiles(path + @"localisation");

                    foreach (var file in events)
                    {
                        string[] eventData = File.ReadAllLines(file);

                        for (int i = 0; i < eventData.Length; i++)
                        {
                            // A header is a line containing country_event or province_event whose
                            // second following line contains "title". The i + 2 check keeps that
                            // look-ahead inside the array, so a header in the last two lines of a
                            // file is skipped.
                            if ((Regex.IsMatch(eventData[i], "country_event") || Regex.IsMatch(eventData[i], "province_event")) && i + 2 < eventData.Length && Regex.IsMatch(eventData[i + 2], "title"))
                            {
                                // A line containing both words counts as a country event, because
                                // this test comes first.
                                if (Regex.IsMatch(eventData[i], "country_event"))
                                    countryEvent = true; //country_event

                                // These tokens are removed in this order from every extracted
                                // value. "id =", "title =" and the other assignment tokens strip
                                // the left-hand side, leaving only the value.
                                string[] badstrings = { "@", ",", ";", "'", @"""", "id =", "title =", "desc =", "picture =", "has_dlc =" };
                                // The File column is the event file name without its folder and
                                // ".txt".
                                fileName = Path.GetFileName(file);
                                fileName = fileName.Replace(".txt", "");
                                rawEvent.Add(fileName);
                                // A trailing comment after the id is cut off first.
                                eventId = eventData[i+1];
                                // The '#' search begins after the first '='. With no '=', IndexOf
                                // gives -1, so the search starts at 0. A '#' at index 0 is not cut
                                // off, and the Replace below removes any that remain.
                                int idComment = eventId.IndexOf("#", eventId.IndexOf("=") + 1);
                                if (idComment > 0)
                                    eventId = eventId.Substring(0, idComment);
                                eventId = eventId.Replace("#", "");
                                foreach (string s in badstrings)
                                {
                                    eventId = eventId.Replace(s, string.Empty);
                                }
                                eventId = eventId.Trim();
                                rawEvent.Add(eventId);

                                if (countryEvent)
                                {
                                    rawEvent.Add("CountryEvent");
                                    countryEvent = false;
                                }
                                else
                                {
                                    rawEvent.Add("ProvinceEvent");
                                }

                                // Scans forward from the header until the first line containing
                                // "option". Lines i + 1 and i + 2 are therefore scanned again. If
                                // a file has no "option" after a header, the scan stops at the end
                                // of the file. The outer for loop then continues after the option
                                // line.
                                while (i < eventData.Length && !Regex.IsMatch(eventData[i], "option"))
                                {
                                    // The "title = {" test skips block-form titles, which have no
                                    // single key. Commented-out lines are read too, because
                                    // "#title" and "# title" become "title" before cleaning. For
                                    // example, "\ttitle = flavor.1.t # note" loses "title =" to
                                    // give "\t flavor.1.t # note", is cut at its last '#', and is
                                    // trimmed to "flavor.1.t".
                                    if (Regex.IsMatch(eventData[i], "title =") && !Regex.IsMatch(eventData[i], "title = {"))
                                    {
                                        titleKey = eventData[i].Replace("#title", "title");
                                        titleKey = titleKey.Replace("# title", "title");
                                        foreach (string s in badstrings)
                                        {
                                            titleKey = titleKey.Replace(s, string.Empty);
                                        }

                                        int comment = titleKey.LastIndexOf("#");
                                        if (comment > 0)
                                            titleKey = titleKey.Substring(0, comment);
                                        titleKey = titleKey.Trim();

                                        title = "No Title is Found";
                                        // Every localisation file is read again for each title and
                                        // each description, so the time taken grows with the
                                        // number of events multiplied by the size of the
                                        // localisation.
                                        foreach (var lFile in localisation)
                                        {
                                            string[] loc = File.ReadAllLines(lFile);
                                            for (int j = 0; j < loc.Length; j++)
                                            {
                                                // The cleaned key must be the whole key before a
                                                // line's first ':'. The first match in directory
                                                // order wins.
                                                if (Regex.IsMatch(loc[j], "^\\s*" + Regex.Escape(titleKey) + ":"))
                                                {
                                                    title = loc[j];
                                                    keyFound = true;
                                                    break;
                                                }
                                            }
                                            if (keyFound)
                                            {
                                                keyFound = false;
                                                break;
                                            }
                                        }

                                        int firstQuote;
                                        int secondQuote;
                                        // Takes the text between the first two double quotes. For
                                        // example, `flavor.t:0 "Hello"` gives "Hello". Without a
                                        // closing quote, the rest of the line is taken.
                                        firstQuote = title.IndexOf('"') + 1;
                                        secondQuote = title.IndexOf('"', firstQuote);
                                        // When no key matched, the default "No Title is Found" has
                                        // no quote. IndexOf gives -1, so firstQuote becomes 0, no
                                        // second quote is found, and the whole default text goes
                                        // into the Title column.
                                        titleCustom = secondQuote < 0 ? title.Substring(firstQuote) : title.Substring(firstQuote, secondQuote - firstQuote);

                                        rawTitle.Add(titleCustom);
                                    }

                                    // Descriptions use the same cleaning, lookup and quote
                                    // extraction as titles, keyed on "desc =", and the result
                                    // fills rawDesc.
                                    if (Regex.IsMatch(eventData[i], "desc =") && !Regex.IsMatch(eventData[i], "desc = {"))
                                    {
                                        descKey = eventData[i].Replace("#desc", "desc");
                                        descKey = descKey.Replace("# desc", "desc");

                                        foreach (string s in badstrings)
                                        {
                                            descKey = descKey.Replace(s, string.Empty);

                                        }

                                        int comment = descKey.LastIndexOf("#");
                                        if(comment > 0)
                                            descKey = descKey.Substring(0, comment);
                                        descKey = descKey.Trim();

                                        desc = "No Description is Found";
                                        foreach (var lFile in localisation)
                                        {
                                            string[] loc = File.ReadAllLines(lFile);
                                            for (int j = 0; j < loc.Length; j++)
                                            {
                                                if (Regex.IsMatch(loc[j], "^\\s*" + Regex.Escape(descKey) + ":"))
                                                {
                                                    desc = loc[j];
                                                    keyFound = true;
                                                    break;
                                                }
                                            }
                                            if (keyFound)
                                            {
                                                keyFound = false;
                                                break;
                                            }
                                        }

                                        int firstQuote;
                                        int secondQuote;
                                        firstQuote = desc.IndexOf('"') + 1;
                                        secondQuote = desc.IndexOf('"', firstQuote);
                                        descCustom = secondQuote < 0 ? desc.Substring(firstQuote) : desc.Substring(firstQuote, secondQuote - firstQuote);

                                        rawDesc.Add(descCustom);
                                    }

                                    // Any line containing "picture" is taken, not only "picture ="
                                    // lines. The badstrings removal strips "picture =", so
                                    // "\tpicture = flavor_picture" becomes "flavor_picture".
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

                                    // hiddenAdded makes sure "HIDDEN EVENT" is added only once per
                                    // event, even when several lines match.
                                    if (Regex.IsMatch(eventData[i], "hidden = yes") && !hiddenAdded)
                                    {
                                        rawEvent.Add("HIDDEN EVENT");
                                        hiddenAdded = true;
                                    }
                                    // Each line containing "has_dlc" adds one entry with quotes
                                    // and "has_dlc =" removed. For example, `has_dlc = "Example
                                    // Pack"` gives "Example Pack", and spaces inside the name are
                                    // kept.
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

                                    // The scan advances i itself, which also moves the outer loop,
                                    // so lines inside an event are never tested again as headers.
                                    i++;
                                }

                                // Exactly one of the two Hidden values is added, so that value
                                // always holds the fourth column after File, ID and Type.
                                if (!hiddenAdded)
                                {
                                    rawEvent.Add("Event is not Hidden!");
                                }

                                // Writes the row. When an event has no title line, for example,
                                // the Title column is empty between its '|' separators.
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
                                

                                // Clearing here keeps one event's values out of the next event's
                                // row.
                                rawEvent.Clear();
                                rawTitle.Clear();
                                rawDesc.Clear();
                                rawPicture.Clear();
                                rawDLC.Clear();
                                hiddenAdded = false;
                                writer.Write("\n");
                                
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // An exception ends the whole run. Rows already written stay in the file when the
                // writer is disposed; later events are not written.
                File.AppendAllText(path + @"\#CDev\logs\error.log", "[" + DateTime.Now.ToString("h:mm:ss") + "] " + e + Environment.NewLine);
            }

        }
    }
}
