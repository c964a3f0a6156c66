namespace PPGLIB_Managed
{
    /// <summary>
    /// Attributes of a property row for the XML file, handed to AddDefine.
    /// </summary>
    public class XmlFileAttrInfo
    {
    }
}
