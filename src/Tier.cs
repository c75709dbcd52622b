/*
 * Base for every tier: subclass constructors fill attributes and assign items, and writeXigtXML
 * writes the attributes on the tier element and one item element per entry.
 */
namespace ctn2xigt
{
    using System;
    using System.Collections.Generic;

    public abstract class Tier
    {
        public char[] delimiters = { '-', '.', '=', ':' }; // -, ., =, :
        public const string ID = "id"; // common attributes
        public const string ALIGNMENT = "alignment";
        public const string CONTENT = "content";
        public const string STRING_CONTENT = "stringContent";

        // additional
        public const string SEGMENTATION = "segmentation";
        public const string TYPE = "type";
        public IEnumerable<TierItem> items = null;
        public List<Attribute> attributes = new List<Attribute>(); // [id] [alignment] [content]
    }

}
