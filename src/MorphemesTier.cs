/*
 * Turns each sentence's parsed words into one morpheme item per morpheme. Words are numbered from
 * 1, skipping punctuation and words without morphemes, so the numbers match POS_Tier's. Each item
 * gets an id made of its word and morpheme numbers and a character span inside that word, which
 * XigtIGT.validateL later checks against the normalized language line.
 */
namespace ctn2xigt
{
    using System;
    using System.Collections.Generic;

    class MorphemesTier : Tier
    {
        private List<MorphemesTierItem> itemsList = new List<MorphemesTierItem>();
        public MorphemesTier(SrcIGT srcIGT)
        {
            // set up
            attributes.Add(new Attribute(TYPE, Xigt.Constants.MORPHEMES));
            attributes.Add(new Attribute(ID, Xigt.Constants.M));
            attributes.Add(new Attribute(SEGMENTATION, Xigt.Constants.W));


            // loop through            
            int wordNumber = 1;
            foreach (SrcWord word in srcIGT.words)
            {
                if (word.isPunct)
                {
                    continue;
                }
                string wordID = Xigt.Constants.W + wordNumber;
                int morphemeSubCount = 1;
                int currentIndex = 0;
                foreach (SrcMorpheme morpheme in word.morphemes)
                {

                    // the segmentation is "w1[0:12]" where 0:12 is the lengths of the letters
                    int endIndex = currentIndex + morpheme.norm.Trim('-').Trim('=').Length;
                    string morphemeID = Xigt.Constants.M + wordNumber + "." + morphemeSubCount;
                    // For a word whose morphemes are "a-" and "bo", the lengths with dashes and
                    // equals signs trimmed are 1 and 2, giving w1[0:1] and w1[2:4]; each begin
                    // index skips one character past the previous end.
                    string segmentation = wordID + "[" + currentIndex + ":" + endIndex + "]";
                    itemsList.Add(new MorphemesTierItem(morphemeID, segmentation, morpheme.normgls, morpheme.morphType.ToString()));



                    currentIndex = endIndex + 1; // the next set of characters start after a space
                    morphemeSubCount++;
                }
                if (word.morphemes.Count > 0)
                {
                    wordNumber++;
                }
            }

            items = itemsList;
        }
    }
}
