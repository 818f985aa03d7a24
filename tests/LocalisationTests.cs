/*
 * Checks the round trip of localisation through Word documents. CompareLocalisation exports each
 * new or changed yml file as a .docx plus a key list under #locdata. CreateLocalisation then pairs
 * a translated .docx with that key list to write a new yml file. A subfolder other than english,
 * such as replace, is kept in both output paths.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xceed.Document.NET;
using Xceed.Words.NET;
using Xunit;

namespace AetherialModEditor.Tests
{
    public class LocalisationTests
    {
        /// <summary>
        /// The relative folder of the exported documents, which also holds the translated ones in
        /// per-language subfolders.
        /// </summary>
        const string Doc = "#CDev/localisation/LocalisationDoc/";

        static string[] Paragraphs(string relativePath)
        {
            // Opens the file read-only and returns every paragraph's text, giving "" for an empty
            // paragraph, so that blank yml lines can be checked.
            using (WordprocessingDocument doc = WordprocessingDocument.Open(Path.Combine(Mod.Root, relativePath), false))
                return doc.MainDocumentPart.RootElement.Descendants<Paragraph>().Select(p => p.InnerText).ToArray();
        }

        [Fact]
        public void CompareLocalisation_ExportsNewAndChangedFilesOnly()
        {
            Mod.Reset();
            // No OldLocFolder exists yet, so this run exports every file, the unchanged "same"
            // file included.
            Mod.Write("localisation/english/flavor_l_english.yml", "l_english:", " flavor.1.t:0 \"A Title\"", "", " flavor.1.d:0 \"A description\"");
            Mod.Write("localisation/english/same_l_english.yml", "l_english:", " same.t:0 \"Same\"");
            Mod.Write("localisation/replace/names_l_english.yml", "l_english:", " PROV2:0 \"Sudermannia\"");

            new CompareLocalisation().PerformLocalisationCompare();

            Assert.Equal(new[] { "l_english:", " flavor.1.t:0 \"A Title\"", "", " flavor.1.d:0 \"A description\"" }, Paragraphs(Doc + "flavor_l_english.docx"));
            // The key list keeps each key with its leading space and drops the colon, the version
            // number and the value; the header loses its colon as well.
            Assert.Equal(new[] { "l_english", " flavor.1.t", " flavor.1.d" }, Mod.Lines("#CDev/localisation/#locdata/flavor_l_english.yml"));
            Assert.True(File.Exists(Path.Combine(Mod.Root, Doc + "same_l_english.docx")));
            Assert.Equal(new[] { "l_english:", " PROV2:0 \"Sudermannia\"" }, Paragraphs(Doc + "replace/names_l_english.docx"));
            Assert.Equal(new[] { "l_english", " PROV2" }, Mod.Lines("#CDev/localisation/#locdata/replace/names_l_english.yml"));

            // A later run compares with the saved copies: only the changed files are exported again,
            // among them those that grew past their saved copy.
            Directory.Delete(Path.Combine(Mod.Root, Doc), true);
            // In these saved copies, flavor differs in its title, same is identical, and grown and
            // names have fewer lines than the current files.
            Mod.Write("#CDev/localisation/OldLocFolder/english/flavor_l_english.yml", "l_english:", " flavor.1.t:0 \"Old Title\"", "", " flavor.1.d:0 \"A description\"");
            Mod.Write("#CDev/localisation/OldLocFolder/english/same_l_english.yml", "l_english:", " same.t:0 \"Same\"");
            Mod.Write("localisation/english/grown_l_english.yml", "l_english:", " grown.t:0 \"Grown\"");
            Mod.Write("#CDev/localisation/OldLocFolder/english/grown_l_english.yml", "l_english:");
            Mod.Write("#CDev/localisation/OldLocFolder/replace/names_l_english.yml", "l_english:");

            new CompareLocalisation().PerformLocalisationCompare();

            Assert.True(File.Exists(Path.Combine(Mod.Root, Doc + "flavor_l_english.docx")));
            // The file is identical to its saved copy, so no document is written for it.
            Assert.False(File.Exists(Path.Combine(Mod.Root, Doc + "same_l_english.docx")));
            Assert.True(File.Exists(Path.Combine(Mod.Root, Doc + "grown_l_english.docx")));
            Assert.True(File.Exists(Path.Combine(Mod.Root, Doc + "replace/names_l_english.docx")));
        }

        [Fact]
        public void CreateLocalisation_PairsTheTranslatedDocumentWithItsKeys()
        {
            Mod.Reset();
            // Four keys for flavor and two for short; each key is paired with a document line by
            // its position in this list.
            Mod.Write("#CDev/localisation/#locdata/flavor_l_english.yml", "l_english", " flavor.1.t", " flavor.1.d", " flavor.1.a", " flavor.1.q");
            Mod.Write("#CDev/localisation/#locdata/short_l_english.yml", "l_english", " short.t", " short.d");
            Directory.CreateDirectory(Path.Combine(Mod.Root, "#CDev/localisation/#locdata/replace"));
            foreach (string folder in new[] { "FR", "DE", "ES", "replace" })
                Directory.CreateDirectory(Path.Combine(Mod.Root, Doc + folder));
            DocX french = DocX.Create(Path.Combine(Mod.Root, Doc + "FR/flavor_l_english.en.fr.docx"), DocumentTypes.Document);
            // Guillemet quotes, an empty paragraph and a value with a space before its closing
            // quote are the input cases for the expected output below.
            foreach (string line in new[] { "l_french:", " flavor.1.t:0 «Le titre!»", "", " flavor.1.d:0 \"Une description.\"", " flavor.1.a:0 \"Oui\"", " flavor.1.q:0 \"Vraiment \"" })
                french.InsertParagraph(line);
            french.Save();
            // A document with fewer lines than the key list gives only the lines it has.
            DocX german = DocX.Create(Path.Combine(Mod.Root, Doc + "DE/short_l_english.en.de.docx"), DocumentTypes.Document);
            german.InsertParagraph("l_german:");
            german.InsertParagraph(" short.t:0 \"Kurz\"");
            german.Save();

            new CreateLocalisation().PerformLocalisationCreation();

            byte[] bytes = File.ReadAllBytes(Path.Combine(Mod.Root, "#CDev/localisation/flavor_l_french.yml"));
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
            // Each key is followed by ": " and the document's value, with ":0" dropped and
            // guillemets turned into plain quotes. The blank paragraph is skipped, "Vraiment "
            // ends as "Vraiment?", and there is no trailing newline.
            Assert.Equal("l_french:\n flavor.1.t: \"Le titre!\"\n flavor.1.d: \"Une description.\"\n flavor.1.a: \"Oui\"\n flavor.1.q: \"Vraiment?\"", Mod.Read("#CDev/localisation/flavor_l_french.yml"));
            // The output is named for German rather than English, and only the one translated key
            // is written.
            Assert.Equal("l_german:\n short.t: \"Kurz\"", Mod.Read("#CDev/localisation/short_l_german.yml"));
            // tempoutput.txt must not remain in the localisation folder after the run.
            Assert.False(File.Exists(Path.Combine(Mod.Root, "#CDev/localisation/tempoutput.txt")));
        }
    }
}
