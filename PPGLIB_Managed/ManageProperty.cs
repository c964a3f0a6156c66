namespace PPGLIB_Managed
{
    /// <summary>
    /// Keywords that the language and embedded text cells hold before a value is loaded.
    /// </summary>
    public static class ManageProperty
    {
        public const string Default_Keyword = "Default";
        public const string EmbeddedTags_Keyword = "EmbeddedTags";
    }
}
