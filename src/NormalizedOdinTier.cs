using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ctn2xigt
{

    /// <summary>
    /// Builds the normalized odin tier from norm and normgls, then repairs doubled delimiters so
    /// that words split cleanly.
    /// </summary>
    class NormalizedOdinTier : OdinTier
    {
        List<OdinTierItem> itemsList = new List<OdinTierItem>();
        
        public NormalizedOdinTier(SrcIGT phrase)
        {
            // Writes "Debug" to the console for one specific phrase id and has no other effect.
            if (phrase.id == 711)
                Console.WriteLine("Debug");

            attributes.Add(new Attribute(TYPE, "odin"));
            attributes.Add(new Attribute(ID, "n"));
            attributes.Add(new Attribute("state", "normalized"));
            // constructNormOdinTier builds the lines, the cleanup below normalizes them, and the
            // items are made from the normalized lines last.
            constructNormOdinTier(phrase);

            //collapse multiple white spaces into one
            languageLine = Regex.Replace(languageLine, " +", " ");
            glossLine = Regex.Replace(glossLine, " +", " ");

            //fix for bad parse - deleting double delimiters
            languageLine = Regex.Replace(languageLine, "-=", "=");
            // This must run before the "-+" collapse, so "-=" becomes "=" rather than keeping a
            // hyphen.
            glossLine = Regex.Replace(glossLine, "-=", "=");

            //fix for bad parse removing multiple delimiters
            languageLine = Regex.Replace(languageLine, "-+", "-");
            // Collapses runs of hyphens, e.g. "a--b" becomes "a-b".
            glossLine = Regex.Replace(glossLine, "-+", "-");

            translationLine = Regex.Replace(translationLine, " +", " ");

            languageLine = languageLine.Trim();
            glossLine = glossLine.Trim();
            translationLine = translationLine.Trim();

            // Item ids n1 to n3 are referenced by other tiers: phrases use n1 and translations use
            // n3.
            itemsList.Add(new OdinTierItem("L", phrase.lastLineNum - 2, languageLine, "n1"));
            itemsList.Add(new OdinTierItem("G", phrase.lastLineNum - 1, glossLine, "n2"));
            itemsList.Add(new OdinTierItem("T", phrase.lastLineNum, translationLine, "n3"));
            items = itemsList;
        }


        /// <summary>
        /// This should execute when there is ctag data in the ctn line.
        /// </summary>
        void constructNormOdinTier(SrcIGT srcphrase)
        {
            StringBuilder thisLanguageLine = new StringBuilder();
            StringBuilder thisGlossLine = new StringBuilder();

            foreach (SrcWord srcWord in srcphrase.words)
            {
                for (int i = 0; i < srcWord.morphemes.Count; i++)
                {
                    SrcMorpheme srcMorph = srcWord.morphemes[i];

                    // Unlike the raw tier there is no null check here, so norm and normgls must be
                    // non-null and non-empty or First() throws.
                    thisLanguageLine.Append(srcMorph.norm);

                     //check for beginning delimiters
                    if (delimiters.Contains(srcMorph.norm.First()) && 
                        srcMorph.normgls.First() != srcMorph.norm.First())
                    {
                        //append initial delimiter before appending morpheme gloss
                        thisGlossLine.Append(srcMorph.norm.First());
                    }
                    thisGlossLine.Append(srcMorph.normgls);

                    //check for ending delimiters
                    if (delimiters.Contains(srcMorph.norm.Last()) && srcMorph.normgls.Last() != srcMorph.norm.Last())
                    {
                        //append final delimiter after appending morpheme gloss
                        thisGlossLine.Append(srcMorph.norm.Last());
                    }
                }
                thisLanguageLine.Append(" ");
                thisGlossLine.Append(" ");
            }
            languageLine = thisLanguageLine.ToString().Trim();
            glossLine = thisGlossLine.ToString().Trim();
            translationLine = Regex.Replace(srcphrase.translation.Trim(), " +", " ");
        }
    }
}
