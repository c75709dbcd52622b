/*
 * Builds two kinds of tier. A phrases tier holds a single empty item. A words tier cuts a line at
 * single spaces into items whose spans point into the first item of the tier named by
 * segmentation, written as that name followed by 1.
 */
namespace ctn2xigt
{
    using System;
    using System.Collections.Generic;
    class PhrasesTier : Tier
    {
        private List<PhrasesTierItem> itemsList = new List<PhrasesTierItem>();

        public PhrasesTier()
        {
            attributes.Add(new Attribute(TYPE, Xigt.Constants.PHRASES));
            attributes.Add(new Attribute(ID, Xigt.Constants.P));
            attributes.Add(new Attribute(CONTENT, Xigt.Constants.N));
            itemsList.Add(new PhrasesTierItem()); // alotting for instance
            items = itemsList;
        }

    }

    class WordsTier : Tier
    {
        private List<WordsTierItem> itemsList = new List<WordsTierItem>();

        public WordsTier(SrcIGT srcIGT, string line, string type, string id, string segmentation)
        {
            attributes.Add(new Attribute(TYPE, type));
            attributes.Add(new Attribute(ID, id));
            attributes.Add(new Attribute(SEGMENTATION, segmentation));
            // set up words            
            int wordIDGen = 0;
            for (int i = 0; i < line.Length; i++)
            {
                int beginIndex = i;
                while (i < line.Length && line[i] != ' ')
                {
                    i++;
                }
                // The end index is exclusive: "ab cd" gives [0:2] and [3:5], and two adjacent
                // spaces give an item whose begin and end are equal.
                itemsList.Add(new WordsTierItem(id + (++wordIDGen), segmentation + "1[" + beginIndex + ":" + i + "]"));                
            }
            items = itemsList;
        }
    }
}
