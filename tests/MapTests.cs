/*
 * Builds a small map from terrain categories, areas, a region, and province names with a replace
 * override, then checks the round trip. ReadTerrain flattens terrain.txt into #CDev/terrain.csv
 * plus one CSV per region. RecreateTerrain writes terrain.txt back from those tables and the saved
 * remainder file. Mod.Reset and the first test both build a MainForm to create the #CDev tree.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace AetherialModEditor.Tests
{
    public class MapTests
    {
        static void WriteMap()
        {
            // pti has no color and is left out of the terrain table; forest and hills list their
            // provinces in terrain_override, and graphical_terrain follows the categories block.
            Mod.Write("map/terrain.txt",
                "categories = {",
                "\tpti = {",
                "\t\ttype = pti",
                "\t}",
                "\tocean = {",
                "\t\tcolor = { 255 255 255 }",
                "\t\ttype = plains",
                "\t\tis_water = yes",
                "\t}",
                "\tforest = {",
                "\t\tcolor = { 31 135 3 }",
                "\t\ttype = forest",
                "\t\tmovement_cost = 1.25",
                "\t\tterrain_override = {",
                "\t\t\t1 2",
                "\t\t}",
                "\t}",
                "\thills = {",
                "\t\tcolor = { 113 108 77 }",
                "\t\ttype = hills",
                "\t\tterrain_override = {",
                "\t\t\t4 5",
                "\t\t}",
                "\t}",
                "}",
                "graphical_terrain = {",
                "\tgrasslands = { type = plains }",
                "}");
            // Province 6 is in an area but in no override list, so its terrain is "x".
            Mod.Write("map/area.txt", "uppland_area = {", "\t1 2 3", "}", "dalarna_area = {", "\t4 5 6", "}");
            Mod.Write("map/region.txt", "sweden_region = {", "\tareas = {", "\t\tuppland_area", "\t\tdalarna_area", "\t}", "}");
            WriteNames();
        }

        static void WriteNames()
        {
            // PROV5 has no name line, and PROV2 here is hidden by the replace file below.
            Mod.Write("localisation/prov_l_english.yml", "l_english:", " PROV1: \"Uppland\"", " PROV2: \"Sodermanland\"", " PROV3: \"Gotland\"", " PROV4: \"Dalarna\"", " PROV6: \"Jamtland\"");
            Mod.Write("localisation/replace/prov_l_english.yml", "l_english:", " PROV2: \"Sudermannia\"");
        }

        [Fact]
        public void Start_CreatesTheOutputTreeAndTruncatesTheLog()
        {
            Mod.Reset();
            // Leftover text from an earlier run that must not survive.
            File.AppendAllText(Path.Combine(Mod.Root, "#CDev/logs/error.log"), "old run\n");
            // Mod.Reset already built one MainForm, and this second one must still leave a single
            // log line.
            new MainForm().Dispose();

            foreach (string dir in new[] { "regions", "data", "logs", "map", "localisation/replace", "RHG/bookmarks", "RHG/history", "RHG/output" })
                Assert.True(Directory.Exists(Path.Combine(Mod.Root, "#CDev", dir)), dir);
            string[] log = Mod.Lines("#CDev/logs/error.log");
            Assert.Single(log);
            Assert.EndsWith("] Cat is True!", log[0]);
        }

        [Fact]
        public void SaveTerrain_WritesTerrainTableRegionTablesAndNames()
        {
            Mod.Reset();
            WriteMap();

            new ReadTerrain().SaveTerrainTXT();

            Assert.Equal(new[]
            {
                "\tocean;255 255 255;\t\ttype = plains!\t\tis_water = yes!",
                "\tforest;31 135 3;\t\ttype = forest!\t\tmovement_cost = 1.25!",
                "\thills;113 108 77;\t\ttype = hills!",
            }, Mod.Lines("#CDev/terrain.csv"));
            // 5 is a hills province with no name line: it is left out, and 6 after it is written.
            Assert.Equal(new[] { "1;forest;Uppland", "2;forest;Sudermannia", "3;x;Gotland", "4;hills;Dalarna", "6;x;Jamtland" }, Mod.Lines("#CDev/regions/sweden_region.csv"));
            // Everything after the categories block is kept word for word as the remainder.
            Assert.Equal(new[] { "graphical_terrain = {", "\tgrasslands = { type = plains }", "}" }, Mod.Lines("#CDev/data/restterraindata.data"));
            // The replace entries come first, then the English entries except PROV2.
            Assert.Equal(new[] { " PROV2: \"Sudermannia\"", " PROV1: \"Uppland\"", " PROV3: \"Gotland\"", " PROV4: \"Dalarna\"", " PROV6: \"Jamtland\"" }, Mod.Lines("#CDev/data/provloc.data"));
            // The per-category province lists are only scratch files.
            Assert.False(File.Exists(Path.Combine(Mod.Root, "#CDev/data/forest.data")));
        }

        [Fact]
        public void RecreateTerrain_RebuildsEachOverrideListTenIdsALine()
        {
            Mod.Reset();
            Mod.Write("#CDev/terrain.csv", "\tocean;255 255 255;\t\ttype = plains!", "\tforest;31 135 3;\t\ttype = forest!");
            // Eleven forest provinces, a blank line, and a province with terrain "x", which must
            // appear in no override list.
            Mod.Write("#CDev/regions/sweden_region.csv", Enumerable.Range(1, 11).Select(i => i + ";forest;P" + i).Concat(new[] { "", "12;x;Gotland" }).ToArray());
            Mod.Write("#CDev/data/restterraindata.data", "graphical_terrain = {", "}");

            new RecreateTerrain().RecrateTerrainTXT();

            string text = Mod.Read("#CDev/map/terrain.txt");
            Assert.StartsWith("##########", text);
            // Each "!" ends a property line and a blank line follows the properties; ocean has no
            // provinces, so it gets no terrain_override block.
            Assert.Contains("\tocean = {\n\t\tcolor = { 255 255 255 }\n\t\ttype = plains\n\n\t}\n", text);
            // Ten ids per line, each followed by a space and indented by twelve spaces, so 11
            // lands on its own line as "11 ".
            Assert.Contains("\tforest = {\n\t\tcolor = { 31 135 3 }\n\t\ttype = forest\n\n\t\tterrain_override = {\n"
                + "            1 2 3 4 5 6 7 8 9 10\n            11 \n\t\t}\n", text);
            Assert.DoesNotContain("12", text);
            Assert.EndsWith("}\n\ngraphical_terrain = {\n}\n", text);
        }

        [Fact]
        public void RecreateTerrain_WithoutTheRemainderFile_ReadsTerrainInstead()
        {
            Mod.Reset();
            WriteMap();

            new RecreateTerrain().RecrateTerrainTXT();

            // With no restterraindata.data, the tool logs this message and reads terrain.txt to
            // create that file, and it writes no new terrain.txt.
            Assert.Contains("] Terrain.txt was never Read. Reading it now!", Mod.Read("#CDev/logs/error.log"));
            Assert.True(File.Exists(Path.Combine(Mod.Root, "#CDev/data/restterraindata.data")));
            Assert.False(File.Exists(Path.Combine(Mod.Root, "#CDev/map/terrain.txt")));
        }

        [Fact]
        public void GetAllProvNames_ReplaceHidesTheSameId()
        {
            Mod.Reset();
            WriteNames();

            new GetAllProvNames().SaveAllProvNames();

            // PROV2 appears once, with its replace value, ahead of the English entries.
            Assert.Equal(new[] { " PROV2: \"Sudermannia\"", " PROV1: \"Uppland\"", " PROV3: \"Gotland\"", " PROV4: \"Dalarna\"", " PROV6: \"Jamtland\"" }, Mod.Lines("#CDev/data/provloc.data"));
        }
    }
}
