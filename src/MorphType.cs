using System;

namespace ctn2xigt
{
    /// <summary>
    /// Type of morpheme
    /// </summary>
    public enum MorphType
    {
        /// <summary>
        /// A stem, basic lexical element (free or bound)
        /// </summary>
        Stem,
        /// <summary>
        /// A word root, the basic lexical element of a word
        /// </summary>
        Root,
        /// <summary>
        /// A bound, non-word word root
        /// </summary>
        Bound_Root,
        /// <summary>
        /// A bound, non-word stem, possibly with internal structure (but see Stem)
        /// </summary>
        Bound_Stem,
        /// <summary>
        /// A clitic which attaches to hosts to the left
        /// </summary>
        Enclitic,
        /// <summary>
        /// A suffix which attaches to hosts to the left
        /// </summary>
        Suffix,
        /// <summary>
        /// A prefix which attaches to hosts to the right
        /// </summary>
        Prefix,
        /// <summary>
        /// An infix which attaches to a lexical root within a word
        /// </summary>
        Infix,
        /// <summary>
        /// An interjection or other function
        /// </summary>
        Particle,
        /// <summary>
        /// A transliterated phrase or sentence
        /// </summary>
        Phrase,
        /// <summary>
        /// A symbol in the original text marking an omitted word
        /// </summary>
        NI,
        /// <summary>
        /// This indicates that the morpheme should not appear in CoNLL Odin data but should be kept for further investigation
        /// </summary>
        NoType,
        /// <summary>
        /// A morpheme whose type is not known, treated as a root
        /// </summary>
        Unknown,
        /// <summary>
        /// Catchall for morph types 
        /// </summary>
        Undefined
    }
}
