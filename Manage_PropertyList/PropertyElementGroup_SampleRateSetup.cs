/*
 * Builds the sample rate part of a property list. A combo chooses between a timed rate and a
 * trigger tag, and has the rate value, rate unit, trigger tag and trigger state as children. The
 * combo's load-complete and value-changed events both call SetControlsEnable, which enables only
 * the children that belong to the chosen mode. The combo's verifier lets the trigger tag mode be
 * chosen only once a tag is set. IsOnZero has to be assigned before Define, which reads it while
 * filling the trigger state combo.
 */
using System;
using System.Windows.Forms;

using PPGLIB_Managed;

namespace Manage_PropertyList
{
    public class PropertyElementGroup_SampleRateSetup : PropertyElementGroup
    {
        #region Property

        /// <summary>
        /// プロパティリストに定義されたElement情報
        /// </summary>
        protected PropertyElement_IntCombo      sampleRateSetupElement;
        protected PropertyElement_NumericSpin   rateValueElement;
        protected PropertyElement_IntCombo      rateUnitElement;
        protected PropertyElement_Tag           triggerTagElement;
        protected PropertyElement_IntCombo      triggerStateElement;

        /// <summary>
        /// 対象オブジェクト種別による初期値の表示（オンがトリガーか）
        /// true  : On Zero Transitionが先頭
        /// false : OnTransitionが先頭
        /// </summary>
        protected bool _IsOnZero = true;

        #endregion

        #region Constructor

        public PropertyElementGroup_SampleRateSetup()
        {
        }

        #endregion

        #region Property Function

        /// <summary>
        /// Only Define reads this value, so changing it afterwards does not rebuild the trigger
        /// state combo.
        /// </summary>
        public bool IsOnZero
        {
            get{ return _IsOnZero; }
            set{ _IsOnZero = value; }
        }

        #endregion

        #region Define

        public void Define()
        {
            sampleRateSetupElement = new PropertyElement_IntCombo();
            sampleRateSetupElement.AddItemDefine(0, "Timed Sample Rate",null);
            sampleRateSetupElement.AddItemDefine(1, "Trigger Tag",null);
            
            AddDefine(RootElement, sampleRateSetupElement, "Sample Rate Setup", 9885, 0, true);

            rateValueElement    = new PropertyElement_NumericSpin();
            rateValueElement.Min = (decimal)1;
            rateValueElement.Max = (decimal)65535;
            
            AddDefine(sampleRateSetupElement, rateValueElement, "Timed Sample Rate Value", 13982, 0, true);

            rateUnitElement = new PropertyElement_IntCombo();
            rateUnitElement.AddItemDefine(0, "Sec.",null);
            rateUnitElement.AddItemDefine(1, "Min.",null);
            rateUnitElement.AddItemDefine(2, "Hour.",null);
            
            AddDefine(sampleRateSetupElement, rateUnitElement, "Timed Sample Rate Unit", 9887, 0, true);

            triggerTagElement = new PropertyElement_Tag(TagGroup.Project, TagIOType.bit_input);
            
            AddDefine(sampleRateSetupElement, triggerTagElement, "Trigger Tag", 12403, 0, true);

            triggerStateElement = new PropertyElement_IntCombo();
            
            // ON is listed first either way. IsOnZero true stores ON as 0 and OFF as 1; false
            // stores ON as 1 and OFF as 0.
            if(IsOnZero)
            {
                triggerStateElement.AddItemDefine(0, "ON", null);
                triggerStateElement.AddItemDefine(1, "OFF", null);
            }
            else
            {
                triggerStateElement.AddItemDefine(1, "ON", null);
                triggerStateElement.AddItemDefine(0, "OFF", null);
            }
            
            AddDefine(sampleRateSetupElement, triggerStateElement, "Trigger State is", 9888, 0, true);
            
            // The handlers are attached after all four children exist, because SetControlsEnable
            // touches each of them.
            sampleRateSetupElement.OnLoadComplete += sampleRateSetupElement_OnLoadComplete;
            sampleRateSetupElement.OnElementValueChanged += sampleRateSetupElement_OnElementValueChanged;
            sampleRateSetupElement.VerifyExec = VerifySampleRateSetup;
        }

        /// <summary>
        /// Sample Rate Setup
        /// </summary>
        protected bool VerifySampleRateSetup(PropertyElement sender, EventArgs args, bool isShowErrorDlg = true)
        {
            PL_ComboValidateEventArgs e = args as PL_ComboValidateEventArgs;
            if (e != null)
            {
                // Only a switch to value 1, Trigger Tag, while the tag is unset is checked. The
                // tag must then be filled by SetTagFromTagDBDirect, otherwise the switch is
                // refused.
                if ((int)e.Value == 1)
                {
                    if (triggerTagElement.IsContainNotSetTag)
                    {
                        // Not Setの場合、処理前にPropertyGridCell_TagText.VerifyModaless(true)を呼び出す
                        if(!triggerTagElement.SetTagFromTagDBDirect())
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        
        #endregion
        
        #region Event
        /// <summary>
        /// Sample Rateの値の変更
        /// </summary>
        void sampleRateSetupElement_OnElementValueChanged(object sender, EventArgs e)
        {
            SetControlsEnable();
        }
        
        /// <summary>
        /// データロード
        /// </summary>
        void sampleRateSetupElement_OnLoadComplete(object sender, EventArgs e)
        {
            SetControlsEnable();
        }

        protected void SetControlsEnable()
        {
            if (sampleRateSetupElement != null)
            {
                //Sample
                bool isSample = ((!sampleRateSetupElement.Indeterminate) && (sampleRateSetupElement.Value == 0));
                bool isTrigger = ((!sampleRateSetupElement.Indeterminate) && (sampleRateSetupElement.Value == 1));   //r333 isTrigger追加

                rateValueElement.IsEnable_Element = isSample;
                rateUnitElement.IsEnable_Element = isSample;

                triggerTagElement.IsEnable_Element = isTrigger;
                triggerStateElement.IsEnable_Element = isTrigger;
                
                //表示の更新
                sampleRateSetupElement.UpdateRow(true);   //r333
            }
        }
        #endregion
    }
}
