/*
 * Holds a rejected tag's name, a short category and detail text, and turns them into one line for
 * the import's error list.
 */
namespace Manage_ImportExport
{
    public partial class DomoreImport
    {
        public class DomoreUnsupportInfo
        {
            public string Name { get; set; }
            public string Tag { get; set; }
            public string Message { get; set; }

            public DomoreUnsupportInfo(string name = "", string tag = "", string message = "")
            {
                this.Name = name;
                this.Tag = tag;
                this.Message = message;
            }

            /// <summary>
            /// For example, Name P1, Tag DataType and Message "X is not supported." give "TagName
            /// P1 -- Unable to add to Tag Database. [DataType] X is not supported."
            /// </summary>
            public string GetErrorMessage()
            {
                return "TagName " + this.Name + " -- Unable to add to Tag Database. [" + this.Tag + "] " + this.Message;
            }
        }
    }
}
