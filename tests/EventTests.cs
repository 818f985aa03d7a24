using Xunit;

namespace AetherialModEditor.Tests
{
    public class EventTests
    {
        static void WriteEvents()
        {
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
                "\tid = flavor.2",
                "\ttitle = flavor.2.t",
                "\tdesc = flavor.2.d",
                "\tpicture = BATTLE_eventPicture",
                "\thidden = yes",
                "\toption = {",
                "\t\tname = flavor.2.a",
                "\t}",
                "}");
            Mod.Write("localisation/flavor_l_english.yml", "l_english:",
                " flavor.1.t:0 \"A Title\"", " flavor.1.d:0 \"A description\"",
                " flavor.2.t:0 \"Hidden Title\"", " flavor.2.d:0 \"Hidden description\"");
        }

        [Fact]
        public void EventInfo_WritesOneRowPerEvent()
        {
            Mod.Reset();
            WriteEvents();

            new EventInfo().GetEventInfo();

            Assert.Equal(new[]
            {
                "File|ID|Type|Hidden|Picture|Title|Description|DLC",
                "flavor|flavor.1|CountryEvent|Event is not Hidden!|COURT_eventPicture |A Title |A description |Rights of Man ",
                "flavor|flavor.2|ProvinceEvent|HIDDEN EVENT|BATTLE_eventPicture |Hidden Title |Hidden description |",
            }, Mod.Lines("#CDev/data/eventinfo.csv"));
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
                "}");
            Mod.Write("interface/readme.txt", "GFX_flavor.2_pic", "gfx/event_pictures/wrong.dds");

            new UniquePicturesCheck().PerformUniquePictureCheck();

            Assert.Equal(new[] { "ID|Picture", "flavor.1|flavor_1.dds|", "flavor.2|No New Picture Was Found|" }, Mod.Lines("#CDev/data/EventPicturesData.csv"));
        }
    }
}
