/*
 * Checks the ruler-history tools and the province tools. Each test resets the mod, writes input
 * under #CDev/RHG or history/provinces, runs one tool and compares its output file or log. The
 * generator takes names from a culture file and dates from bookmarks, and the cleaner strips dated
 * and ruler blocks from history files.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace AetherialModEditor.Tests
{
    public class HistoryTests
    {
        [Fact]
        public void RulerHistoryGenerator_AddsOneBlockPerBookmarkWithCultureNames()
        {
            Mod.Reset();
            Mod.Write("common/cultures/00_cultures.txt",
                "scandinavian = {",
                "\tswedish = {",
                "\t\tmale_names = {",
                "\t\t\tErik Karl Gustav Johan",
                "\t\t}",
                "\t\tfemale_names = {",
                "\t\t\tAnna Maria Kristina Ulrika",
                "\t\t}",
                "\t\tdynasty_names = {",
                "\t\t\tVasa Bonde Sture Oxenstierna",
                "\t\t}",
                "\t}",
                "}");
            // There are two bookmarks, and the second has no name; the expected output still has a
            // dated block for each, in file order.
            Mod.Write("#CDev/RHG/bookmarks/bookmarks.txt", "bookmark = {", "\tname = \"START\"", "\tdate = 1444.11.11", "}", "bookmark = {", "\tdate = 1500.1.1", "}");
            // One history file per government type, all with the same culture, so that every
            // output can be checked the same way.
            foreach (string government in new[] { "monarchy", "republic", "native" })
                Mod.Write("#CDev/RHG/history/" + government + ".txt", "government = " + government, "primary_culture = swedish");

            new RulerHistoryGenerator().PerformRulerHistoryGeneration();

            // The first entry of each list (Erik, Anna, and Vasa below) is left out of the allowed
            // names, so the test fails if a generated ruler uses one.
            string[] names = { "Karl", "Gustav", "Johan", "Maria", "Kristina", "Ulrika", "Regency Council", "Native Council" };
            foreach (string government in new[] { "monarchy", "republic", "native" })
            {
                string text = Mod.Read("#CDev/RHG/output/" + government + ".txt");
                // Mod.Read turns CRLF into LF, so the output must begin with the history file's
                // two lines unchanged.
                Assert.StartsWith("government = " + government + "\nprimary_culture = swedish\n", text);
                Assert.Equal(new[] { "1444.11.11 = {", "1500.1.1 = {" }, Regex.Matches(text, @"^\d.* = \{$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Value));
                // Accepts the monarch line indented by either a tab or four spaces.
                Assert.Contains("\tmonarch = {", text.Replace("    monarch = {", "\tmonarch = {"));
                foreach (Match name in Regex.Matches(text, "\\bname = \"(.*)\""))
                    Assert.Contains(name.Groups[1].Value, names);
                foreach (Match dynasty in Regex.Matches(text, "dynasty = \"(.*)\""))
                    Assert.Contains(dynasty.Groups[1].Value, new[] { "Bonde", "Sture", "Oxenstierna" });
            }
        }

        [Fact]
        public void RulerHistoryCleaner_RemovesRulerAndDatedBlocks()
        {
            Mod.Reset();
            // Mixes undated lines with dated blocks, including 1500.1.1, which holds no ruler; the
            // expected output drops every dated block and keeps the undated lines in their order.
            Mod.Write("#CDev/RHG/history/SWE - Sweden.txt",
                "government = monarchy",
                "1444.11.11 = {",
                "\tmonarch = {",
                "\t\tname = \"Karl\"",
                "\t}",
                "\tqueen = {",
                "\t\tname = \"Anna\"",
                "\t}",
                "\their = {",
                "\t\tname = \"Erik\"",
                "\t}",
                "}",
                "1500.1.1 = {",
                "\tcapital = 2",
                "}",
                "primary_culture = swedish",
                // A ruler block on one line, one with a nested block, and a dated block with one.
                "1520.1.1 = {",
                "\tmonarch = { name = \"Gustav\" adm = 3 }",
                "}",
                "religion = protestant",
                "1560.1.1 = {",
                "\tmonarch = {",
                "\t\tname = \"Erik\"",
                "\t\tleader = { name = \"Erik\" type = general fire = 2 shock = 2 manuever = 2 siege = 0 }",
                "\t}",
                "}",
                "1600.1.1 = {",
                "\tleader = { name = \"Karl\" type = general fire = 2 shock = 2 manuever = 2 siege = 0 }",
                "}",
                "capital = 1");

            new RulerHistoryCleaner().PerformRulerHistoryClearing();

            // The output keeps the history file's name under #CDev/RHG/output and ends with a
            // newline.
            Assert.Equal("government = monarchy\nprimary_culture = swedish\nreligion = protestant\ncapital = 1\n", Mod.Read("#CDev/RHG/output/SWE - Sweden.txt"));
        }

        [Fact]
        public void ProvinceDuplicationCheck_LogsSharedCapitalsOnly()
        {
            Mod.Reset();
            // Provinces 1 and 2 share the capital Uppsala, while 3 has its own and must not be
            // logged.
            Mod.Write("history/provinces/1 - Uppland.txt", "capital = \"Uppsala\"");
            Mod.Write("history/provinces/2 - Sodermanland.txt", "capital = \"Uppsala\"");
            Mod.Write("history/provinces/3 - Gotland.txt", "capital = \"Visby\"");

            new ProvinceDuplicationCheck().PerformProvinceDuplicationCheck();

            string[] log = Mod.Lines("#CDev/logs/provduplication.log");
            Assert.Equal(2, log.Length);
            // One line for each province in the pair, with the id taken from the prefix of the
            // file name.
            Assert.All(log, line => Assert.Matches("^DUPLICATION: [12] Uppsala$", line));
        }

        [Fact]
        public void ProvinceNaming_WritesAPROVLinePerHistoryFile()
        {
            Mod.Reset();
            Mod.Write("history/provinces/1 - Uppland.txt", "capital = \"Uppsala\"");
            // There are no spaces around the dash, yet the expected entry is PROV2 with the name
            // Sodermanland.
            Mod.Write("history/provinces/2-Sodermanland.txt", "capital = \"Nykoping\"");

            new ProvinceNaming().PerformProvinceNaming();

            // 0xEF is the first byte of the UTF-8 byte order mark.
            Assert.Equal(0xEF, File.ReadAllBytes(Path.Combine(Mod.Root, "#CDev/localisation/prov_names_l_english.yml"))[0]);
            string[] lines = Mod.Lines("#CDev/localisation/prov_names_l_english.yml");
            Assert.Equal("l_english:", lines[0]);
            // The entries after the header are sorted because their order is not asserted.
            Assert.Equal(new[] { " PROV1: \"Uppland\"", " PROV2: \"Sodermanland\"" }, lines.Skip(1).OrderBy(l => l));
        }
    }
}
