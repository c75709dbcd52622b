namespace ctn2xigt
{
    /// <summary>
    /// Subclasses fill in these three lines; constructXigtIGT rejects the sentence if the language
    /// or gloss line is blank.
    /// </summary>
    class OdinTier : Tier // only one per igt, even though it's in a tier
    {
        // these are updated by subclass
        public string languageLine = null, glossLine = null, translationLine = null;        
    }
}
