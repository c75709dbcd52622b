namespace ctn2xigt
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// One POS item per non-punctuation word that has morphemes, aligned to w1, w2 and so on in
    /// the same order MorphemesTier numbers the words.
    /// </summary>
    class POS_Tier : Tier
    {
        private List<POS_TierItem> itemsList = new List<POS_TierItem>();
        public POS_Tier(SrcIGT srcIGT)
        {
            // set up
            attributes.Add(new Attribute(TYPE, "pos"));
            attributes.Add(new Attribute(ID, "w-pos"));
            attributes.Add(new Attribute(ALIGNMENT, Xigt.Constants.W));

            // loop through            
            int posIDGen = 1;
            foreach (SrcWord word in srcIGT.words)
            {
                // A word with no morphemes has no word number in MorphemesTier.
                if (word.isPunct || word.morphemes.Count == 0)
                {
                    continue;
                }

                itemsList.Add(new POS_TierItem("w-pos" + posIDGen, Xigt.Constants.W + posIDGen, word.pos.ToString()));                   
                posIDGen++;               
            }
            items = itemsList;
        }
    }


    class MorphemeTypeTier : Tier
    {
        // skipping for now, because its data is weird and is what is POS is for anyway
    }
}
