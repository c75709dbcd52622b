/*
 * Builds the translations tier, aligned to phrases, with one item linking phrase p1 to n3, the
 * normalized tier's translation item.
 */
using System;
using System.Collections.Generic;

namespace ctn2xigt
{
    class TranslationsTier : Tier
    {
        List<TranslationsTierItem> itemsList = new List<TranslationsTierItem>();
         
        public TranslationsTier()
        {
            attributes.Add(new Attribute(TYPE, "translations"));
            attributes.Add(new Attribute(ID, "t"));
            attributes.Add(new Attribute(ALIGNMENT, "p"));
            attributes.Add(new Attribute(CONTENT, "n"));
            
            //translational phrases
            itemsList.Add(new TranslationsTierItem("t1", "p1", "n3"));

            items = itemsList;
        }
    }
}
