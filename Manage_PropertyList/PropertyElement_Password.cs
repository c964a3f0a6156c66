/*
 * Shows a "Use" check box for one password slot, PasswordIndex, backed by one bit of an integer
 * object property. Reading tests that bit in the property at DispID and Index. Checking or
 * unchecking passes the new state and the slot to SetProperty_Password, then notifies listeners
 * and refreshes the row.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    public class PropertyElement_Password : PropertyElement_Bool
    {
        #region Property
        /// <summary>
        /// password index 
        /// </summary>
        public int PasswordIndex { get; set; }
        #endregion Property

        #region Constructor & Desctructor
        public PropertyElement_Password()
            : base()
        {
            Text = "Use";
            // Together with GetDictionaryKey below, this sets how the element's dictionary key is
            // formed.
            IsCalcDictKey_ContainName = false;

            // 기본값: 1번 비밀번호
            PasswordIndex = 0;
        }

        /// <summary>
        /// Dispose 합니다.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion Constructor & Desctructor

        #region Element 
        public override int GetDictionaryKey()
        {
            // Int32.GetHashCode returns the value itself, so the base key is XORed with the index.
            // Index 0 leaves the key unchanged, and index 3 flips its two lowest bits. This keeps
            // elements for different slots with the same base key distinct.
            return base.GetDictionaryKey() ^ PasswordIndex.GetHashCode();
        }
        
        /// <summary>
        /// Password Usage Flag 를 얻어 옵니다.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool GetValue(ObjDefine obj)
        {
            if (obj != null)
            {
                // Example: PasswordIndex 2 gives mask 4. A property value of 5 (binary 101) has
                // that bit set and reads true, while 3 (binary 011) reads false. The mask is a
                // byte, so it can only hold bit positions 0 through 7.
                byte pwdFlag = (byte)(1 << PasswordIndex);

                int nOwnPassword = obj.GetProperty_Long(DispID, Index);

                // 체크되어 있지 않다
                if((nOwnPassword & pwdFlag) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
             }

            // A null object reads as unchecked.
            return false;
        }
        #endregion Element

        #region Control
        /// <summary>
        /// Control OnCheckedChanged Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void valueCell_OnCheckedChanged(object sender, EventArgs e)
        {
            if (ValueCell != null)
            {
                // The checked state is copied into the element before it is written, so Checked
                // and the stored bit agree when listeners are notified.
                this.Checked = ValueCell.Checked;

                this.ObjDef.SetProperty_Password(DispID, Checked, PasswordIndex);

                this.NotifyElementValueChanged(null);

                // update row: set indeterminate state
                this.UpdateRow(false);
            }
        }
        #endregion Control
    }
}
