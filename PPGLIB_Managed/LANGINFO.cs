namespace PPGLIB_Managed
{
    /// <summary>
    /// A language of the project (ManagedLibrary.ArrayLangInfo).
    /// </summary>
    public class LANGINFO
    {
        public string Name { get; private set; }

        public LANGINFO(string name)
        {
            Name = name;
        }
    }
}
