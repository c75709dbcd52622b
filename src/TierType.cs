/*
 * Defines tiers whose constructors set fixed type, id, alignment and content attributes. Each
 * alignment value is the id of another tier: g aligns to m, m and c to w, w and p to t. Every
 * content value is n, the id the normalized ODIN tier uses. Only Phrases fills its items in its
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace ctn2xigt
{
    class GlossesTier : Tier
    {
        public GlossesTier()
        {
            attributes.Add(new Attribute(TYPE, "glosses"));
            attributes.Add(new Attribute(ID, "g"));
            // Glosses align to the morphemes tier, whose id is m.
            attributes.Add(new Attribute(ALIGNMENT, "mb"));
            attributes.Add(new Attribute(CONTENT, "n"));
        }
    }

    class POS_Tier : Tier
    {
        public POS_Tier()
        {
            attributes.Add(new Attribute(TYPE, "pos"));
            attributes.Add(new Attribute(ID, "c"));
            attributes.Add(new Attribute(ALIGNMENT, "w"));
            attributes.Add(new Attribute(CONTENT, "n"));
        }
    }

    class Phrases : Tier
    {
        /// <summary>
        /// Holds the single PhrasesTierItem that is assigned to the inherited items.
        /// </summary>
        List<PhrasesTierItem> itemsList = new List<PhrasesTierItem>();

        public Phrases()
        {
            attributes.Add(new Attribute(TYPE, "phrases"));
            attributes.Add(new Attribute(ID, "p"));
            attributes.Add(new Attribute(ALIGNMENT, "t"));
            attributes.Add(new Attribute(CONTENT, "n"));
            itemsList.Add(new PhrasesTierItem());
            items = itemsList;
        }
    }

    class WordTier : Tier
    {
        public WordTier()
        {
            attributes.Add(new Attribute(TYPE, "words"));
            attributes.Add(new Attribute(ID, "w"));
            attributes.Add(new Attribute(ALIGNMENT, "t"));
            attributes.Add(new Attribute(CONTENT, "n"));
        }
    }

    class MorphemesTier : Tier
    {
        public MorphemesTier()
        {
            attributes.Add(new Attribute(TYPE, "morphemes"));
            attributes.Add(new Attribute(ID, "m"));
            attributes.Add(new Attribute(ALIGNMENT, "w"));
            attributes.Add(new Attribute(CONTENT, "n"));
        }
    }
}
