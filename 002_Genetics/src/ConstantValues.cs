namespace Genetics
{
    /// <summary>
    /// Fixed text values used when parsing input files.
    /// </summary>
    public static class ConstantValues
    {
        /// <summary>
        /// A double quote, which CSV exports put around fields.
        /// </summary>
        public const string DQUOTE = "\"";
    }
}
