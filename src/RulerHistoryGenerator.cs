/*
 * Appends randomly generated ruler histories to country history files, one block per bookmark
 * date. It first loads every line of every culture file into one list and collects the text after
 * '=' from each bookmark line that mentions date. Then, for each file in #CDev\RHG\history, it
 * copies the lines to a file of the same name in #CDev\RHG\output, picking up the government type
 * and the name lists of the first culture the file mentions. After the copied lines it writes one
 * dated block per bookmark, with rulers that depend on the government type and with names,
 * dynasties, ages and stats drawn from one Random per file. Government type and the three name
 * arrays are declared outside the file loop, so a file that lacks them reuses those of the file
 * before it. Any exception ends the whole run and is appended to the error log, and the current
 * output file is still closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace AetherialModEditor
{
    class RulerHistoryGenerator
    {
        /// <summary>
        /// Returns the executable's path cut just before the first "AetherialModEditor", keeping
        /// the trailing separator: C:\mods\AetherialModEditor\bin\x.exe gives C:\mods\. The paths
        /// appended below start with no separator, so they rely on that trailing backslash. If the
        /// name is absent (IndexOf gives -1) or starts the path (position 0), the full executable
        /// path is returned unchanged.
        /// </summary>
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
        /// The order of the passes matters: all culture names and all bookmark dates are read
        /// before any history file is written, because every file's output draws on both.
        /// </summary>
        public void PerformRulerHistoryGeneration()
        {
            string rootPath = GetRootFolderPath();
            // Holds the text after the first '=' of each bookmark line containing date, untrimmed,
            // e.g. " 1444.11.11". One dated block is written per entry, in the order the entries
            // were read.
            List<string> bookmarkDates = new List<string>();
            // Every line of every culture file, joined in the order Directory.GetFiles returns the
            // files; a culture block is found in it by line index.
            List<string> nameLoc = new List<string>();
            // Set by the first line containing culture in a history file, so later such lines in
            // that file are ignored. It is cleared at the end of each bookmark iteration, so with
            // no bookmarks it stays set and every later file skips the culture lookup.
            bool cultureFound = false;
            // Recounted after each culture file; only the final total, the size of nameLoc, bounds
            // the culture search.
            int nameLength = 0;

            // Run main bit of program
            try
            {
                // Setup files
                string[] bookmarkFiles = Directory.GetFiles(rootPath + "#CDev\\RHG\\bookmarks");
                // Name lists come from the game's common\cultures folder under the root, not from
                // #CDev.
                string[] cultureFiles = Directory.GetFiles(rootPath + "common\\cultures\\");
                string[] historyFilesInput = Directory.GetFiles(rootPath + "#CDev\\RHG\\history");

                string[] path_parts;
                string[] all_lines;
                // These arrays are replaced, not cleared, on each culture match, and they carry
                // over from one history file to the next. If no culture ever matches, rand.Next(0,
                // 0) returns 0 and indexing the empty array throws, which ends the run.
                string[] maleNames = {};
                string[] femaleNames = {};
                string[] dynastyNames = {};
                string[] date_parts;
                // The starting value "x" matches no government branch below. governmentType is not
                // reset between files, so a file with no government line uses the type of the
                // previous file.
                string governmentType = "x";

                // HEADS UP SPAGHETTI!
                bool female = false;
                // female marks the sex of the current ruler and is reset after each dated block;
                // femaleHeir marks an heir drawn female so that female = yes is written, and is
                // reset after each heir block.
                bool femaleHeir = false;
                // Set from the text before the first '.' of a bookmark date. If TryParse fails,
                // year becomes 0, and birth and death years are then counted from 0.
                int year;

                // Get names
                foreach (string file_path in cultureFiles)
                {
                    all_lines = System.IO.File.ReadAllLines(file_path);

                    foreach (string line in all_lines)
                    {
                        nameLoc.Add(line);
                    }
                    nameLength = nameLoc.Count();
                }

                // Pull date from strings
                foreach (string file_path in bookmarkFiles)
                {
                    all_lines = System.IO.File.ReadAllLines(file_path);
                    foreach (string line in all_lines)
                    {
                        // Substring match, so any line mentioning date counts, e.g. "date =
                        // 1444.11.11". A matching line with no '=' has no stringParts[1]; the
                        // throw ends the run through the catch.
                        if (Regex.IsMatch(line, "date"))
                        {
                            string[] stringParts = line.Split('=');
                            // Keeps only the text between the first and second '='.
                            bookmarkDates.Add(stringParts[1]);
                        }
                    }
                }

                // Go through creating history
                foreach (string file_path in historyFilesInput)
                {
                    all_lines = System.IO.File.ReadAllLines(file_path);
                    path_parts = file_path.Split('\\', '/');
                    // The output takes the input file's name and overwrites any file of that name.
                    // The output folder must already exist, or CreateText throws.
                    StreamWriter writer = System.IO.File.CreateText(rootPath + "#CDev\\RHG\\output\\" + path_parts[path_parts.Length - 1]);
                    // The try/finally closes the writer even when an exception jumps to the outer
                    // catch, so a partly written file is still flushed.
                    try
                    {
                        foreach (string line in all_lines)
                        {
                            // Appending " =" lets a line that ends in government match, as well as
                            // one containing "government =". The value is the text after the first
                            // '=', trimmed, so "government = monarchy" gives monarchy.
                            if (Regex.IsMatch(line + " =", "government ="))
                            {
                                string[] stringParts = line.Split('=');
                                governmentType = stringParts[1].Trim();
                            }
                            // Every input line is copied unchanged, so the output is the original
                            // history followed by the generated blocks.
                            writer.WriteLine(line);
                            // Substring match, so whichever line first mentions culture, even
                            // inside a longer word, sets the culture for this file.
                            if (Regex.IsMatch(line, "culture") && !cultureFound)
                            {
                                cultureFound = true;
                                string[] stringParts = line.Split('=');
                                // "culture = roman" gives roman. The value is then used as a regex
                                // pattern, not as literal text.
                                string cultureSettingString = stringParts[1].Trim();

                                // The while loops below move this same i forward, so after a match
                                // the search resumes past the dynasty_names line. A later matching
                                // block overwrites all three arrays, so the last match wins. If a
                                // keyword never appears before the end of nameLoc, indexing past
                                // the end throws and ends the run.
                                for (int i = 0; i < nameLength; i++)
                                {
                                    // Appending " =" to both sides means a line "roman = {"
                                    // matches the culture roman, and so does any line whose text
                                    // contains "roman =", such as "east_roman = {".
                                    if (Regex.IsMatch(nameLoc[i] + " =", cultureSettingString + " ="))
                                    {
                                        // Found culture
                                        while (!Regex.IsMatch(nameLoc[i], "male_names")) { i++; }

                                        // Found male name section
                                        string maleNamesPart1 = nameLoc[i + 1];
                                        // Only the single line after the header is used, split on
                                        // spaces. Plain-letter names are moved to the front in
                                        // order; the entries after them stay, so quoted names or
                                        // empty strings can remain. The draws below retry only on
                                        // empty strings.
                                        maleNames = maleNamesPart1.Split(' ');
                                        // Example: the name line " Marcus Gaius" splits into "",
                                        // Marcus, Gaius. Marcus moves to index 0 and Gaius to
                                        // index 1, and the old index 2 still holds Gaius, so the
                                        // array becomes Marcus, Gaius, Gaius and Gaius is drawn
                                        // twice as often.
                                        int k = 0;
                                        for (int j = 0; j < maleNames.Length; j++)
                                        {
                                            // Only ASCII letters pass, so names with accents,
                                            // apostrophes, hyphens or quotes are not moved
                                            // forward. Trim has nothing left to remove from an
                                            // entry that passes.
                                            if (Regex.IsMatch(maleNames[j], "^[a-zA-Z]+$"))
                                            {
                                                maleNames[k] = maleNames[j].Trim();
                                                k++;
                                            }
                                        }
                                        // Find female name section
                                        while (!Regex.IsMatch(nameLoc[i], "female_names")) { i++; }

                                        // Found female name section
                                        string femaleNamesPart1 = nameLoc[i + 1];
                                        // The same compaction as for male names, applied to the
                                        // line after the next line that contains female_names.
                                        femaleNames = femaleNamesPart1.Split(' ');
                                        k = 0;
                                        for (int j = 0; j < femaleNames.Length; j++)
                                        {
                                            if (Regex.IsMatch(femaleNames[j], "^[a-zA-Z]+$"))
                                            {
                                                femaleNames[k] = femaleNames[j].Trim();
                                                k++;
                                            }
                                        }
                                        // Find dynasty names
                                        while (!Regex.IsMatch(nameLoc[i], "dynasty_names")) { i++; }

                                        // Found dynasty name section
                                        string dynastyNamesPart1 = nameLoc[i + 1];
                                        // The same compaction again, for the line after the next
                                        // line that contains dynasty_names.
                                        dynastyNames = dynastyNamesPart1.Split(' ');
                                        k = 0;
                                        for (int j = 0; j < dynastyNames.Length; j++)
                                        {
                                            if (Regex.IsMatch(dynastyNames[j], "^[a-zA-Z]+$"))
                                            {
                                                dynastyNames[k] = dynastyNames[j].Trim();
                                                k++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // One generator per history file serves every draw made for that file.
                        Random rand = new Random();
                        // Separates the copied history from the generated blocks with a blank
                        // line.
                        writer.WriteLine();

                        // For government and year strings
                        foreach (string bt in bookmarkDates)
                        {
                            // Pauses 15 ms for each bookmark, and again before each redraw below.
                            // The values still come one after another from the same Random.
                            System.Threading.Thread.Sleep(15);
                            // Opens the dated block, so " 1444.11.11" gives "1444.11.11 = {". Each
                            // government branch below writes the closing "}".
                            writer.WriteLine(bt.Trim() + " = {");
                            // Only monarchy, tribal, republic, theocracy and native have branches.
                            // For any other value, including the starting "x", nothing follows
                            // this opening line.
                            if (governmentType == "monarchy" || governmentType == "tribal")
                            {
                                // Next(0, 100) gives 0 to 99, so < 10 is a 10% chance. Because of
                                // the monarchy check, tribal never takes the regency branch.
                                int rebelRuler = rand.Next(0, 100);
                                if (rebelRuler < 10 && governmentType == "monarchy")
                                {
                                    // A fixed regent placeholder with all three stats at 0 and no
                                    // dynasty.
                                    writer.WriteLine("    monarch = {\n        name = \"Regency Council\"\n        adm = 0\n        dip = 0\n        mil = 0\n        regent = yes\n    }");
                                    int lifespan = rand.Next(18, 54);
                                    date_parts = bt.Split('.');
                                    // year must be set before the heir dates below: "1444.11.11"
                                    // gives 1444. The default TryParse accepts the untrimmed
                                    // leading space.
                                    Int32.TryParse(date_parts[0], out year);
                                    // The upper bound is exclusive, so every draw can pick any
                                    // dynasty. At least one non-empty entry is needed for the loop
                                    // to end.
                                    int dynasty = rand.Next(0, dynastyNames.Length);
                                    while (dynastyNames[dynasty] == "")
                                    {
                                        System.Threading.Thread.Sleep(15);
                                        dynasty = rand.Next(0, dynastyNames.Length);
                                    }
                                    // A 75% chance of an heir (heirProb1 from 0 to 74), and, given
                                    // an heir, a 50% chance that it is male (heirProb2 from 0 to
                                    // 49).
                                    int heirProb1 = rand.Next(0, 100); // Probability of having an heir
                                    int heirProb2 = rand.Next(0, 100); // Probability of being male
                                    // Processing for writing file
                                    if (heirProb1 < 75)
                                    {
                                        // The leading \n gives a blank line before the block.
                                        // Lines inside use tabs, while female and closing lines
                                        // use spaces.
                                        writer.WriteLine("\n\their = {");
                                        if (heirProb2 < 50)
                                        {
                                            int maleName = rand.Next(0, maleNames.Length);
                                            // Redraws until it finds a non-empty entry. Empty
                                            // entries come from leading, trailing or doubled
                                            // spaces in the name line.
                                            while (maleNames[maleName] == "")
                                            {
                                                System.Threading.Thread.Sleep(15);
                                                maleName = rand.Next(0, maleNames.Length);
                                            }
                                            writer.WriteLine("\t\tname = \"" + maleNames[maleName] + "\"");
                                            // monarch_name is the heir's name with " I" appended,
                                            // so Marcus gives "Marcus I".
                                            writer.WriteLine("\t\tmonarch_name = \"" + maleNames[maleName] + " I\"");
                                        }
                                        else
                                        {
                                            int femaleName = rand.Next(0, femaleNames.Length);
                                            while (femaleNames[femaleName] == "")
                                            {
                                                System.Threading.Thread.Sleep(15);
                                                femaleName = rand.Next(0, femaleNames.Length);
                                            }
                                            writer.WriteLine("\t\tname = \"" + femaleNames[femaleName] + "\"");
                                            writer.WriteLine("\t\tmonarch_name = \"" + femaleNames[femaleName] + " I\"");
                                            femaleHeir = true;
                                        }
                                        // The heir takes the dynasty drawn for this date, even
                                        // under a regency.
                                        writer.WriteLine("\t\tdynasty = \"" + dynastyNames[dynasty] + "\"");
                                        // The heir is born 0 to 14 years before the bookmark year:
                                        // for 1444, that is 1430 to 1444.
                                        int lifespan2 = rand.Next(0, 15);
                                        int birthdate2 = year - lifespan2;
                                        writer.WriteLine("\t\tbirth_date = " + birthdate2.ToString() + ".1.1");
                                        // Death comes 15 to 74 years after the bookmark year, so
                                        // 1459 to 1518 for 1444. Every date is written as
                                        // year.1.1.
                                        int deathDate = rand.Next(15, 75);
                                        deathDate = deathDate + year;
                                        writer.WriteLine("\t\tdeath_date = " + deathDate.ToString() + ".1.1");
                                        writer.WriteLine("\t\tclaim = 100");
                                        // Next(0, 7) gives stats from 0 to 6.
                                        int adm = rand.Next(0, 7);
                                        writer.WriteLine("\t\tadm = " + adm.ToString());
                                        int dip = rand.Next(0, 7);
                                        writer.WriteLine("\t\tdip = " + dip.ToString());
                                        int mil = rand.Next(0, 7);
                                        writer.WriteLine("\t\tmil = " + mil.ToString());
                                        if (femaleHeir == true)
                                        {
                                            writer.WriteLine("        female = yes");
                                        }
                                        writer.WriteLine("    }");
                                    }
                                    // Reset here so the next heir starts as male unless it is
                                    // drawn female.
                                    femaleHeir = false;
                                }
                                else
                                {
                                    // A 35% chance (0 to 34) of a female ruler. Otherwise female
                                    // is still false from the reset after the previous dated
                                    // block.
                                    int queenProb = rand.Next(0, 100);
                                    if (queenProb < 35)
                                    {
                                        female = true;
                                    }
                                    writer.WriteLine("\tmonarch = {");
                                    if (female == true)
                                    {
                                        int femaleName = rand.Next(0, femaleNames.Length);
                                        while (femaleNames[femaleName] == "")
                                        {
                                            System.Threading.Thread.Sleep(15);
                                            femaleName = rand.Next(0, femaleNames.Length);
                                        }
                                        writer.WriteLine("\t\tname = \"" + femaleNames[femaleName] + "\"");
                                    }
                                    else
                                    {
                                        int maleName = rand.Next(0, maleNames.Length);
                                        while (maleNames[maleName] == "")
                                        {
                                            System.Threading.Thread.Sleep(15);
                                            maleName = rand.Next(0, maleNames.Length);
                                        }
                                        writer.WriteLine("\t\tname = \"" + maleNames[maleName] + "\"");
                                    }

                                    // The dynasty drawn here is reused for the consort and the
                                    // heir below.
                                    int dynasty = rand.Next(0, dynastyNames.Length);
                                    while (dynastyNames[dynasty] == "")
                                    {
                                        System.Threading.Thread.Sleep(15);
                                        dynasty = rand.Next(0, dynastyNames.Length);
                                    }
                                    writer.WriteLine("\t\tdynasty = \"" + dynastyNames[dynasty] + "\"");
                                    // The ruler is 18 to 53 years old: for 1444, born 1391 to
                                    // 1426.
                                    int lifespan = rand.Next(18, 54);
                                    date_parts = bt.Split('.');
                                    Int32.TryParse(date_parts[0], out year);
                                    int birth_date = year - lifespan;
                                    writer.WriteLine("\t\tbirth_date = " + birth_date.ToString() + ".1.1");
                                    int adm = rand.Next(0, 7);
                                    writer.WriteLine("\t\tadm = " + adm.ToString());
                                    int dip = rand.Next(0, 7);
                                    writer.WriteLine("\t\tdip = " + dip.ToString());
                                    int mil = rand.Next(0, 7);
                                    writer.WriteLine("\t\tmil = " + mil.ToString());
                                    if (female == true)
                                    {
                                        writer.WriteLine("        female = yes");
                                    }
                                    writer.WriteLine("    }");
                                    // A 50% chance of a consort. The heir block sits inside this
                                    // branch, so a ruler without a consort gets no heir.
                                    int queenCommands = rand.Next(0, 100);
                                    if (queenCommands < 50)
                                    {
                                        // The consort takes the opposite sex to the ruler: a male
                                        // name when the ruler is female, and female = yes when the
                                        // ruler is male.
                                        writer.WriteLine("\n\tqueen = {");
                                        if (female == true)
                                        {
                                            int maleName = rand.Next(0, maleNames.Length);
                                            while (maleNames[maleName] == "")
                                            {
                                                System.Threading.Thread.Sleep(15);
                                                maleName = rand.Next(0, maleNames.Length);
                                            }
                                            writer.WriteLine("\t\tname = \"" + maleNames[maleName] + "\"");
                                        }
                                        else
                                        {
                                            int femaleName = rand.Next(0, femaleNames.Length);
                                            while (femaleNames[femaleName] == "")
                                            {
                                                System.Threading.Thread.Sleep(15);
                                                femaleName = rand.Next(0, femaleNames.Length);
                                            }
                                            writer.WriteLine("\t\tname = \"" + femaleNames[femaleName] + "\"");
                                        }
                                        // The consort shares the ruler's dynasty. The consort's
                                        // age range is the same 18 to 53 as the ruler's.
                                        writer.WriteLine("\t\tdynasty = \"" + dynastyNames[dynasty] + "\"");
                                        int lifespanTwo = rand.Next(18, 54);
                                        int birthDateTwo = year - lifespanTwo;
                                        writer.WriteLine("\t\tbirth_date = " + birthDateTwo.ToString() + ".1.1");
                                        int admTwo = rand.Next(0, 7);
                                        writer.WriteLine("\t\tadm = " + admTwo.ToString());
                                        int dipTwo = rand.Next(0, 7);
                                        writer.WriteLine("\t\tdip = " + dipTwo.ToString());
                                        int milTwo = rand.Next(0, 7);
                                        writer.WriteLine("\t\tmil = " + milTwo.ToString());
                                        if (female == false)
                                        {
                                            writer.WriteLine("        female = yes");
                                        }
                                        writer.WriteLine("    }");
                                        // The same 75% heir and 50% male odds as in the regency
                                        // branch, with the heir dated in the same way.
                                        int heirProb1 = rand.Next(0, 100); // Probability of having an heir
                                        int heirProb2 = rand.Next(0, 100); // Probability of being male
                                        // Processing for writing file
                                        if (heirProb1 < 75)
                                        {
                                            writer.WriteLine("\n\their = {");
                                            if (heirProb2 < 50)
                                            {
                                                int maleName = rand.Next(0, maleNames.Length);
                                                while (maleNames[maleName] == "")
                                                {
                                                    System.Threading.Thread.Sleep(15);
                                                    maleName = rand.Next(0, maleNames.Length);
                                                }
                                                writer.WriteLine("\t\tname = \"" + maleNames[maleName] + "\"");
                                                writer.WriteLine("\t\tmonarch_name = \"" + maleNames[maleName] + " I\"");
                                            }
                                            else
                                            {
                                                int femaleName = rand.Next(0, femaleNames.Length);
                                                while (femaleNames[femaleName] == "")
                                                {
                                                    System.Threading.Thread.Sleep(15);
                                                    femaleName = rand.Next(0, femaleNames.Length);
                                                }
                                                writer.WriteLine("\t\tname = \"" + femaleNames[femaleName] + "\"");
                                                writer.WriteLine("\t\tmonarch_name = \"" + femaleNames[femaleName] + " I\"");
                                                femaleHeir = true;
                                            }
                                            writer.WriteLine("\t\tdynasty = \"" + dynastyNames[dynasty] + "\"");
                                            int lifespan3 = rand.Next(0, 15);
                                            int birthdate3 = year - lifespan3;
                                            writer.WriteLine("\t\tbirth_date = " + birthdate3.ToString() + ".1.1");
                                            int deathDate = rand.Next(15, 75);
                                            deathDate = deathDate + year;
                                            writer.WriteLine("\t\tdeath_date = " + deathDate.ToString() + ".1.1");
                                            writer.WriteLine("\t\tclaim = 100");
                                            int admThree = rand.Next(0, 7);
                                            writer.WriteLine("\t\tadm = " + admThree.ToString());
                                            int dipThree = rand.Next(0, 7);
                                            writer.WriteLine("\t\tdip = " + dipThree.ToString());
                                            int milThree = rand.Next(0, 7);
                                            writer.WriteLine("\t\tmil = " + milThree.ToString());
                                            if (femaleHeir == true)
                                            {
                                                writer.WriteLine("        female = yes");
                                            }
                                            writer.WriteLine("    }");
                                        }
                                        femaleHeir = false;
                                    }
                                }
                                // Closes the dated block for both the regency branch and the ruler
                                // branch.
                                writer.WriteLine("}\n");
                                // Reset ruler gender
                                female = false;
                            }
                            // Not else-if, but the government checks exclude each other, so at
                            // most one branch writes for each date.
                            if (governmentType == "republic" || governmentType == "theocracy")
                            {
                                // Only a republic can draw a female leader (35%); a theocracy's
                                // leader is always male.
                                int femaleMaleProb = rand.Next(0, 100);
                                if (femaleMaleProb < 35)
                                {
                                    if (governmentType == "republic")
                                    {
                                        female = true;
                                    }
                                }
                                writer.WriteLine("\tmonarch = {");
                                if (female == true)
                                {
                                    int femaleName = rand.Next(0, femaleNames.Length);
                                    while (femaleNames[femaleName] == "")
                                    {
                                        System.Threading.Thread.Sleep(15);
                                        femaleName = rand.Next(0, femaleNames.Length);
                                    }
                                    writer.WriteLine("\t\tname = \"" + femaleNames[femaleName] + "\"");
                                }
                                else
                                {
                                    int maleName = rand.Next(0, maleNames.Length);
                                    while (maleNames[maleName] == "")
                                    {
                                        System.Threading.Thread.Sleep(15);
                                        maleName = rand.Next(0, maleNames.Length);
                                    }
                                    writer.WriteLine("\t\tname = \"" + maleNames[maleName] + "\"");
                                }
                                // The leader is 35 to 53 years old: for 1444, born 1391 to 1409.
                                // Republic and theocracy leaders get no dynasty line.
                                int lifespan = rand.Next(35, 54);
                                date_parts = bt.Split('.');
                                Int32.TryParse(date_parts[0], out year);
                                int birth_date = year - lifespan;
                                writer.WriteLine("\t\tbirth_date = " + birth_date.ToString() + ".1.1");
                                // If government is theocracy do different stuff
                                if (governmentType == "theocracy")
                                {
                                    int adm = rand.Next(0, 7);
                                    writer.WriteLine("\t\tadm = " + adm.ToString());
                                    int dip = rand.Next(0, 7);
                                    writer.WriteLine("\t\tdip = " + dip.ToString());
                                    int mil = rand.Next(0, 7);
                                    writer.WriteLine("\t\tmil = " + mil.ToString());
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(15);
                                    // Three cabinets over 0 to 99: 0 to 32 is adm-heavy, 33 to 65
                                    // dip-heavy and 66 to 99 mil-heavy, giving 33%, 33% and 34%.
                                    // Each has 4 in one stat and 1 in the other two.
                                    int cabinetType = rand.Next(0, 100);
                                    if (cabinetType < 33)
                                    {
                                        writer.WriteLine("\t\tadm = 4");
                                        writer.WriteLine("\t\tdip = 1");
                                        writer.WriteLine("\t\tmil = 1");
                                    }
                                    if (cabinetType >= 33 && cabinetType < 66)
                                    {
                                        writer.WriteLine("\t\tadm = 1");
                                        writer.WriteLine("\t\tdip = 4");
                                        writer.WriteLine("\t\tmil = 1");
                                    }
                                    if (cabinetType >= 66)
                                    {
                                        writer.WriteLine("\t\tadm = 1");
                                        writer.WriteLine("\t\tdip = 1");
                                        writer.WriteLine("\t\tmil = 4");
                                    }
                                }
                                if (female == true)
                                {
                                    writer.WriteLine("        female = yes");
                                }
                                writer.WriteLine("    }");
                                // Closes the dated block. Neither republics nor theocracies get a
                                // consort or heir.
                                writer.WriteLine("}\n");
                                // Republic loop
                                female = false;
                            }
                            // Handle natives
                            if (governmentType == "native")
                            {
                                // A 10% chance of a council regent with all stats at 3. That one
                                // string also closes the dated block.
                                int rebelRuler = rand.Next(0, 100);
                                if (rebelRuler < 10)
                                {
                                    writer.WriteLine("    monarch = {\n        name = \"Native Council\"\n        adm = 3\n        dip = 3\n        mil = 3\n        regent = yes\n    }\n}\n");
                                }
                                else
                                {
                                    // Native rulers are always male and get no dynasty, consort or
                                    // heir. They are aged 18 to 53, as in a monarchy.
                                    writer.WriteLine("\tmonarch = {");
                                    int maleName = rand.Next(0, maleNames.Length);
                                    while (maleNames[maleName] == "")
                                    {
                                        System.Threading.Thread.Sleep(15);
                                        maleName = rand.Next(0, maleNames.Length);
                                    }
                                    writer.WriteLine("\t\tname = \"" + maleNames[maleName] + "\"");
                                    int lifespan = rand.Next(18, 54);
                                    date_parts = bt.Split('.');
                                    Int32.TryParse(date_parts[0], out year);
                                    int birth_date = year - lifespan;
                                    writer.WriteLine("\t\tbirth_date = " + birth_date.ToString() + ".1.1");
                                    int adm = rand.Next(0, 7);
                                    writer.WriteLine("\t\tadm = " + adm.ToString());
                                    int dip = rand.Next(0, 7);
                                    writer.WriteLine("\t\tdip = " + dip.ToString());
                                    int mil = rand.Next(0, 7);
                                    writer.WriteLine("\t\tmil = " + mil.ToString());
                                    writer.WriteLine("    }");
                                    writer.WriteLine("}\n");
                                }
                            }
                            // Reset culture lookup
                            cultureFound = false;
                        }
                    }
                    finally
                    {
                        // Close the writer
                        if (writer != null)
                        {
                            // Disposing flushes the buffered text and closes the file before the
                            // next file is opened or the catch runs.
                            writer.Dispose();
                        }
                    }
                }
            }
            // Throw Error
            catch (Exception Error)
            {
                // The time stamp is 12-hour h:mm:ss with no AM/PM. The appended text is the
                // exception's full string, including its type and stack trace.
                string errorLog = rootPath + "\\#CDev\\logs\\error.log";
                System.IO.File.AppendAllText(errorLog, "[" + DateTime.Now.ToString("h:mm:ss") + "] " + Error + Environment.NewLine);
            }
        }
    }

}
