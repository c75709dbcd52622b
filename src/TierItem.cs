/*
 * Defines the items placed in tiers, each being only a list of name/value attributes that its
 * constructor fills in a fixed order. ODIN items carry a line's text and source line number.
 * Morpheme items keep their gloss in a field rather than an attribute. Several items point at
 * other items by id through alignment or content values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ctn2xigt
{
    /// <summary>
    /// Keeps the attributes in insertion order; each subclass adds to it in its constructor.
    /// </summary>
    public abstract class TierItem
    {
        public List<Attribute> attributes = new List<Attribute>();
    }

    class OdinTierItem : TierItem
    {
        public const string TAG = "tag";
        public const string LINE = "line";

        public OdinTierItem(string tag, int line, string content, string id)
        {
            attributes.Add(new Attribute("id", id));
            attributes.Add(new Attribute(TAG, tag));
            // The line number is stored as its decimal string.
            attributes.Add(new Attribute(LINE, line.ToString()));
            attributes.Add(new Attribute("stringContent", content));
        }
    }

    class WordsTierItem : TierItem
    {
        public WordsTierItem(string id, string segmentation)
        {
            attributes.Add(new Attribute("id", id));
            attributes.Add(new Attribute("segmentation", segmentation));
        }
    }

    class POS_TierItem : TierItem
    {
        public POS_TierItem(string id, string alignment, string content)
        {
            attributes.Add(new Attribute("id", id));
            attributes.Add(new Attribute("alignment", alignment));
            attributes.Add(new Attribute("stringContent", content));
        }
    }

    class TranslationsTierItem : TierItem
    {
        public TranslationsTierItem(string id, string alignment, string content)
        {
            attributes.Add(new Attribute("id", id));
            attributes.Add(new Attribute("alignment", alignment));
            attributes.Add(new Attribute("content", content));
        }
    }

    class MorphemesTierItem : TierItem
    {
        /// <summary>
        /// Stored as the gloss when none is given.
        /// </summary>
        public const string DEFAULT = "ABSENT_GLOSS";
        public char[] delimiters = { '=', '.', ':', '-', '~' };
        public string numericID = null;
        public string glossSegment = null;

        public MorphemesTierItem(string id, string segmentation, string gloss, string morphType)
        {
            if (gloss == null)
            {
                gloss = DEFAULT;
            }
            else if (delimiters.Contains(gloss.First()))
            {
                // Only one leading delimiter is dropped, so "-PL" becomes "PL" and "--PL" becomes
                // "-PL".
                gloss = gloss.Substring(1);
            }
            // The gloss goes into glossSegment and is not added to the attributes list.
            glossSegment = gloss;
            // Drops the first character of the id, so "m12" gives "12"; the id needs at least one
            // character.
            numericID = id.Substring(1);
            
            attributes.Add(new Attribute("type", morphType));
            attributes.Add(new Attribute("id", id));
            attributes.Add(new Attribute("segmentation", segmentation));
        }
    }

    class GlossesTierItem : TierItem
    {
        public GlossesTierItem(string id, string alignment, string content)
        {
            attributes.Add(new Attribute("id", id));
            attributes.Add(new Attribute("alignment", alignment));
            attributes.Add(new Attribute("content", content));
        }
    }

    class PhrasesTierItem : TierItem
    {
        /// <summary>
        /// Every phrases item has the same fixed id p1 and points at n1 as its content.
        /// </summary>
        public PhrasesTierItem()
        {
            attributes.Add(new Attribute("type", "transliteration"));
            attributes.Add(new Attribute("id", "p1"));
            attributes.Add(new Attribute("content", "n1"));
        }
    }

    /// <summary>
    /// Has no members beyond the inherited attributes.
    /// </summary>
    public class MorphemeTypeItem : TierItem
    {

    }

    /// <summary>
    /// Pairs a name with a string value; the constructor assigns both without checks.
    /// </summary>
    public class Attribute
    {
        public string name;
        public string value;

        public Attribute(string name, string val)
        {
            value = val;
            this.name = name;
        }
    }
}
