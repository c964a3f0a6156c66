/*
 * Keeps a color index and a fill-effect index for one property of an object definition and shows
 * them as a property-grid row with a drawn icon. LoadElementValue reads both values from ObjDef
 * through GetColor and GetEffect. Edits in the grid cell come back through
 * valueCell_OnValueChanged, then SaveElementValue and SaveColor, which write to ObjDef, notify
 * listeners and refresh the row. SetPatternPair links two instances as foreground and background
 * partners, so pattern edits, previews and preview resets also reach the partner. The preview
 * handlers are only attached when IsUsePreviewMode is true, and here it always returns false.
 */
using PPGLIB_Managed;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Manage_PropertyList
{
    /// @brief	色の要素(色番号と塗りつぶし効果番号の2つ)
    public class PropertyElement_Color : PropertyElement
    {
        /// <summary>
        /// Backing fields for the two values; assigning through ColorValue or EffectValue instead
        /// also rebuilds the icon.
        /// </summary>
        protected int _ColorValue;
        protected int _EffectValue;
        protected bool _IsPatternTextReplace;

        /// @brief	プレビューの使用
        static public bool IsUsePreviewMode
        {
            // Always false, so CreateGridRow never subscribes the four preview handlers to the
            // cell.
            get
            {
                return false;
            }
        }
        /// @brief	色の値
        public int ColorValue
        {
            get
            {
                return _ColorValue;
            }
            // Every assignment rebuilds the icon, including the ones in the constructor and
            // LoadElementValue, so loading both values draws the icon twice.
            set
            {
                _ColorValue = value;
                UpdateIcon();
            }
        }
        /// @brief	効果の値
        public int EffectValue
        {
            get
            {
                return _EffectValue;
            }
            set
            {
                _EffectValue = value;
                UpdateIcon();
            }
        }

        /// @brief	色効果のDispID
        public ushort DispID_Effect { get; set; }
        /// @brief	NoFillを使用しているか
        public bool UseNoFill { get; set; }
        /// @brief	色効果を使用しているか
        public bool UseFillEffect
        {
            // Effect support is switched on only by a nonzero DispID_Effect; with zero the effect
            // is not read, saved or shown in the cell.
            get
            {
                return (DispID_Effect != 0);
            }
        }

        /// @brief	ペアになる色
        public PropertyElement_Color PatternPair { get; protected set; }
        /// @brief	パターンタイプ
        public ColorPatternType PatternType { get; protected set; }
        /// @brief	パターンを持つ種類
        protected PropertyGridCell_Color.ColorPatternMode PatternMode { get; set; }

        // Constructor
        /// @brief	コンストラクタ
        public PropertyElement_Color()
        {
            // These two assignments go through the setters and already draw an icon, so
            // UIPropertyGrid.IconHeight_Static is used during construction.
            ColorValue = 0;
            EffectValue = 0;
            DispID_Effect = 0;
            PatternPair = null;
            UseNoFill = false;
            PatternMode = PropertyGridCell_Color.ColorPatternMode.Pattern_NoUse;
        }
        /// @brief	デストラクタ
        public override void Dispose()
        {
            PatternPair = null;
            base.Dispose();
        }

        /// @brief	Elementの値をロードする
        public override void LoadElementValue()
        {
            // Color is read before effect, so the final icon reflects both loaded values.
            ColorValue = GetColor(this.ObjDef);
            EffectValue = GetEffect(this.ObjDef);
            base.LoadElementValue();
        }
        /// @brief	オブジェクトから色番号を取得する
        /// @param	obj    オブジェクト定義
        /// @retval	色インデックス
        protected int GetColor(ObjDefine obj)
        {
            // Without a DispID or an object, this returns the current ColorValue. Two objects
            // compared this way then always count as equal in color.
            if (DispID != 0 && obj != null)
            {
                return obj.GetProperty_Long(DispID, Index);
            }
            return ColorValue;
        }
        /// @brief	オブジェクトから色効果番号を取得する
        /// @param	obj    オブジェクト定義
        /// @retval	色効果インデックス
        protected int GetEffect(ObjDefine obj)
        {
            // The effect is read only when a nonzero DispID_Effect is set; otherwise the current
            // EffectValue is returned.
            if (UseFillEffect && obj != null)
            {
                return obj.GetProperty_Long(DispID_Effect, Index);
            }
            return EffectValue;
        }

        /// @brief	値が等しいか
        /// @param	objA    オブジェクト定義A
        /// @param	objB    オブジェクト定義B
        /// @retval	値が等しいか
        public override bool IsEqualValue(ObjDefine objA, ObjDefine objB)
        {
            // In search mode each object may hold its own matching element, so each value is read
            // through that element's DispIDs; if either object has no match, the values count as
            // unequal.
            if (IsUseSearchDispID)
            {
                //!< DispIDを用いた検索
                PropertyElement_Color eA = objA.SearchPropertyElement(this) as PropertyElement_Color;
                PropertyElement_Color eB = objB.SearchPropertyElement(this) as PropertyElement_Color;
                if (eA != null && eB != null)
                {
                    int valColorA = eA.GetColor(objA);
                    int valColorB = eB.GetColor(objB);
                    int valEffectA = eA.GetEffect(objA);
                    int valEffectB = eB.GetEffect(objB);

                    return (valColorA == valColorB && valEffectA == valEffectB);
                }
                return false;
            }

            int valColor1 = GetColor(objA);
            int valColor2 = GetColor(objB);
            int valEffect1 = GetEffect(objA);
            int valEffect2 = GetEffect(objB);
            return (valColor1 == valColor2 && valEffect1 == valEffect2);
        }

        /// <summary>
        /// Builds a new square bitmap as high as the grid icon on each call and draws the color
        /// with its fill effect into it.
        /// </summary>
        protected void UpdateIcon()
        {
            int height = UIPropertyGrid.IconHeight_Static;
            Size size = new Size(height, height);
            Icon = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(Icon))
            {
                UIColorPalette_SmallFillEffects.DrawFillEffect(g, new Rectangle(0, 0, Icon.Width, Icon.Height), ColorValue, EffectValue);
            }
        }

        // TreeGrid
        protected override void CreateGridRow()
        {
            // The row and cell are built only once; later refreshes go through SetGridRowProperty.
            if (Row == null)
            {
                Row = new PropertyGridRow();
                PropertyGridCell_Color cell = new PropertyGridCell_Color();
                SetColorCell();
                Row.ValueCell = cell;
                cell.OnGridValueChanged += new System.EventHandler(this.valueCell_OnValueChanged);
                cell.OnPatternChanged += new System.EventHandler(this.valueCell_OnPatternChanged);
                // IsUsePreviewMode is false, so this block is skipped.
                if(IsUsePreviewMode)
                {
                    cell.ColorPreview += new System.EventHandler(this.valueCell_ColorPreview);
                    cell.EffectPreview += new EventHandler(valueCell_EffectPreview);
                    cell.PatternPreview += new EventHandler(valueCell_PatternPreview);
                    cell.PullDownClosed += new EventHandler(valueCell_PullDownClosed);
                }
            }
        }
        /// <summary>
        /// Refresh order: cell contents first, then the icon, then the base row properties.
        /// </summary>
        protected override void SetGridRowProperty()
        {
            SetColorCell();
            UpdateIcon();
            base.SetGridRowProperty();
        }

        /// @brief	ValueCellへの書き込み
        protected void SetColorCell()
        {
            // If the value cell is missing or of another type, the cast gives null and nothing is
            // written.
            PropertyGridCell_Color cell = ValueCell as PropertyGridCell_Color;
            if (cell != null)
            {
                cell.IsIconTransparent = false;
                cell.Text = Text;
                cell.ColorValue = ColorValue;
                cell.UseNoFill = UseNoFill;
                cell.IsIconBorder = true;
                // The effect settings reach the cell only when effects are in use; UseFillEffects
                // is never switched off here.
                if (UseFillEffect)
                {
                    cell.UseFillEffects = true;
                    cell.EffectValue = EffectValue;
                }

                // Pattern mode is reset on every refresh and turned on again only when this
                // element has a partner. Under multi-selection, every selected object's matching
                // element must also have a partner. For example, if one of three selected objects
                // has an unpaired element, the cell stays in Pattern_NoUse. Objects with no
                // matching element do not block it.
                cell.PatternMode = PropertyGridCell_Color.ColorPatternMode.Pattern_NoUse;
                bool isPattern = false;
                if (PatternPair != null)
                {
                    isPattern = true;
                    if (ObjDef != null && ObjDef.IsMultiObjectSelected)
                    {
                        foreach (ObjDefine obj in ObjDef.MultiSelectObjects)
                        {
                            PropertyElement_Color element = (PropertyElement_Color)obj.SearchPropertyElement(this);
                            if (element != null)
                            {
                                if (element.PatternPair == null)
                                {
                                    //!< ペアになっていない
                                    isPattern = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (isPattern)
                {
                    cell.PatternMode = PatternMode;
                    cell.PatternType = PatternType;
                    cell.PairColor = PatternPair.ColorValue;
                    // Replacement texts are used only after SetPatternText has been called.
                    if (IsPatternTextReplace)
                    {
                        cell.PatternForeText = PatternForeText;
                        cell.PatternBackText = PatternBackText;
                    }
                }
            }
        }
        /// <summary>
        /// A pattern edit sets both colors at once: this element takes the cell's color and the
        /// partner takes PairColor. Nothing happens unless both elements have a nonzero DispID.
        /// </summary>
        protected void valueCell_OnPatternChanged(object sender, System.EventArgs e)
        {
            PropertyGridCell_Color cell = sender as PropertyGridCell_Color;
            if (cell != null && PatternPair != null && DispID != 0 && PatternPair.DispID != 0)
            {
                ColorValue = cell.ColorValue;
                PatternPair.ColorValue = cell.PairColor;

                // Each SaveColor call writes, notifies and refreshes the row of its own element.
                SaveColor();
                PatternPair.SaveColor();
            }
        }

        /// @brief	SingleLineに対して直接色変更を行い、プレビューさせる
        /// @param	colorIndex    色変更先の値
        public void SetColor(int colorIndex)
        {
            // The color and effect are saved, then the partner's row is refreshed, because its
            // cell shows this color as its pair color.
            ColorValue = colorIndex;
            SaveColor();
            if (PatternPair != null)
            {
                PatternPair.UpdateRow(false);
            }
        }

        /// @brief	色、色効果の値を保存する
        /// @param	withEffect    色効果も含めるか
        protected void SaveColor(bool withEffect = true)
        {
            // In search mode the color is written through the element-lookup overload; otherwise
            // it is written by DispID only when that is nonzero. The effect is written only when
            // withEffect is true and effects are in use.
            if (ObjDef != null)
            {
                if (IsUseSearchDispID)
                {
                    ObjDef.SetProperty_Long(this, ColorValue, Index);
                    if (withEffect && UseFillEffect)
                    {
                        // In search mode the effect is written with its own effect DispID.
                        ObjDef.SetProperty_Long(DispID_Effect, EffectValue, Index);
                    }
                }
                else
                {
                    if (DispID != 0)
                    {
                        ObjDef.SetProperty_Long(DispID, ColorValue, Index);
                    }

                    if (withEffect && UseFillEffect)
                    {
                        ObjDef.SetProperty_Long(DispID_Effect, EffectValue, Index);
                    }
                }
            }
            // Notification and row refresh happen even when no object is attached.
            NotifyElementValueChanged();
            UpdateRow(false);
        }

        protected void valueCell_ColorPreview(object sender, System.EventArgs e)
        {
            SmallColorPaletteEventArgs arg = e as SmallColorPaletteEventArgs;
            if (arg != null)
            {
                // Previewing a color keeps the stored effect, then puts the partner's preview back
                // to its stored values.
                SetPreview(arg.ColorIndex, this.EffectValue);
                ResetPatternPreview();
            }
        }
        protected void valueCell_EffectPreview(object sender, System.EventArgs e)
        {
            SmallFillEffectEventArgs arg = e as SmallFillEffectEventArgs;
            if (arg != null)
            {
                this.SetPreview(ColorValue, arg.FillEffectIndex);
                ResetPatternPreview();
            }
        }
        private void valueCell_PatternPreview(object sender, EventArgs e)
        {
            ColorPatternEventArgs arg = e as ColorPatternEventArgs;
            // A foreground element takes the pattern's ForeColor and gives BackColor to its
            // partner; a background element does the reverse. Each side keeps its stored effect.
            if (arg != null && PatternPair != null && PatternMode != PropertyGridCell_Color.ColorPatternMode.Pattern_NoUse)
            {
                if (PatternMode == PropertyGridCell_Color.ColorPatternMode.Pattern_Foreground)
                {
                    this.SetPreview(arg.pattern.ForeColor, EffectValue);
                    PatternPair.SetPreview(arg.pattern.BackColor, PatternPair.EffectValue);
                }
                else
                {
                    PatternPair.SetPreview(arg.pattern.ForeColor, PatternPair.EffectValue);
                    this.SetPreview(arg.pattern.BackColor, EffectValue);
                }
            }
        }
        protected void valueCell_PullDownClosed(object sender, System.EventArgs e)
        {
            // Closing the drop-down undoes any preview on both this element and its partner.
            ResetPreview(true);     //!< ペアも戻す
        }

        /// @brief	プレビューをする
        /// @param	color    プレビューする色
        /// @param	effect    プレビューする色効果
        public void SetPreview(int color, int effect)
        {
            // The color preview is sent with DispID even when it is zero; the effect preview is
            // sent only for a nonzero DispID_Effect.
            if (ObjDef != null)
            {
                ObjDef.ColorAndEffectPreview(DispID, Index, color);
                if (DispID_Effect > 0)
                {
                    ObjDef.ColorAndEffectPreview(DispID_Effect, Index, effect);
                }
            }
        }

        /// @brief	プレビューを終了する
        public void ResetPreview(bool isResetPair = true)
        {
            // A preview is ended by previewing the stored values again.
            SetPreview(ColorValue, EffectValue);
            if (isResetPair)
            {
                ResetPatternPreview();
            }
        }
        protected void ResetPatternPreview()
        {
            // This acts only when the element is paired and has a pattern mode.
            if (PatternPair != null && PatternMode != PropertyGridCell_Color.ColorPatternMode.Pattern_NoUse)
            {
                PatternPair.ResetPreview(false); //!< ループするのでペアは変更をしない
            }
        }

        protected void valueCell_OnValueChanged(object sender, EventArgs e)
        {
            PropertyGridCell_Color cell = sender as PropertyGridCell_Color;
            if (cell != null)
            {
                // The value is saved only when it changed or Indeterminate is set, so picking the
                // value already shown still writes it.
                if (Indeterminate || ColorValue != cell.ColorValue || EffectValue != cell.EffectValue)
                {
                    ColorValue = cell.ColorValue;
                    EffectValue = cell.EffectValue;
                    SaveElementValue();
                }
            }
        }
        /// @brief	オブジェクトに値を保存する
        public override void SaveElementValue()
        {
            // The color and effect are written before the base class saves.
            SaveColor();
            base.SaveElementValue();
        }

        /// @brief	オブジェクトからText用のValueを取得する
        /// @param	obj    オブジェクト定義
        /// @retval	Text用のValue
        protected override string GetValueTextFromObj(ObjDefine obj)
        {
            // For example, a stored index of 12 gives "12", and 255 gives "No Fill".
            int col = GetColor(obj);
            if (col != 255)
            {
                return col.ToString();
            }
            //!< 255なら"No Fill"
            return "No Fill";
        }

        /// @brief	ペア用色の設定を行う
        /// @param	fore    前景色
        /// @param	back    背景色
        /// @param	patternType    パターンタイプ
        public static void SetPatternPair(PropertyElement_Color fore, PropertyElement_Color back, ColorPatternType patternType = ColorPatternType.NONE)
        {
            // The link is mutual: each element gets the other as its partner, fore becomes
            // Pattern_Foreground, back becomes Pattern_Background, and both get the same type. Any
            // earlier partner of either element is not unlinked.
            fore.PatternMode = PropertyGridCell_Color.ColorPatternMode.Pattern_Foreground;
            fore.PatternPair = back;
            fore.PatternType = patternType;

            back.PatternMode = PropertyGridCell_Color.ColorPatternMode.Pattern_Background;
            back.PatternPair = fore;
            back.PatternType = patternType;
        }
        /// @brief	ペア用色の設定を解除する
        /// @param	fore    前景色
        /// @param	back    背景色
        public static void ResetPatternPair(PropertyElement_Color fore, PropertyElement_Color back)
        {
            // Both sides lose their partner and pattern mode; PatternType keeps its last value.
            fore.PatternMode = PropertyGridCell_Color.ColorPatternMode.Pattern_NoUse;
            fore.PatternPair = null;

            back.PatternMode = PropertyGridCell_Color.ColorPatternMode.Pattern_NoUse;
            back.PatternPair = null;
        }

        /// @brief	パターンテキストを取得し、設定する
        protected bool IsPatternTextReplace
        {
            get
            {
                return _IsPatternTextReplace;
            }
            set
            {
                _IsPatternTextReplace = value;
            }
        }
        protected string PatternForeText { get; set; }
        protected string PatternBackText { get; set; }

        /// @brief	パターンテキストを設定する
        /// @param	foreText    前景色
        /// @param	backText    背景色
        public void SetPatternText(string foreText, string backText)
        {
            // Once set, the flag stays true; nothing in this class clears it.
            IsPatternTextReplace = true;
            PatternForeText = foreText;
            PatternBackText = backText;
        }
        /// @brief	値の比較を行う
        /// @param	element    比べる相手
        /// @retval	値が同じかどうか
        public override bool IsEqualValue(PropertyElement element)
        {
            PropertyElement_Color checkParam = element as PropertyElement_Color;
            // Compares the in-memory values of the two elements, not the values stored on objects.
            return (checkParam != null && ColorValue == checkParam.ColorValue && EffectValue == checkParam.EffectValue);
        }

        /// @brief	要素からプロパティを設定する
        /// @param	element    プロパティ要素
        /// @param	isSave    保存を行うのか
        public override void SetValueFromElement(PropertyElement element, bool isSave)
        {
            PropertyElement_Color copyParam = element as PropertyElement_Color;
            if (copyParam != null)
            {
                // Values are copied through the setters, which redraw the icon. The base call runs
                // even when the element is of another type.
                ColorValue = copyParam.ColorValue;
                EffectValue = copyParam.EffectValue;
                if (isSave)
                {
                    SaveElementValue();
                }
            }
            base.SetValueFromElement(element, isSave);
        }

        /// @brief	定義が同一か判別する
        /// @param	target    比べる対象
        /// @retval	定義が同一か
        public override bool IsSameDefine(PropertyElement target)
        {
            PropertyElement_Color element = target as PropertyElement_Color;
            if (element != null)
            {
                // A different effect DispID or NoFill flag makes the definitions different;
                // otherwise the base class decides.
                if (DispID_Effect != element.DispID_Effect || UseNoFill != element.UseNoFill)
                {
                    return false;
                }
            }
            return base.IsSameDefine(target);
        }
        /// @brief	比較文字列要素を設定する
        /// @param	result    入れる配列
        /// @param	defineNum    何番目に入れるか
        protected override void SetDefineStringList(List<string> result, int defineNum)
        {
            // Overwrites entries 2, 4 and 5 of the list the base class filled in; entry 4 changes
            // only when effects are used, and entry 5 only when NoFill is on.
            base.SetDefineStringList(result, defineNum);
            result[2] = "Color";
            if (UseFillEffect)
            {
                result[4] = "FillEffect:" + PrintFormat.Format_Boolean_TrueFalse(DispID_Effect != 0);
            }
            if (UseNoFill)
            {
                result[5] = "NoFill:" + PrintFormat.Format_Boolean_TrueFalse(UseNoFill);
            }
        }
        protected override string GetDispIDName()
        {
            // For example, with Index 0 this gives "colorName/effectName", and with Index 2 it
            // gives "colorName, 2/effectName, 2".
            if (DispID_Effect != 0)
            {
                string indexString = (Index == 0) ? "" : ", " + Index;
                return ConstValue.GetDispIDName(DispID) + indexString
                    + "/" + ConstValue.GetDispIDName(DispID_Effect) + indexString;
            }
            return base.GetDispIDName();
        }
    }
}
