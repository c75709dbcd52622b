namespace ctn2xigt
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    class GlossesTier : Tier
    {
        private List<GlossesTierItem> itemsList = new List<GlossesTierItem>();

        /// <summary>
        /// Gives each morpheme a span in the normalized gloss line, running on from the previous
        /// morpheme's end plus one. The last end has to equal the gloss line length, or the
        /// constructor throws.
        /// </summary>
        public GlossesTier(SrcIGT srcIGT, MorphemesTier morphemesTier, NormalizedOdinTier odinTier)
        {
            //see http://hackage.haskell.org/packages/archive/xigt/0.1.0.1/doc/xigt-0.1.0.1/Data-Igt-Validity.html
            // for validity conditions    
            // set up
            attributes.Add(new Attribute(TYPE, Xigt.Constants.GLOSSES));
            attributes.Add(new Attribute(ID, Xigt.Constants.G));
            attributes.Add(new Attribute(ALIGNMENT, Xigt.Constants.M));
            attributes.Add(new Attribute(CONTENT, Xigt.Constants.N));

            // loop through            

            int beginIndex = 0;
            int endIndex = 0;            
            List<MorphemesTierItem> morphemesitems = (List<MorphemesTierItem>)(morphemesTier.items);
            for (int i = 0; i < morphemesitems.Count; i++)
            {
               
                MorphemesTierItem morpheme_item = morphemesitems[i];
                
                // set up the indexes, since we're avoiding dashes in the alignment for the true ids
                endIndex = morpheme_item.glossSegment.Trim('-').Trim('=').Length + beginIndex;
                
                // add it to the list
                this.itemsList.Add(new GlossesTierItem(Xigt.Constants.G + morpheme_item.numericID, 
                                                        Xigt.Constants.M + morpheme_item.numericID, 
                                                        "n2[" + beginIndex + ":" + endIndex + "]"));
                // This skips the single separator character.
                beginIndex = endIndex + 1;
            }

            // this is more just to check for errors, so failure means it is wrong and not the other way around
            if (endIndex != odinTier.glossLine.Length)
            {
                throw new Exception("Gloss line length is not equal to last index used for Xigt Gloss Tier!");
            }
            items = itemsList;


        }
    }
}
