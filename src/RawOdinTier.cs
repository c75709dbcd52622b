/*
 * Builds the raw ODIN tier of a phrase from each morpheme's unnormalized text and gloss. The
 * helper joins the morpheme text of each word into a language line and the glosses into a gloss
 * line, copying edge delimiters from the text. It takes the phrase translation as the third line
 * and creates the L, G and T items. The constructor then collapses runs of spaces and trims the
 * three lines, but the items keep the text the helper gave them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ctn2xigt
{
    class RawOdinTier : OdinTier
    {
        List<OdinTierItem> itemsList = new List<OdinTierItem>();
        
        public RawOdinTier(SrcIGT phrase)
        {
            attributes.Add(new Attribute(TYPE, "odin"));
            attributes.Add(new Attribute(ID, "o"));
            attributes.Add(new Attribute("state", "raw"));
            constructRawOdinTier(phrase);

            //collapse multiple white spaces into one
            languageLine = Regex.Replace(languageLine, " +", " ");
            glossLine = Regex.Replace(glossLine, " +", " ");
            translationLine = Regex.Replace(translationLine, " +", " ");

            languageLine = languageLine.Trim();
            glossLine = glossLine.Trim();
            translationLine = translationLine.Trim();
        }

        void constructRawOdinTier(SrcIGT srcphrase)
        {
            StringBuilder thisLanguageLine = new StringBuilder();
            StringBuilder thisGlossLine = new StringBuilder();
            
            foreach (SrcWord srcWord in srcphrase.words)
            {
                for (int i = 0; i < srcWord.morphemes.Count; i++)
                {
                    SrcMorpheme srcMorph = srcWord.morphemes[i];
                    // A morpheme with null text adds nothing to the language line, and the next
                    // check also skips its gloss.
                    if (srcMorph.txt != null)
                    {
                        thisLanguageLine.Append(srcMorph.txt);
                    }
                    // A gloss is written only when the text exists, because the delimiter checks
                    // read the text's first and last characters.
                    if (srcMorph.gls != null && srcMorph.txt != null)
                    {
                        //check for delimiters
                        if (delimiters.Contains(srcMorph.txt.First()) && srcMorph.gls != null && srcMorph.gls.First() != srcMorph.txt.First())
                        {
                            //append initial delimiter before appending morpheme gloss
                            thisGlossLine.Append(srcMorph.txt.First());
                        }
                        // For text "-ka" with gloss "PL", the leading '-' is copied so the gloss
                        // line gets "-PL". If the gloss already starts with '-', nothing is added.
                        thisGlossLine.Append(srcMorph.gls);

                        //check for delimiters
                        if (delimiters.Contains(srcMorph.txt.Last()) && srcMorph.gls != null && srcMorph.gls.Last() != srcMorph.txt.Last())
                        {
                            //append final delimiter after appending morpheme gloss
                            thisGlossLine.Append(srcMorph.txt.Last());
                        }
                    }
                }
                // A space closes every word, including the last; the Trim below removes the
                // trailing one.
                thisLanguageLine.Append(" ");
                thisGlossLine.Append(" ");
            }
            languageLine = thisLanguageLine.ToString().Trim();
            glossLine = thisGlossLine.ToString().Trim();
            translationLine = Regex.Replace(srcphrase.translation.Trim(), " +", " ");

            // Line numbers count back from the phrase's last line, so lastLineNum 12 gives
            // language 10, gloss 11 and translation 12.
            itemsList.Add(new OdinTierItem("L", srcphrase.lastLineNum - 2, languageLine, "o1"));
            itemsList.Add(new OdinTierItem("G", srcphrase.lastLineNum - 1, glossLine, "o2"));
            itemsList.Add(new OdinTierItem("T", srcphrase.lastLineNum, translationLine, "o3"));
            items = itemsList;
        }
    }
}
