/*
 * Builds a small mod with event files, their English localisation and a sprite file, then runs the
 * event tools and checks the pipe-separated tables they write under #CDev/data. Each test resets
 * the mod first, and rows are compared after an ordinal sort, so the order in which a tool writes
 * them does not matter.
 */
using System;
using System.Linq;
using Xunit;

namespace AetherialModEditor.Tests
{
    public class EventTests
    {
        static void WriteEvents()
        {
            // flavor.1 has a picture and a DLC trigger, flavor.2 is a hidden province event with a
            // comment after its id, and flavor.3 has neither a picture nor keys; the final comment
            // line yields no row.
            Mod.Write("events/flavor.txt",
                "namespace = flavor",
                "country_event = {",
                "\tid = flavor.1",
                "\ttitle = flavor.1.t",
                "\tdesc = flavor.1.d",
                "\tpicture = COURT_eventPicture",
                "\ttrigger = {",
                "\t\thas_dlc = \"Rights of Man\"",
                "\t}",
                "\toption = {",
                "\t\tname = flavor.1.a",
                "\t}",
                "}",
                "province_event = {",
                "\tid = flavor.2 # hidden one",
                "\ttitle = flavor.2.t",
                "\tdesc = flavor.2.d",
                "\tpicture = BATTLE_eventPicture",
                "\thidden = yes",
                "\toption = {",
                "\t\tname = flavor.2.a",
                "\t}",
                "}",
                "country_event = {",
                "\tid = flavor.3",
                "\ttitle = flavor.3.t",
                "\tdesc = flavor.3.d",
                "\toption = {",
                "\t}",
                "}",
                "# more country_event ideas");
            // This event reuses flavor.1.d, so its expected description is "A description", and
            // its File column is "late".
            Mod.Write("events/late.txt", "country_event = {", "\tid = flavor.4", "\ttitle = flavor.4.t", "\tdesc = flavor.1.d", "}");
            // The flavor.4.t value lacks a closing quote, yet the expected title is "Late Title".
            Mod.Write("localisation/flavor_l_english.yml", "l_english:",
                " flavor.1.tooltip:0 \"Tip\"", " flavor.1.t:0 \"A Title\"", " flavor.1.d:0 \"A description\"",
                " flavor.2.t:0 \"Hidden Title\"", " flavor.2.d:0 \"Hidden description\"", " flavor.4.t:0 \"Late Title");
        }

        static string[] SortedLines(string relativePath)
        {
            // Ordinal order puts the header first, because a capital "F" or "I" sorts before the
            // lowercase "flavor".
            return Mod.Lines(relativePath).OrderBy(l => l, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void EventInfo_WritesOneRowPerEvent()
        {
            Mod.Reset();
            WriteEvents();

            new EventInfo().GetEventInfo();

            // Texts that are found end with a space, and missing ones read "No Title is Found "
            // and "No Description is Found ".
            Assert.Equal(new[]
            {
                "File|ID|Type|Hidden|Picture|Title|Description|DLC",
                "flavor|flavor.1|CountryEvent|Event is not Hidden!|COURT_eventPicture |A Title |A description |Rights of Man ",
                "flavor|flavor.2|ProvinceEvent|HIDDEN EVENT|BATTLE_eventPicture |Hidden Title |Hidden description |",
                "flavor|flavor.3|CountryEvent|Event is not Hidden!||No Title is Found |No Description is Found |",
                "late|flavor.4|CountryEvent|Event is not Hidden!||Late Title |A description |",
            }, SortedLines("#CDev/data/eventinfo.csv"));
        }

        [Fact]
        public void UniquePicturesCheck_FindsTheSpritePictureOrSaysNone()
        {
            Mod.Reset();
            WriteEvents();
            Mod.Write("interface/flavor.gfx",
                "spriteTypes = {",
                "\tspriteType = {",
                "\t\tname = \"GFX_flavor.1_pic\"",
                "\t\ttexturefile = \"gfx/event_pictures/flavor_1.dds\"",
                "\t}",
                "}",
                "# GFX_flavor.3_pic is still to come");
            // Names flavor.2's sprite in a .txt file rather than a .gfx file, and the expected
            // table gives flavor.2 no picture.
            Mod.Write("interface/readme.txt", "GFX_flavor.2_pic", "gfx/event_pictures/wrong.dds");

            new UniquePicturesCheck().PerformUniquePictureCheck();

            // Only flavor.1 matches, through GFX_flavor.1_pic, and its row keeps the texture file
            // name without its folder; flavor.3, named only in a comment, gets none.
            Assert.Equal(new[] { "ID|Picture", "flavor.1|flavor_1.dds|", "flavor.2|No New Picture Was Found|", "flavor.3|No New Picture Was Found|", "flavor.4|No New Picture Was Found|" },
                SortedLines("#CDev/data/EventPicturesData.csv"));
        }
    }
}
