using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Configuration;

namespace Manage_PropertyList
{
    /// <summary>
    /// PropertyList 설정값 클래스
    /// </summary>
    [SettingsGroupName("PropertyList")]
    public class PropertyListSetting :
        ApplicationSettingsBase
    {
        /// <summary>
        /// 프로퍼티 이름 칸 폭
        /// </summary>
        [UserScopedSetting]
        public int NameCellWidth
        {
            // The indexer returns object, so the cast throws if the stored value is missing or not
            // an int.
            get { return (int)this["NameCellWidth"]; }
            set { this["NameCellWidth"] = value; }
        }
    }
}
