/*
 * Runs the whole program from its entry point, as a console user would, then checks the XIGT XML
 * it writes and the text it prints. run puts the input in a fresh temporary directory, captures
 * console output and loads the file the program wrote. tier pulls one tier's items out of an igt
 * element for comparison. The tests cover a clean two-record conversion, records that are skipped
 * and counted, and the splitting of affixed and cliticised word forms.
 */
namespace ctn2xigt.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Xunit;

    /// <summary>
    /// Runs the program as a user starts it, with an input and an output path, and reads what it
    /// wrote and printed.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Each call gets its own temporary directory, so runs never read each other's files. The
        /// printed text is the return value, and the written document comes back through the out
        /// parameter.
        /// </summary>
        private static string run(string input, out XDocument output)
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string inPath = Path.Combine(dir, "in.txt");
            string outPath = Path.Combine(dir, "out.xml");
            File.WriteAllText(inPath, input);
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                // Main is static, so the target is null. Its string[] argument is wrapped in an
                // object[] because Invoke takes one element per parameter.
                typeof(Tier).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { inPath, outPath } });
            }
            finally
            {
                // Console.SetOut is process-wide, so restoring it in finally keeps a failing run
                // from sending later output to this StringWriter.
                Console.SetOut(console);
            }
            output = XDocument.Load(outPath);
            return printed.ToString();
        }

        private static string[] tier(XElement igt, string id, string attribute)
        {
            // Single throws unless exactly one tier has the id. A null attribute name selects each
            // item's text instead of an attribute value.
            return igt.Elements("tier").Single(t => (string)t.Attribute("id") == id).Elements("item")
                .Select(i => attribute == null ? i.Value : (string)i.Attribute(attribute)).ToArray();
        }

        [Fact]
        public void ConvertsSentencesToXigtCorpus()
        {
            string printed = run(
                "\\ref 001\n\\tx mohellu\n\\gw mohellu\n\\mph mo- he -lu\n\\mgl DEM.DOWN- where -LOC\n\\ps dem- adv -gm\n\\eng Down there.\n\n" +
                "\\ref 002\n\\tx akka khatnaŋ\n\\gw akka khatnaŋ\n\\mph akka khat -a -ŋa\n\\mgl 1sg go -PST -1sg\n\\ps pro v -gm -gm\n\\eng I went.\n",
                out XDocument output);

            Assert.Contains("Skipped 0 igts", printed);
            Assert.Equal(new[] { "ctn", "eng" }, output.Root.Element("metadata").Elements("meta").Select(m => (string)m.Attribute("iso-639-3")));
            XElement[] igts = output.Root.Elements("igt").ToArray();
            Assert.Equal(new[] { "i1", "i2" }, igts.Select(i => (string)i.Attribute("id")));

            Assert.Equal(new[] { "mo-he-lu", "DEM.DOWN-where-LOC", "Down there." }, tier(igts[0], "n", null));
            Assert.Equal(new[] { "w1[0:2]", "w1[3:5]", "w1[6:8]" }, tier(igts[0], "m", "segmentation"));
            // Offsets index the gloss line DEM.DOWN-where-LOC: DEM.DOWN spans 0 to 8, the hyphen
            // at 8 is skipped, where spans 9 to 14 and LOC spans 15 to 18.
            Assert.Equal(new[] { "n2[0:8]", "n2[9:14]", "n2[15:18]" }, tier(igts[0], "g", "content"));
            Assert.Equal(new[] { "adv" }, tier(igts[0], "w-pos", null));

            Assert.Equal(new[] { "akka khat-a-ŋa", "1sg go-PST-1sg", "I went." }, tier(igts[1], "n", null));
            Assert.Equal(new[] { "p1[0:4]", "p1[5:14]" }, tier(igts[1], "w", "segmentation"));
            Assert.Equal(new[] { "w1[0:4]", "w2[0:4]", "w2[5:6]", "w2[7:9]" }, tier(igts[1], "m", "segmentation"));
            Assert.Equal(new[] { "n2[0:3]", "n2[4:6]", "n2[7:10]", "n2[11:14]" }, tier(igts[1], "g", "content"));
            Assert.Equal(new[] { "pro", "v" }, tier(igts[1], "w-pos", null));
            Assert.Equal(new[] { "t1[0:1]", "t1[2:7]" }, tier(igts[1], "tw", "segmentation"));
        }

        [Fact]
        public void SkipsAndCountsSentencesThatCannotBeImported()
        {
            string printed = run(
                "\\gw akka\n\\mph akka\n\\mgl 1sg\n\\eng I.\n\n" +
                "\\gw akka\n\\mph akka\n\\eng I.\n\n" +
                "\\gw akka\n\\mph akka -a\n\\mgl 1sg -PST\n\\ps pro\n\\eng I.\n\n" +
                "\\gw akka\n\\mph akka -a\n\\mgl 1sg\n\\eng I.\n\n" +
                "\\gw akka\n\\mph -a khat\n\\mgl -PST go\n\\ps -gm v\n\\eng I.\n\n" +
                "\\gw khana\n\\mph kha -n- -a\n\\mgl eat -PROG- -PST\n\\ps v -gm- -gm\n\\eng I.\n\n" +
                "\\gw akka=ta\n\\mph akka =ta\n\\mgl 1sg =FOC\n\\ps pro =gm\n\\eng I.\n\n" +
                "\\gw akka\n\\mph akka -\n\\mgl 1sg -\n\\eng I.\n\n" +
                "\\mph akka\n\\mgl 1sg\n\\eng I.\n",
                out XDocument output);

            // Of nine records only the first and last survive. Ids follow record position, so the
            // seven skipped records still use up i2 to i8.
            Assert.Equal(new[] { "i1", "i9" }, output.Root.Elements("igt").Select(i => (string)i.Attribute("id")));
            Assert.Contains("Expected root after infix", printed);
            Assert.Contains("Gloss line length is not equal", printed);
            Assert.Contains("Skipped 7 igts", printed);
        }

        [Fact]
        public void ParsesWordForms()
        {
            run("\\gw khanta khatma akka=ta\n\\mph kha -n- ta -a khat - ma akka -=ta\n\\mgl eat -PROG- root -PST go - INF 1sg -=FOC\n\\eng I.\n",
                out XDocument output);
            XElement igt = output.Root.Element("igt");

            Assert.Equal(new[] { "kha-n-ta-a khat-ma akka=ta", "eat-PROG-root-PST go-INF 1sg=FOC" }, tier(igt, "n", null).Take(2));
            // The bare - joins khat and ma into one word without becoming a morpheme, and -=ta is
            // typed Suffix though it is rendered as =ta.
            Assert.Equal(new[] { "Root", "Infix", "Root", "Suffix", "Root", "Root", "Root", "Suffix" }, tier(igt, "m", "type"));
            Assert.Equal(new[] { "w1[0:3]", "w1[4:5]", "w1[6:8]", "w1[9:10]", "w2[0:4]", "w2[5:7]", "w3[0:4]", "w3[5:7]" }, tier(igt, "m", "segmentation"));
            Assert.Equal(new[] { "n2[0:3]", "n2[4:8]", "n2[9:13]", "n2[14:17]", "n2[18:20]", "n2[21:24]", "n2[25:28]", "n2[29:32]" }, tier(igt, "g", "content"));
            // Word spans index the hyphenated first n line, kha-n-ta-a khat-ma akka=ta, not the
            // \gw text khanta khatma akka=ta.
            Assert.Equal(new[] { "p1[0:10]", "p1[11:18]", "p1[19:26]" }, tier(igt, "w", "segmentation"));
            Assert.Equal(new[] { "NoPOS", "NoPOS", "NoPOS" }, tier(igt, "w-pos", null));
        }
    }
}
