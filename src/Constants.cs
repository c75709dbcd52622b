/*
 * Holds the string names the converter uses when writing XML. One class covers XIGT element and
 * attribute names, tier type values and short tier ids. A second class, also called Constants but
 * in another namespace, holds the names used in corpus metadata. All are compile-time constants,
 * so each use is inlined into the calling code.
 */
namespace Xigt
{
    /// <summary>
    /// XIGT element, attribute, tier type and tier id names.
    /// </summary>
    static class Constants
    {
        public const string XIGT_CORPUS = "xigt-corpus";
        public const string METADATA = "metadata";
        public const string META = "meta";
        public const string IGT = "igt";
        public const string TIER = "tier";
        public const string ITEM = "item";

        // attributes
        public const string TYPE = "type";
        public const string ID = "id";
        public const string DOC_ID = "doc-id";
        public const string CONTENT = "content";
        public const string SEGMENTATION = "segmentation";
        public const string STRING_CONTENT = "stringContent"; // written as element text

        // tier types
        public const string PHRASES = "phrases";
        public const string WORDS = "words";
        public const string MORPHEMES = "morphemes";
        public const string GLOSSES = "glosses";

        // tier ids
        public const string P = "p";
        public const string W = "w";
        public const string M = "m";
        public const string G = "g";
        public const string N = "n";
        public const string T = "t";
        public const string TW = "tw";
    }
}

namespace XigtGenerator.Metadata
{
    /// <summary>
    /// Names used in the corpus metadata.
    /// </summary>
    static class Constants
    {
        /// <summary>
        /// Shares its class name with Xigt.Constants, so code that imports both namespaces has to
        /// qualify which one it means.
        /// </summary>
        public const string XIGT_META = "xigt-meta";
        public const string LANGUAGE = "language";
        public const string TIERS = "tiers";
        public const string ISO_639_3 = "iso-639-3";
        public const string NAME = "name";
    }
}
