/*
 * Converts a Chintang file of blank-line-separated blocks of backslash-tagged lines into a Xigt
 * XML corpus. readChintangData cuts the file into blocks. Each SrcIGT maps the tags to fields and,
 * through Scanner and BNF, splits the morpheme line into words of prefixes, roots, infixes and
 * suffixes, pairing morphemes with gloss tokens through one running index. constructXigtIGT builds
 * the tiers, with MorphemesTier needed before GlossesTier, and XigtIGT checks that the morpheme
 * and gloss spans rebuild the normalized lines. A sentence with no words, a null result or an
 * exception is counted and skipped; the rest go to writeXigtXML.
 */
namespace ctn2xigt
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Xml;
    using System.Text.RegularExpressions; // for regex replacement
    using System.Text;  // for string builder

    class Program
    {
        public const string ODIN = "odin";
        public const string NO_GLOSS = "NO_GLOSS";
        public const string NO_INFO = "NO_INFO";
        public const string SPACE = "__";
        public const string DOT = "_";

        /// <summary>
        /// Takes the input path, then the output path; fewer than two arguments throws before
        /// anything is read. Each sentence either becomes an XigtIGT in output or adds one to
        /// numberNotImported.
        /// </summary>
        static void Main(string[] args)
        {
            string inputFile = args[0];
            string outputFile = args[1];

            List<SrcIGT> igts = readChintangData(inputFile);
            List<XigtIGT> output = new List<XigtIGT>();
            int numberImported = 0;
            int numberNotImported = 0;
            foreach (SrcIGT srcIGT in igts)
            {            
                // words is null when the mph or mgl tag is missing, when buildWords rejected the
                // alignment, or when building the words threw.
                if (srcIGT.words == null || srcIGT.words.Contains(null)) // this will be happen for extremely complex cases
                {
                    numberNotImported++;
                    continue;
                }               
                // The tier constructors and the validators throw on misalignment; such a sentence
                // is skipped like the others.
                XigtIGT retVal;
                try
                {
                    // Returns null when a normalized line is blank, and throws when GlossesTier or
                    // the validators find spans that do not match the lines.
                    retVal = constructXigtIGT(srcIGT);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    numberNotImported++;
                    continue;
                }

                if (retVal == null) // this could happen because some of the stuff requires more validation, so just skip those cases for now.
                {
                    numberNotImported++;
                    continue;            
                }
                output.Add(retVal);
                numberImported++;
            }
            // Output is written only after every sentence has been processed.
            writeXigtXML(outputFile, output);
            Console.WriteLine("Skipped {0} igts", numberNotImported);

        }


        /// <summary>
        /// Writes nested xigt-corpus, metadata, igt, tier and item elements, with tiers in the
        /// order XigtIGT stored them. FileMode.Create replaces an existing file, and the using
        /// blocks flush and close the writer before the stream.
        /// </summary>
        private static void writeXigtXML(string outPath, List<XigtIGT> igts)
        {
            using (var outputStream = new FileStream(outPath, FileMode.Create)) // for file
            using (StreamWriter sw = new StreamWriter(outputStream))
            using (XmlTextWriter writer = new XmlTextWriter(sw))
            {
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;
                // WriteStartDocument emits the XML declaration, and the closing WriteEndDocument
                // closes any element still open.
                writer.WriteStartDocument();

                writer.WriteStartElement(Xigt.Constants.XIGT_CORPUS); // <xigt-corpus>

                // write the meta data
                writeMetadataXML(writer);



                foreach (XigtIGT igt in igts)
                {
                    writer.WriteStartElement(Xigt.Constants.IGT); // <igt> 
                    // Attributes must be written straight after WriteStartElement, before any text
                    // or child, because XmlTextWriter rejects attributes once the start tag is
                    // closed.
                    writeAttributes(writer, igt.attributes);
                    foreach (Tier tier in igt.tiers)
                    {
                        writer.WriteStartElement(Xigt.Constants.TIER); // <tier> 
                        writeAttributes(writer, tier.attributes);
                        // Each item becomes an item element with no children, carrying its
                        // attributes, plus text when one of them is string content.
                        foreach (TierItem item in tier.items)
                        {
                            writer.WriteStartElement(Xigt.Constants.ITEM); // <item> 
                            writeAttributes(writer, item.attributes);
                            writer.WriteEndElement(); // </item>

                        }
                        writer.WriteEndElement(); // </tier>

                    }
                    writer.WriteEndElement(); // </igt


                }


                writer.WriteEndElement(); //end corpus


                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Every attribute except one named Xigt.Constants.STRING_CONTENT becomes an XML attribute;
        /// that one is written as the element's text. Since no attribute can follow text, a
        /// string-content entry has to come last in the list, and two such entries would be joined
        /// into one text node.
        /// </summary>
        private static void writeAttributes(XmlTextWriter writer, List<Attribute> attributes)
        {
            foreach (Attribute attribute in attributes)
            {
                if (attribute.name != Xigt.Constants.STRING_CONTENT)
                {
                    writer.WriteAttributeString(attribute.name, attribute.value);
                }
                else // it is xml content
                {
                    writer.WriteString(attribute.value);
                }
            }
        }

        /// <summary>
        /// Writes one metadata element with two meta children: Chintang (ctn) for the phrases,
        /// glosses and morphemes tiers, and English for glosses and translations. It is written
        /// once, before the first igt.
        /// </summary>
        private static void writeMetadataXML(XmlTextWriter writer)
        {
            writer.WriteStartElement(Xigt.Constants.METADATA); // <metadata>
            writer.WriteAttributeString(Xigt.Constants.TYPE, XigtGenerator.Metadata.Constants.XIGT_META);
            {
                writer.WriteStartElement(Xigt.Constants.META); // <meta>
                writer.WriteAttributeString(Xigt.Constants.TYPE, XigtGenerator.Metadata.Constants.LANGUAGE);
                writer.WriteAttributeString(XigtGenerator.Metadata.Constants.TIERS, "phrases, glosses, morphemes");
                writer.WriteAttributeString(XigtGenerator.Metadata.Constants.ISO_639_3, "ctn");
                writer.WriteAttributeString(XigtGenerator.Metadata.Constants.NAME, "Chintang");
                writer.WriteEndElement();

                writer.WriteStartElement(Xigt.Constants.META); // <meta>
                writer.WriteAttributeString(Xigt.Constants.TYPE, XigtGenerator.Metadata.Constants.LANGUAGE);
                writer.WriteAttributeString(XigtGenerator.Metadata.Constants.TIERS, "glosses, translations");
                writer.WriteAttributeString(XigtGenerator.Metadata.Constants.ISO_639_3, "eng");
                writer.WriteAttributeString(XigtGenerator.Metadata.Constants.NAME, "English");
                writer.WriteEndElement();
            }
            writer.WriteEndElement(); //end metadata

        }


        /// <summary>
        /// Order matters. The normalized lines are checked before any tier that indexes into them.
        /// MorphemesTier is built before GlossesTier, which reads its items and throws if the last
        /// gloss span does not end at the gloss line's length.
        /// </summary>
        static XigtIGT constructXigtIGT(SrcIGT srcphrase)
        {

            var odinTier = new RawOdinTier(srcphrase);
            var normalizedOdinTier = new NormalizedOdinTier(srcphrase);
            // A blank language or gloss line returns null, so Main counts the sentence as skipped
            // without any exception.
            if (String.IsNullOrWhiteSpace(normalizedOdinTier.languageLine) || String.IsNullOrWhiteSpace(normalizedOdinTier.glossLine)) 
            {
                return null;
            }

            var phrasesTier = new PhrasesTier();
            var wordsTier = new WordsTier(srcphrase, normalizedOdinTier.languageLine, Xigt.Constants.WORDS, Xigt.Constants.W, Xigt.Constants.P);
            var translationsTier = new TranslationsTier();
            // The translation words are segmented against Xigt.Constants.T, as the language words
            // are against Xigt.Constants.P.
            var translationwordsTier = new WordsTier(srcphrase, normalizedOdinTier.translationLine, Xigt.Constants.WORDS, Xigt.Constants.TW, Xigt.Constants.T);

            var morphemesTier = new MorphemesTier(srcphrase);
            var glossesTier = new GlossesTier(srcphrase, morphemesTier, normalizedOdinTier);
            var posTier = new POS_Tier(srcphrase);
            var DocID = new Attribute(Xigt.Constants.DOC_ID, "ctn splits");
            // The igt id is "i" plus the block number, so the seventh block read becomes "i7".
            var id = new Attribute(Xigt.Constants.ID, "i" + srcphrase.id);
            var phrase = new XigtIGT(odinTier, normalizedOdinTier, phrasesTier, wordsTier, morphemesTier, glossesTier, posTier, translationsTier, translationwordsTier, DocID, id, srcphrase.id);
            return phrase;
        }

        /// <summary>
        /// Treats Root, Unknown, Bound_Stem and Bound_Root as root-like, the same set
        /// SrcWord.getGlsRoot uses to pick a word's root gloss.
        /// </summary>
        public static bool isRoot(SrcMorpheme m)
        {            
            return m.morphType == MorphType.Root || 
                    m.morphType == MorphType.Unknown || 
                    m.morphType == MorphType.Bound_Stem ||
                    m.morphType == MorphType.Bound_Root;
        }

        private static List<SrcIGT> readChintangData(string file)
        {            
            List<SrcIGT> listIGT = new List<SrcIGT>();

            int id = 0;
            // The whole file is read into memory as UTF-8 before any parsing.
            List<string> lines = File.ReadLines(file, Encoding.UTF8).ToList();
            for (int i = 0; i < lines.Count; i++)
            {
                int start = i;
                List<string> igtlines = new List<string>();
                while (i < lines.Count && !String.IsNullOrWhiteSpace(lines[i]))
                {
                    igtlines.Add(lines[i]);
                    i++;                                        
                }
                id++;
                // start is the index of the block's first line; SrcIGT stores it plus three in
                // lastLineNum.
                SrcIGT srcIGT = new SrcIGT(igtlines, ref start, id);
                listIGT.Add(srcIGT);
            }
            return listIGT;

        }

    }


    /// <summary>
    /// Holds one block's tag values, one field per known tag, and the words built from the
    /// morpheme, gloss, word and part-of-speech lines.
    /// </summary>
    class SrcIGT
    {
        public string rf, elan, tx, gw, eng, nep, mph, normMph, normGls, mgl, lg, idLine, ps, dt, ed, rt;
        public int id, lastLineNum;
        public List<string> customLines = new List<string>();
        public string translation = null, comment;
        public string sg;

        public List<SrcWord> words;

        public SrcIGT(List<string> lines, ref int lineCount, int id)
        {
            this.id = id;
            lineCount += 3;
            lastLineNum = lineCount;
            foreach (string aLine in lines)
            {
                // A line with no space inside it after trimming, such as a bare tag, carries no
                // value and is ignored.
                if (aLine.Trim().Contains(' '))
                {
                    // For "\tx abc", the tag is taken from after the backslash with a length equal
                    // to the index of the space, giving "tx ", then lowercased and trimmed to
                    // "tx". The value is everything after the first space, trimmed.
                    string lineTag = aLine.Substring(aLine.IndexOf('\\') + 1, aLine.IndexOf(' ')).ToLower().Trim();
                    string valueTag = aLine.Substring(aLine.IndexOf(' ') + 1).Trim();
                    switch (lineTag)
                    {
                        case "ref":
                            // Unlike the other tags, ref keeps the whole line, tag included.
                            rf = aLine;
                            break;
                        case "elanparticipant":
                            elan = valueTag;
                            break;
                        case "tx":
                            tx = valueTag;
                            break;
                        case "gw":
                            gw = valueTag;
                            break;
                        case "mph":
                            mph = valueTag;
                            break;
                        case "mgl":
                            mgl = valueTag;
                            break;
                        case "lg":
                            lg = valueTag;
                            break;
                        case "id":
                            idLine = valueTag;
                            break;
                        case "ps":
                            ps = valueTag;
                            break;
                        case "eng":
                            eng = valueTag;
                            break;
                        case "nep":
                            nep = valueTag;
                            break;
                        case "dt":
                            dt = valueTag;
                            break;
                        case "comment":
                            comment = valueTag;
                            break;
                        case "ed":
                            ed = valueTag;
                            break;
                        case "sg":
                            sg = valueTag;
                            break;
                        case "rt":
                            rt = valueTag;
                            break;
                        default:
                            // Any other tag is kept as "tag,value" in customLines.
                            customLines.Add(lineTag + "," + valueTag);
                            break;
                    }
                }
            }

            // make the stuff interpreted

            if (mgl == null || mph == null)
            { 
                Console.WriteLine("No gloss line or morpheme line");
                words = null;
            }
            else
            {
                // Words are built only when both the morpheme and gloss lines exist. A later tag
                // with the same name overwrites an earlier one. A throw while building them, such
                // as a lone "-" ending the morpheme line, skips this sentence like a null does.
                try
                {
                    words = buildWords();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    words = null;
                }
            }

            // translation mirrors the eng value and stays null when the block has no eng line.
            this.translation = eng;

        }


        /// <summary>
        /// Returns null when the POS count differs from the gloss-token count, when glosses and
        /// morphemes differ in count once lone "-" tokens are removed, or when the morpheme line
        /// does not parse. Without gw every word text is "PROBLEM_IN_DATA".
        /// </summary>
        private List<SrcWord> buildWords()
        {
            // for a single IGT, create words (to be refined into morphemes)
            List<SrcWord> result = new List<SrcWord>();






            // Tag values were trimmed in the constructor, so once runs of spaces collapse to one,
            // each element is one token.
            string[] okWords = gw == null ? new string[0] : Regex.Replace(gw, @" +", " ").Split(' ');
            string[] okGlossWords = Regex.Replace(mgl, @" +", " ").Split(' ');
            string[] okPOS;
            if (ps == null)
            {
                // Without a ps line, every gloss position gets "NoPos".
                okPOS = new string[okGlossWords.Length];
                for (int i = 0; i < okGlossWords.Length; i++)
                {
                    okPOS[i] = "NoPos";
                }
            }
            else
            {
                okPOS = Regex.Replace(ps, @" +", " ").Split(' ');
            }

            string[] okMorphemes = Regex.Replace(mph, @" +", " ").Split(' ');

            // This count includes lone "-" gloss tokens, because the POS index used below is a
            // token position in the morpheme line.
            if (okPOS.Length != okGlossWords.Length) 
            {
                Console.WriteLine("POS number not equal to glosses number");
                return null;
            }


            List<string> glossWords = okGlossWords.ToList();
            List<string> morphemes = okMorphemes.ToList();

            // Lone "-" tokens are dropped only for this count check; buildSegmentedWord still gets
            // okGlossWords with them and folds each one into the gloss after it.
            glossWords.RemoveAll(s => s == "-");
            morphemes.RemoveAll(s => s == "-");

            if (glossWords.Count != morphemes.Count)
            {
                Console.WriteLine("Misaligned gloss and morpheme line");
                return null;
            }

            // The parser reads the raw mph value; null means some word broke the prefix, root,
            // infix and suffix pattern.
            BNF bnf = new BNF(mph);
            List<BNFWord> parsedMorphemeLine = bnf.parseSentence();
            if (parsedMorphemeLine == null)
            {
                return null;
            }
            // currentGlossIDX runs across all words, so each word's morphemes take the gloss
            // tokens the previous word left.
            int currentGlossIDX = 0;
            for (int i = 0; i < parsedMorphemeLine.Count; i++)
            {
                string txt = "PROBLEM_IN_DATA";
                if (parsedMorphemeLine.Count == okWords.Length)
                {
                    txt = okWords[i];
                }
                

                BNFWord bnfWord = parsedMorphemeLine[i];       
                
                SrcWord word = new SrcWord();                
                word.txt = txt;
                List<SrcMorpheme> parsedMorphemes;
                word.norm = buildSegmentedWord(bnfWord, out parsedMorphemes, okGlossWords, ref currentGlossIDX);
                word.morphemes = parsedMorphemes;
                POS pos;
                string readPart;
                // The first root's token position in the morpheme line picks the POS token: for
                // mph "a- bo -ko" and ps "pfx v sfx" the root is at 1, so "v" is read. A position
                // past the end reads "NoPos", and text that does not parse as a POS gives NoPOS.
                int rootPos = bnfWord.roots[0].Item2;
                readPart = (rootPos >= okPOS.Length) ? "NoPos" : okPOS[rootPos].Trim('-');
                bool successPOS = Enum.TryParse<POS>(readPart, out pos);
                if (!successPOS)
                {
                    word.pos = POS.NoPOS;
                }
                else
                {
                    word.pos = pos;
                }
                result.Add(word);                
            }

            return result;            
        }


        /// <summary>
        /// Appends the prefixes, then each root followed by at most one remaining infix, then the
        /// suffixes, keeping their dashes. Each morpheme takes the gloss at currentIdx before it
        /// advances. For glosses "1s-", "eat", "-", "PST" and morphemes "a-", "bo", "-ko", the
        /// suffix meets "-" and takes "-PST", leaving currentIdx at 4.
        /// </summary>
        private string buildSegmentedWord(BNFWord word, out List<SrcMorpheme> morphemes, string[] glosses, ref int currentIdx)
        {
            morphemes = new List<SrcMorpheme>();
            StringBuilder builder = new StringBuilder();
            // A working copy lets the original infix list stay intact.
            List<string> tempInfixes = word.infixes.ToList(); // needed so we don't remove the original!
            foreach (string prefix in word.prefixes)
            {
                builder.Append(prefix);
                morphemes.Add(new SrcMorpheme(prefix, "prefix", glosses[currentIdx]));
                currentIdx++;
            }
            foreach (var tuple in word.roots)
            {
                builder.Append(tuple.Item1);
                string normGloss = glosses[currentIdx];
                if (normGloss == "-")
                {
                    // A lone "-" gloss is joined to the next gloss and then trimmed, so a "-"
                    // followed by "PST" gives the root the bare "PST".
                    normGloss = "-" + glosses[++currentIdx];
                }
                morphemes.Add(new SrcMorpheme(tuple.Item1, "root", normGloss.Trim('-')));
                currentIdx++;

                // With roots "bo" and "la" and infix "-i-", the result reads "bo-i-la", with
                // morphemes in the order root, infix, root.
                if (tempInfixes.Count > 0)
                {
                    builder.Append(tempInfixes[0]);
                    string temp = glosses[currentIdx];
                    // Each root takes the next infix that is left, so a second infix is recorded
                    // with its own text, as the builder has it.
                    morphemes.Add(new SrcMorpheme(tempInfixes[0], "infix", temp));
                    tempInfixes.RemoveAt(0);
                    currentIdx++;
                }
            }
            foreach (string suffix in word.suffixes)
            {
                string temp = glosses[currentIdx];
                if (temp == "-")
                {
                    temp = "-" + glosses[++currentIdx].Trim('-');
                }
                morphemes.Add(new SrcMorpheme(suffix, "suffix", temp));
                builder.Append(suffix);
                currentIdx++;
            }

            return builder.ToString();
        }
    }
    /// <summary>
    /// Reads Scanner tokens by pattern. Each word must match prefix* ROOT (INFIX+ ROOT)?, then any
    /// number of pairs of a lone "-" and one more token, then SUFFIX*; any mismatch makes the whole
    /// sentence null.
    /// </summary>
    class BNF
    {
        Scanner sc;

        public BNF(string sentence)
        {

            // The scanner is primed in its constructor, so currentToken already holds the first
            // token.
            sc = new Scanner(sentence);
        }

        public List<BNFWord> parseSentence()
        {
            return sentence();
        }
        private List<BNFWord> sentence()
        {
            List<BNFWord> words = new List<BNFWord>();
            // Words are read until the scanner runs out; an empty morpheme line gives an empty
            // list, not null.
            while (sc.currentToken != null)
            {
                BNFWord word = this.word();
                if (word == null)
                {
                    return null; // something went wrong, so just cut off this IGT
                }
                words.Add(word);
            }
            return words;

        }
        private BNFWord word()
        {
            BNFWord bnf_word = new BNFWord();
            while (sc.currentToken.tok == Token.PREFIX)
            {
                bnf_word.prefixes.Add(sc.fetchToken().val);
            }
            if (sc.currentToken.tok != Token.ROOT)
            {
                Console.WriteLine("No root in a word");
                return null;
            }
            // idx is the position of currentToken, counting every token from 0 including lone "-",
            // so it has to be read before fetchToken advances it.
            int idxBeforePulling = sc.idx;
            bnf_word.roots.Add(new Tuple<string, int>(sc.fetchToken().val, idxBeforePulling));
            bool infix = false;
            while (sc.currentToken != null && sc.currentToken.tok == Token.INFIX)
            {
                bnf_word.infixes.Add(sc.fetchToken().val);
                infix = true;

            }
            if (infix) // infix is followed by another root
            {
                if (sc.currentToken != null && sc.currentToken.tok == Token.ROOT)
                {
                    idxBeforePulling = sc.idx;
                    bnf_word.roots.Add(new Tuple<string, int>(sc.fetchToken().val, idxBeforePulling));
                }
                else
                {
                    Console.WriteLine("Expected root after infix");
                    return null;
                }
            }
            while (sc.currentToken != null && sc.currentToken.tok == Token.HYPHEN)
            {
                sc.fetchToken(); // pop the hypen
                // After a lone "-", a following root token is kept as a root with a leading dash,
                // so "bo - ko" gives the roots "bo" and "-ko"; any other token becomes a suffix
                // with one leading dash.
                if (sc.peekToken().tok == Token.ROOT) // raw -ROOT case
                {
                    idxBeforePulling = sc.idx;
                    bnf_word.roots.Add(new Tuple<string, int>("-" + sc.fetchToken().val, idxBeforePulling));
                }
                else
                {
                    bnf_word.suffixes.Add("-" + sc.fetchToken().val.Trim('-'));
                }
            }
            // Suffix tokens come last. A lone "-" after a suffix ends the word, and the next word
            // then starts at that hyphen and fails the root check.
            while (sc.currentToken != null && sc.currentToken.tok == Token.SUFFIX)
            {
                bnf_word.suffixes.Add(sc.fetchToken().val);
            }

            return bnf_word;

        }
    }
    /// <summary>
    /// Holds the parts of one word in input order. Each root pairs its text with its token
    /// position, which buildWords uses to pick a POS.
    /// </summary>
    class BNFWord
    {
        public List<string> prefixes = new List<string>();
        public List<string> suffixes = new List<string>();
        public List<string> infixes = new List<string>();
        public List<Tuple<string, int>> roots = new List<Tuple<string, int>>(); // int is index

        public BNFWord() { }

    }

    /// <summary>
    /// Splits the morpheme line at spaces into tokens typed by their dashes, and keeps one token of
    /// lookahead in currentToken.
    /// </summary>
    class Scanner
    {
        public KV currentToken = null;
        private string input = null;
        public int idx;
        public Scanner(string input)
        {
            // Collapsing and trimming the spaces means each IndexOf(' ') below finds exactly one
            // separator and no token is empty.
            this.input = Regex.Replace(input, @" +", " ").Trim();
            // After the priming fetch below, idx is 0, the position of currentToken.
            idx = -1; // start one before 0
            fetchToken();
        }
        /// <summary>
        /// Returns the current token and moves to the next one, so the returned token was at idx
        /// before the increment; at the end currentToken becomes null.
        /// </summary>
        public KV fetchToken()
        {
            KV retVal = this.currentToken;
            this.currentToken = getNextToken();
            idx++;
            return retVal;
        }


        public KV peekToken()
        {
            return this.currentToken;
        }


        private KV getNextToken()
        {
            // The last token is typed only by its first character: a leading '-' makes it a suffix
            // and anything else a root, so a final "-i-" is a suffix and a final "a-" is a root.
            if (!input.Contains(' '))
            {
                if (input == "")
                {
                    return null;
                }
                else
                {
                    string final = input;
                    input = "";
                    if (final.First() == '-')
                    {
                        return new KV() { tok = Token.SUFFIX, val = final };
                    }
                    else
                    {
                        return new KV() { tok = Token.ROOT, val = final };
                    }
                }
            }
            string nextToken = input.Substring(0, input.IndexOf(' ')).Trim();
            input = input.Substring(input.IndexOf(' ') + 1);
            // For tokens that are not last, "-" alone is a hyphen, dashes on both ends make an
            // infix, a leading dash a suffix, a trailing dash a prefix, and anything else a root.
            if (nextToken == "-")
            {
                return new KV() { tok = Token.HYPHEN, val = nextToken };

            }
            else if (nextToken.First() == '-' && nextToken.Last() == '-')
            {
                return new KV() { tok = Token.INFIX, val = nextToken };

            }
            else if (nextToken.First() == '-')
            {
                return new KV() { tok = Token.SUFFIX, val = nextToken };
            }
            else if (nextToken.Last() == '-')
            {
                return new KV() { tok = Token.PREFIX, val = nextToken };
            }
            else
            {
                return new KV() { tok = Token.ROOT, val = nextToken };
            }
        }

    }
    class KV
    {
        public Token tok;
        public string val;
    }

    /// <summary>
    /// One word of a sentence: its gloss-word text, the dashed form built from its morphemes, the
    /// morphemes themselves and its POS.
    /// </summary>
    class SrcWord
    {
        public List<SrcMorpheme> morphemes;
        public string txt = null, norm = null;
        public POS pos = POS.Undefined;
        public bool isPunct = false, isMulti = false;


        public SrcWord()
        {
            morphemes = new List<SrcMorpheme>();
        }

        public SrcWord(SrcWord copyMe, string txt, string norm, List<SrcMorpheme> morphemes)
        {
            pos = copyMe.pos;
            isPunct = copyMe.isPunct;
            this.txt = txt;
            this.norm = norm;
            this.morphemes = morphemes;
        }


        /// <summary>
        /// Returns the gloss of the first morpheme of a root-like type, the set isRoot uses, or
        /// null when there is none.
        /// </summary>
        public string getGlsRoot()
        {
            foreach (SrcMorpheme morph in morphemes)
            {
                if (morph.morphType == MorphType.Root || morph.morphType == MorphType.Unknown || morph.morphType == MorphType.Bound_Root || morph.morphType == MorphType.Bound_Stem)
                {
                    return morph.gls;
                }
            }
            return null;
        }

    }

    class SrcMorpheme
    {

        public string txt, norm, cf, gls, normgls, msa, vt;
        public MorphType morphType = MorphType.Undefined;
        public short hn = 153;

        /// <summary>
        /// The type string maps to Prefix, Suffix or Infix, and any other string, "root" included,
        /// maps to Root. gls and normgls both start as the gloss, and norm and cf both start as the
        /// text.
        /// </summary>
        public SrcMorpheme(string txt, string type, string gloss)
        {
            if (type == "prefix")
            {
                this.morphType = MorphType.Prefix;
            }
            else if (type == "suffix")
            {
                this.morphType = MorphType.Suffix;
            }
            else if (type == "infix")
            {
                this.morphType = MorphType.Infix;
            }
            else
            {
                this.morphType = MorphType.Root;
            }

            this.txt = txt;

            this.gls = gloss;
            this.normgls = gloss;
            this.norm = txt;
            this.cf = txt;
        }
    }

    /// <summary>
    /// Collects the tiers in output order and validates them when constructed. A failed validation
    /// throws out of the constructor, and Main skips that sentence.
    /// </summary>
    class XigtIGT
    {
        public int id;
        private MorphemesTier morphemesTier;
        private RawOdinTier rawOdinTier;
        private NormalizedOdinTier normOdinTier;
        private GlossesTier glossesTier;

        public Metadata meta = null;


        public List<Attribute> attributes = new List<Attribute>();
        public IEnumerable<Tier> tiers = null;
        private List<Tier> privateTiers = new List<Tier>();

        public XigtIGT(RawOdinTier rawOdinTier, NormalizedOdinTier normOdinTier, PhrasesTier phrasesTier, WordsTier wordsTier,
            MorphemesTier morphemesTier, GlossesTier glossesTier, POS_Tier posTier, TranslationsTier translationsTier, WordsTier translationWordsTier,
            Attribute DocID, Attribute id, int igtID)
        {
            this.id = igtID;
            attributes.Add(DocID);
            attributes.Add(id);
                      
            // Tiers are written in the order they are added here, from the raw odin tier to the
            // translation words.
            privateTiers.Add(rawOdinTier);
            privateTiers.Add(phrasesTier);
            privateTiers.Add(normOdinTier);
            privateTiers.Add(wordsTier);
            privateTiers.Add(morphemesTier);
            privateTiers.Add(glossesTier);
            privateTiers.Add(posTier);
            privateTiers.Add(translationsTier);
            privateTiers.Add(translationWordsTier);            
            tiers = privateTiers;
            this.normOdinTier = normOdinTier;
            this.rawOdinTier = rawOdinTier;
            this.morphemesTier = morphemesTier;
            this.glossesTier = glossesTier;

            // validateL runs first; a throw from either one leaves the sentence unbuilt.
            validateL();
            validateG();
        }

        /// <summary>
        /// Rebuilds the language line from morpheme spans. Each span w&lt;n&gt;[b:e] reads word n-1
        /// from b through e inclusive, with e pulled back by one at the word's end, and a space
        /// follows every word but the last. For "a-bo la" with spans w1[0:1], w1[2:4] and w2[0:2],
        /// this gives "a-", "bo", a space and "la".
        /// </summary>
        private void validateL()
        {
            string language = this.normOdinTier.languageLine;
            StringBuilder builder = new StringBuilder();
            string[] words = language.Split(' ');
            foreach (MorphemesTierItem morphemesItem in this.morphemesTier.items)
            {
                string segmentation = morphemesItem.attributes.Where(n => n.name == Xigt.Constants.SEGMENTATION).ToList()[0].value;
                Match match = Regex.Match(segmentation, Xigt.Constants.W + "([0-9]+)\\[([0-9]+):([0-9]+)\\]"); // phrases are 1 based, as are morphemes, characters are 0 based though
                int wordIdx = Int32.Parse(match.Groups[1].Value) - 1;
                int beginIdx = Int32.Parse(match.Groups[2].Value);
                int endIdx = Int32.Parse(match.Groups[3].Value);
                if (endIdx == words[wordIdx].Length)
                {
                    endIdx--; // there are some off by one xigt format error here, just correct for the format to keep it valid
                }
                string subWord = words[wordIdx].Substring(beginIdx, endIdx - beginIdx + 1);
                builder.Append(subWord);
                if (endIdx == words[wordIdx].Length - 1 && (wordIdx != words.Length - 1))
                {
                    builder.Append(' ');
                }
            }
            if (builder.ToString() != language)
            {
                throw new Exception("IGT not validated: morphemes do not add up to language line exactly.");
            }
        }

        /// <summary>
        /// Joins the gloss spans read inclusively, so each piece carries the separator after it.
        /// For "1s eat", the spans [0:2] and [3:6] give "1s " and "eat" once 6 is pulled back to 5.
        /// The comparison ignores leading and trailing spaces.
        /// </summary>
        private void validateG()
        {
            string gloss = this.normOdinTier.glossLine;
            StringBuilder builder = new StringBuilder();
            foreach (GlossesTierItem glossItem in this.glossesTier.items)
            {
                // Only the bracketed span of the content value is read; the tier name before it is
                // ignored.
                string content = glossItem.attributes.Where(n => n.name == Xigt.Constants.CONTENT).ToList()[0].value;
                Match match = Regex.Match(content, @"\[([0-9]+):([0-9]+)\]"); // characters are 0 based
                int beginIdx = Int32.Parse(match.Groups[1].Value);
                int endIdx = Int32.Parse(match.Groups[2].Value);
                if (endIdx == gloss.Length)
                {
                    endIdx--; // there are some off by one xigt format error here, just correct for the format to keep it valid
                }
                string subWord = gloss.Substring(beginIdx, endIdx - beginIdx + 1);
                builder.Append(subWord);
            }
            if (builder.ToString().Trim() != gloss.Trim())
            {
                throw new Exception("IGT not validated: glosses do not add up to gloss line exactly.");
            }
        }
    }

    class Metadata
    {
        public string id = null, lang = null, iso = null; // maps to citation, name, and iso-639-3 respectively
    }
}
