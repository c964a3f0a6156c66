/*
 * Works out how one property-grid cell is painted: its foreground and background colours, its font
 * decorations, and the sub-rectangles for icons, check box, button, text, link and on/off toggles.
 * Colours and boolean drawing flags come from one static dictionary shared by every instance. That
 * dictionary is built lazily on the first GetColor or GetFlag call, from a common set of values
 * plus one pattern chosen by the static typeKey (ADCReq2 as shown). Callers create an instance and
 * call Init with the cell, its bounds and its selection state. Init stores those, reads three
 * flags, then runs InitColorAndDecoration and then InitDrawingRegions; both read GridCell, so it
 * must be assigned first. The painting code reads the results back as plain properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Manage_PropertyList;
using System.Drawing;

namespace Manage_PropertyList
{
    #region PaintGridCellStruct / PaintGridCellStruct

    /// <summary>　描画セル情報
    /// 　PropertyGridDraw のInitでセルの表現形態を持つクラス
    /// </summary>
    public class PaintGridCellStruct
    {
        // type は、 enum TypeKeys { Colorful, Mono, VS2010, ADCReq1, ADCReq2 。 }
        protected static TypeKeys typeKey = TypeKeys.ADCReq2;

        #region Protected Values : Color and Decoration Dictionary

        /// <summary>
        /// Shared by every instance and every pattern. It stays null until the first GetColor or
        /// GetFlag call builds it. The accessors do not rebuild it afterwards, so the pattern
        /// chosen on that first call stays for the life of the process.
        /// </summary>
        protected static ColorAndDecorationDictionary _ColorAndDecorationDict = null;

        /// <summary>　カラー／装飾　鍵束
        /// 　セルの色と装飾の鍵束
        /// </summary>
        protected enum ColorKeys
        {
            // 標準
            DefaultFore
            , DefaultBack

            // 選択セル
            , SelectedFore
            , SelectedBack

            // 状態セル
            , DisableFore
            , ErrorFore
            , ReadonlyBack
            , FilterBack
            , LockOnFore
            , LockOnBack
            , ChangeFore

            // リンクセル
            , LinkFore

            // 親行セル
            , ParentFore1, ParentFore2, ParentFore3, ParentBack1, ParentBack2, ParentBack3

            // 名称セル
            , NameCell1, NameCell2, NameCell3, NameCell4

            // その他
            , PointupBackEnable, PointupBackDisable
            , FrozenNameBack
            , EditModePushedOnBack, EditModePushedOffBack, EditModeNoPushedBack
        }

        /// <summary>
        /// Boolean drawing options read by Init and InitColorAndDecoration. When a key is absent,
        /// GetFlag returns the caller's default, which is the instance's current property value.
        /// </summary>
        protected enum FlagKeys
        {
            IsSelectGradient
            , IsGroupParentBorder
            , IsLeftOffsetFill
            , IsGroupValueCellFill
            , IsButtonDraw_SelectedOnly
        }

        /// <summary>
        /// 辞書クラス
        /// </summary>
        protected class ColorAndDecorationDictionary
        {
            /// <summary>
            /// Last write wins, which lets a pattern method overwrite the common values that
            /// InitColorPatternDict stored before it.
            /// </summary>
            protected Dictionary<FlagKeys, bool> FlagDictionary = new Dictionary<FlagKeys, bool>();
            protected Dictionary<ColorKeys, Color> ColorDictionary = new Dictionary<ColorKeys, Color>();

            public ColorAndDecorationDictionary()
            {
            }

            public bool IsContainsFlag(FlagKeys key)
            {
                return FlagDictionary.ContainsKey(key);
            }

            public bool IsContainsColor(ColorKeys key)
            {
                return ColorDictionary.ContainsKey(key);
            }

            /// <summary>
            /// Returns the stored flag, or defaultValue when the key was never set. For example, no
            /// initializer in this class sets IsGroupValueCellFill, so the caller's default comes
            /// back for it.
            /// </summary>
            public bool GetFlag(FlagKeys key, bool defaultValue)
            {
                if (this.IsContainsFlag(key))
                {
                    return FlagDictionary[key];
                }
                return defaultValue;
            }

            /// <summary>
            /// Unlike GetFlag there is no caller default: a key that was never set yields
            /// Color.White. The PointupBack keys are set only by Colorful (and by Mono through it),
            /// and they are read only when typeKey is Colorful.
            /// </summary>
            public Color GetColor(ColorKeys key)
            {
                if (this.IsContainsColor(key))
                {
                    return ColorDictionary[key];
                }
                return Color.White;
            }

            /// <summary>
            /// Inserts or overwrites, so setting the same key twice keeps only the second value.
            /// </summary>
            public void SetFlag(FlagKeys key, bool value)
            {
                if (this.IsContainsFlag(key))
                {
                    FlagDictionary[key] = value;
                }
                else
                {
                    FlagDictionary.Add(key, value);
                }
            }

            /// <summary>
            /// Same insert-or-overwrite rule as SetFlag.
            /// </summary>
            public void SetColor(ColorKeys key, Color value)
            {
                if (this.IsContainsColor(key))
                {
                    ColorDictionary[key] = value;
                }
                else
                {
                    ColorDictionary.Add(key, value);
                }
            }
        }
        #endregion

        #region Protected Values : Init Color Pattern Dictionary

        /// <summary>
        /// Selects which pattern initializer InitColorPatternDict runs after the common values. The
        /// accessors here only ever pass the static typeKey field.
        /// </summary>
        protected enum TypeKeys
        {
            // Type Pattern
            Colorful
            , Mono
            , VS2010
            , ADCReq1
            , ADCReq2
        }

        /// <summary>　色設定辞書化
        /// 　初期化メソッド : 色設定セット
        /// </summary>
        protected static void InitColorPatternDict(TypeKeys typeKey)
        {
            // 新規インスタンス生成
            _ColorAndDecorationDict = new ColorAndDecorationDictionary();

            // 共通情報登録
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsSelectGradient, true);           // グラデーション-true/fill-false
            // Common values come first, so each pattern method only needs to overwrite what
            // differs; a key a pattern leaves alone keeps the common value.
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsGroupParentBorder, true);
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsLeftOffsetFill, false);

            // No name-cell, PointupBack or ParentBack colours are set here. Those come only from
            // the pattern methods, so any of them a pattern skips reads as White.
            _ColorAndDecorationDict.SetColor(ColorKeys.DefaultFore, Color.Black);
            _ColorAndDecorationDict.SetColor(ColorKeys.DefaultBack, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.FrozenNameBack, Color.White);

            _ColorAndDecorationDict.SetColor(ColorKeys.SelectedFore, Color.Black);
            _ColorAndDecorationDict.SetColor(ColorKeys.SelectedBack, Color.DodgerBlue);

            _ColorAndDecorationDict.SetColor(ColorKeys.DisableFore, Color.Gray);
            _ColorAndDecorationDict.SetColor(ColorKeys.ErrorFore, Color.Red);
            _ColorAndDecorationDict.SetColor(ColorKeys.ReadonlyBack, Color.Gainsboro);
            _ColorAndDecorationDict.SetColor(ColorKeys.ChangeFore, Color.Blue);
            _ColorAndDecorationDict.SetColor(ColorKeys.LockOnFore, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.LockOnBack, Color.Red);
            _ColorAndDecorationDict.SetColor(ColorKeys.FilterBack, Color.Gold);

            _ColorAndDecorationDict.SetColor(ColorKeys.LinkFore, Color.Blue);

            _ColorAndDecorationDict.SetColor(ColorKeys.ParentFore1, Color.Black);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentFore2, Color.Black);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentFore3, Color.Black);

            _ColorAndDecorationDict.SetColor(ColorKeys.EditModePushedOnBack, Color.LightGreen);
            _ColorAndDecorationDict.SetColor(ColorKeys.EditModePushedOffBack, Color.Red);
            _ColorAndDecorationDict.SetColor(ColorKeys.EditModeNoPushedBack, SystemColors.Control);

            // パターン登録
            switch (typeKey)
            {
                case TypeKeys.Colorful:
                    InitColorPatternDict_Colorful();
                    break;
                case TypeKeys.Mono:
                    InitColorPatternDict_Mono();
                    break;
                case TypeKeys.VS2010:
                    InitColorPatternDict_VS2010();
                    break;
                case TypeKeys.ADCReq1:
                    InitColorPatternDict_ADCReq1();
                    break;
                case TypeKeys.ADCReq2:
                    InitColorPatternDict_ADCReq2();
                    break;
                // Any other value leaves only the common entries, so the pattern-only keys read as
                // White.
                default:
                    break;
            }
            return;
        }

        /// <summary>
        /// 色設定辞書化
        /// 　初期化メソッド : 色設定セット、Colorful
        /// </summary>
        protected static void InitColorPatternDict_Colorful()
        {
            // Only this method sets the PointupBack colours. Mono gets them too because it runs
            // this method first.
            _ColorAndDecorationDict.SetColor(ColorKeys.PointupBackEnable, Color.DarkTurquoise);
            _ColorAndDecorationDict.SetColor(ColorKeys.PointupBackDisable, Color.PowderBlue);

            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack1, Color.LightSkyBlue);
            // The middle parent depth gets the per-channel average of its neighbours. LightSkyBlue
            // (135,206,250) and LightSteelBlue (176,196,222) give (155,201,236), because 311/2
            // truncates to 155.
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack2, GetHalfColor(Color.LightSkyBlue, Color.LightSteelBlue));
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack3, Color.LightSteelBlue);

            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell1, Color.LightGreen);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell2, Color.AliceBlue);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell3, GetHalfColor(Color.AliceBlue, Color.Lavender));
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell4, Color.Lavender);
        }

        /// <summary>
        /// 色設定辞書化
        /// 　初期化メソッド : 色設定セット、Mono
        /// </summary>
        protected static void InitColorPatternDict_Mono()
        {
            // Mono starts from the full Colorful set, then replaces each listed key with a grey of
            // the same HSL lightness. Foreground colours and the PointupBack colours are not
            // converted.
            InitColorPatternDict_Colorful();

            // DefaultBack is White with lightness 1.0, so it stays (255,255,255).
            SetMonoColor(ColorKeys.DefaultBack);
            SetMonoColor(ColorKeys.SelectedBack);

            SetMonoColor(ColorKeys.ParentBack1);
            SetMonoColor(ColorKeys.ParentBack2);
            SetMonoColor(ColorKeys.ParentBack3);

            SetMonoColor(ColorKeys.NameCell1);
            SetMonoColor(ColorKeys.NameCell2);
            SetMonoColor(ColorKeys.NameCell3);
            SetMonoColor(ColorKeys.NameCell4);
        }

        /// <summary>
        /// 色設定辞書化
        /// 　初期化メソッド : 色設定セット、VS2010
        /// </summary>
        protected static void InitColorPatternDict_VS2010()
        {
            // VS2010 switches selection to a flat fill, drops the group parent border and turns on
            // the left offset strip, overriding the common flags.
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsSelectGradient, false);          // グラデーション-true/fill-false
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsGroupParentBorder, false);
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsLeftOffsetFill, true);

            _ColorAndDecorationDict.SetColor(ColorKeys.SelectedFore, Color.White);

            // All three parent depths share one light grey, so parent row backgrounds no longer
            // show depth.
            Color gColor = Color.FromArgb(240, 240, 240);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack1, gColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack2, gColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack3, gColor);

            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell1, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell2, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell3, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell4, Color.White);

            // Parent name text uses a blue-grey here instead of the common black.
            // InitColorAndDecoration reads only ParentFore1, at every depth.
            Color pColor = Color.FromArgb(168, 179, 225);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentFore1, pColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentFore2, pColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentFore3, pColor);
        }

        /// <summary>
        /// 色設定辞書化
        /// 　初期化メソッド : 色設定セット、ADCReq1
        /// </summary>
        protected static void InitColorPatternDict_ADCReq1()
        {
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsSelectGradient, false);          // グラデーション-true/fill-false
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsGroupParentBorder, false);
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsLeftOffsetFill, true);

            _ColorAndDecorationDict.SetColor(ColorKeys.SelectedFore, Color.White);

            // Same layout as VS2010, but with a darker grey for parent rows and the common black
            // for parent text.
            Color gColor = Color.FromArgb(192, 192, 192);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack1, gColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack2, gColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack3, gColor);

            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell1, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell2, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell3, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell4, Color.White);
        }

        /// <summary>
        /// 色設定辞書化
        /// 　初期化メソッド : 色設定セット、ADCReq2
        /// </summary>
        protected static void InitColorPatternDict_ADCReq2()
        {
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsSelectGradient, false);          // グラデーション-true/fill-false
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsGroupParentBorder, false);
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsLeftOffsetFill, true);
            // Only this pattern sets this flag. False makes InitDrawingRegions place the
            // Button/PullDown button on unselected cells too, replacing the constructor's true.
            _ColorAndDecorationDict.SetFlag(FlagKeys.IsButtonDraw_SelectedOnly, false);

            _ColorAndDecorationDict.SetColor(ColorKeys.SelectedFore, Color.White);

            Color bgColor = Color.FromArgb(240, 240, 240);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack1, bgColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack2, bgColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.ParentBack3, bgColor);

            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell1, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell2, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell3, Color.White);
            _ColorAndDecorationDict.SetColor(ColorKeys.NameCell4, Color.White);

            // Frozen name cells and the pushed-on edit-mode background blend into the parent-row
            // grey. EditModePushedOffBack keeps the common red.
            _ColorAndDecorationDict.SetColor(ColorKeys.FrozenNameBack, bgColor);
            _ColorAndDecorationDict.SetColor(ColorKeys.EditModePushedOnBack, bgColor);
        }
        /// <summary>
        /// 降順モノ化
        /// </summary>
        protected static void SetMonoColor(ColorKeys key)
        {
            // Does nothing while the dictionary is unbuilt, so it must run after
            // InitColorPatternDict creates it, as it does when called from the Mono initializer.
            if (_ColorAndDecorationDict != null)
            {
                // GetColor returns White for a missing key, so an unset key is stored back as
                // (255,255,255).
                _ColorAndDecorationDict.SetColor(key, GetGrayScaleColor(_ColorAndDecorationDict.GetColor(key)));
            }
        }
        #endregion

        #region Protected Values : Color and Decoration Accessor

        /// <summary>
        /// 取得プロパティ : 色
        /// </summary>
        protected static Color GetColor(TypeKeys typeKey, ColorKeys colorKey)
        {
            // Lazy build: the typeKey argument matters only on the first call. Once the dictionary
            // exists, a different typeKey here has no effect.
            if (_ColorAndDecorationDict == null)
            {
                InitColorPatternDict(typeKey);
            }
            return _ColorAndDecorationDict.GetColor(colorKey);
        }

        /// <summary>
        /// 取得プロパティ : Flags
        /// </summary>
        protected static bool GetFlag(TypeKeys typeKey, FlagKeys flagKey, bool defaultValue)
        {
            // Same lazy build as GetColor, so whichever accessor runs first decides the pattern.
            if (_ColorAndDecorationDict == null)
            {
                InitColorPatternDict(typeKey);
            }
            return _ColorAndDecorationDict.GetFlag(flagKey, defaultValue);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// These instance defaults are also the fallbacks passed to GetFlag during Init. Changing
        /// one therefore matters only for flags the dictionary does not hold.
        /// </summary>
        public PaintGridCellStruct()
        {
            IsSelected = false;
            IsBoldFont = false;
            IsUnderlineFont = false;
            IsTopGroupRow = false;
            IsSelectedGradient = false;
            IsLeftOffsetFill = false;
            IsGroupValueCellFill = true;
            // True limits the Button/PullDown button to selected cells. The ADCReq2 pattern
            // replaces it with false during Init.
            IsButtonDraw_SelectedOnly = true;
            IconRectList = new List<Rectangle>();
        }

        #endregion

        #region Public Values : Common

        /// <summary>
        /// Must be set, normally through Init, before the computed properties below are read,
        /// because they dereference it directly.
        /// </summary>
        public PropertyGridCell GridCell { get; set; }

        #endregion

        #region Public Values : Adjust Style

        /// <summary>セル矩形
        /// </summary>
        public Rectangle CellBounds { get; set; }

        /// <summary>選択フラグ
        /// </summary>
        public bool IsSelected { get; set; }

        #endregion

        #region Public Values : Decoration

        public bool IsBoldFont { get; set; }

        public bool IsUnderlineFont { get; set; }

        public bool IsTopGroupRow { get; set; }

        /// <summary>
        /// True only for a selected name cell whose row has no children. Such a cell takes the
        /// SelectedFore/SelectedBack pair ahead of every other background rule.
        /// </summary>
        public bool IsSelectedNormalName { get { return (IsSelected && GridCell.IsNameCell && HasChildren == false); } }

        /// <summary>
        /// False when the row or its element is null, so such cells are handled as rows without
        /// children.
        /// </summary>
        public bool HasChildren { get { return (GridCell.Row != null) && (GridCell.Row.Element != null) && (GridCell.Row.Element.HasChildren); } }

        /// <summary>
        /// False when the cell has no grid. Unlike IsLocked, it also covers name cells.
        /// </summary>
        public bool IsReadOnly { get { return ((GridCell.Grid != null) && (GridCell.Grid.IsReadOnly)) ? true : false; } }

        public bool IsSelectedGradient { get; set; }
        public bool IsGroupParentBorder { get; set; }
        public bool IsLeftOffsetFill { get; set; }
        public bool IsLocked { get; set; }
        public bool IsGroupValueCellFill { get; set; }
        public bool IsButtonDraw_SelectedOnly { get; set; }

        #endregion

        #region Public Values : Color Reference

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        /// <summary>
        /// Uses the ParentBack1 colour, so the left strip matches the top-level parent row
        /// background of the active pattern.
        /// </summary>
        public Color LeftOffsetColor { get { return GetColor(typeKey, ColorKeys.ParentBack1); } }

        public Color EditModePushedOnColor { get { return GetColor(typeKey, ColorKeys.EditModePushedOnBack); } }
        public Color EditModePushedOffColor { get { return GetColor(typeKey, ColorKeys.EditModePushedOffBack); } }
        public Color EditModeNoPushedColor { get { return GetColor(typeKey, ColorKeys.EditModeNoPushedBack); } }

        #endregion

        #region Public Values : Area - Origin

        /// <summary>
        /// アイコン矩形リスト
        /// </summary>
        public List<Rectangle> IconRectList { get; set; }

        /// <summary>チェック矩形
        /// 　選択チェックのエリア
        /// 　GridEditType.CheckBoxの時のみ
        /// </summary>
        public Rectangle CheckRect { get; set; }

        /// <summary>ボタン矩形
        /// 　ボタンエリア
        /// 　GridEditType.WideButtonの時は全体
        /// 　GridEditType.WideButton以外でIsSelectedがtrueの時のみ
        /// </summary>
        public Rectangle ButtonRect { get; set; }

        /// <summary>テキスト矩形
        /// 　文字列描画エリア
        /// </summary>
        public RectangleF TextRect { get; set; }

        /// <summary>エラーアイコン矩形
        /// 　エラーアイコン描画エリア
        /// </summary>
        public Rectangle ErrorIconRect { get; set; }

        /// <summary> On Toggle
        /// </summary>
        public Rectangle OnToggleRect { get; set; }

        /// <summary> Off Toggle
        /// </summary>
        public Rectangle OffToggleRect { get; set; }

        /// <summary> 左オフセット塗りつぶし矩形
        /// 　セル階層ごとに幅を持つ固定描画矩形
        /// </summary>
        public Rectangle LeftOffsetRect { get; set; }

        /// <summary>リンク矩形
        /// </summary>
        public Rectangle LinkRect { get; set; }

        #endregion

        #region Public Values : Area - Utility

        /// <summary>左オフセット固定値
        /// 　OffsetDepth　がゼロでも適用される矩形幅
        /// </summary>
        public static int LeftOffset { get { return InitLeftOffset + OffsetBase - 2; } }

        /// <summary>
        /// With OffsetBase 16, LeftOffset becomes 4 + 16 - 2 = 18 pixels. Every cell's content also
        /// starts InitLeftOffset pixels inside its bounds.
        /// </summary>
        protected static int InitLeftOffset { get { return 4; } }

        /// <summary>
        /// Width added per level of GridCell.OffsetDepth; for example, depth 2 shifts content right
        /// by 32 pixels.
        /// </summary>
        protected static int OffsetBase { get { return 16; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Meant for a freshly constructed instance. The flag reads start from the current property
        /// values and IconRectList is only appended to, so a second Init on the same object starts
        /// from whatever the first one left.
        /// </summary>
        public void Init(PropertyGridCell gridCell, Rectangle cellBounds, bool isSelected)
        {
            // Assigned before any dictionary or layout work, because both later steps read
            // GridCell, CellBounds and IsSelected.
            this.GridCell = gridCell;
            this.CellBounds = cellBounds;
            this.IsSelected = isSelected;

            /* フレームワーク準備
             */
            // from dict
            IsLeftOffsetFill = GetFlag(typeKey, FlagKeys.IsLeftOffsetFill, IsLeftOffsetFill);
            // No pattern here sets IsGroupValueCellFill, so it keeps the constructor's true unless
            // it is changed before Init.
            IsGroupValueCellFill = GetFlag(typeKey, FlagKeys.IsGroupValueCellFill, IsGroupValueCellFill);
            IsButtonDraw_SelectedOnly = GetFlag(typeKey, FlagKeys.IsButtonDraw_SelectedOnly, IsButtonDraw_SelectedOnly);

            // Colors and making
            InitColorAndDecoration();

            // Drawing Area
            InitDrawingRegions();
        }
        #endregion

        #region Protected Methods

        protected static Color GetHalfColor(Color colorA, Color colorB)
        {
            // Averages each channel with integer division, so odd sums round down. Alpha is not
            // taken from the inputs and comes out opaque.
            return Color.FromArgb((colorA.R + colorB.R) / 2, (colorA.G + colorB.G) / 2, (colorA.B + colorB.B) / 2);
        }

        protected static Color GetGrayScaleColor(Color color)
        {
            // GetBrightness is HSL lightness, (max+min)/2 of the channels scaled to 0..1. For
            // example, LightGreen (144,238,144) gives 382/510 ≈ 0.749, which becomes a grey of
            // 191.
            float brightness = color.GetBrightness();
            Int32 gray = Convert.ToInt32((float)(brightness * 255f));
            // Clamping keeps the value inside the 0..255 range that Color.FromArgb accepts.
            if (gray < 0) gray = 0;
            if (gray > 255) gray = 255;
            return Color.FromArgb(gray, gray, gray);
        }

        /// <summary>
        /// 色と装飾
        /// </summary>
        protected void InitColorAndDecoration()
        {
            /*------------------
             * 初期はデフォレット
             */
            ForeColor = GetColor(typeKey, ColorKeys.DefaultFore);
            // Defaults first. Each block below may overwrite ForeColor, BackColor or the font
            // flags, so a later block wins over an earlier one.
            BackColor = GetColor(typeKey, ColorKeys.DefaultBack);

            /*---------
             * 表現補正
             */
            // from dict
            IsSelectedGradient = GetFlag(typeKey, FlagKeys.IsSelectGradient, IsSelectedGradient);
            // The common block of InitColorPatternDict sets both of these flags, so the dictionary
            // value is used rather than the fallback.
            IsGroupParentBorder = GetFlag(typeKey, FlagKeys.IsGroupParentBorder, IsGroupParentBorder);

            /*-------------
             * GridCell尊重
             */
            if (IsSelectedNormalName)
            {
                // 選択時、小見出しの特別色
                ForeColor = GetColor(typeKey, ColorKeys.SelectedFore);
                // The branches below are skipped for this cell. Later blocks such as error,
                // change, lock and filter can still override these colours.
                BackColor = GetColor(typeKey, ColorKeys.SelectedBack);
            }
            else if ((GridCell.IsPointUp_Background == true) && (typeKey == TypeKeys.Colorful))
            {
                // Pointup Is Drawed on child row only Type-Colorful
                if (GridCell.IsEnable)
                {
                    // Point-up highlighting applies only when typeKey equals Colorful, so Mono
                    // does not qualify. It picks a stronger or paler tint according to the enable
                    // state.
                    BackColor = GetColor(typeKey, ColorKeys.PointupBackEnable);
                }
                else
                {
                    BackColor = GetColor(typeKey, ColorKeys.PointupBackDisable);
                }
            }
            else if ((GridCell.Row != null) && (GridCell.Row.Element != null))
            {
                // Parent rows: name cells become bold, and name and value cells both take the
                // depth colour unless the combo exception below applies.
                if (this.HasChildren)
                {
                    // 小見出しの色
                    bool isEnable = true;
                    if (GridCell.IsNameCell)
                    {
                        IsBoldFont = true;
                    }
                    else if ((IsGroupValueCellFill == false) && (this.GridCell is PropertyGridCell_Combo))
                    {
                        // 値セルを塗らない設定ではコンボの値セルは塗らない
                        isEnable = false;
                    }

                    // isEnable is false only for a combo value cell when IsGroupValueCellFill is
                    // off, which leaves that cell on the default colours.
                    if (isEnable)
                    {
                        // Depth 0 marks the top group row and uses ParentBack1. Depth 1 uses
                        // ParentBack2. Depth 2 and any other value, including negatives, use
                        // ParentBack3.
                        switch (GridCell.Row.ParentDepth)
                        {
                            case 0:
                                IsTopGroupRow = true;
                                if (GridCell.IsNameCell)
                                {
                                    ForeColor = GetColor(typeKey, ColorKeys.ParentFore1);
                                }
                                BackColor = GetColor(typeKey, ColorKeys.ParentBack1);
                                break;
                            case 1:
                                if (GridCell.IsNameCell)
                                {
                                    ForeColor = GetColor(typeKey, ColorKeys.ParentFore1);
                                }
                                BackColor = GetColor(typeKey, ColorKeys.ParentBack2);
                                break;
                            case 2:
                            default:
                                if (GridCell.IsNameCell)
                                {
                                    ForeColor = GetColor(typeKey, ColorKeys.ParentFore1);
                                }
                                BackColor = GetColor(typeKey, ColorKeys.ParentBack3);
                                break;
                        }
                    }
                }
                else
                {
                    // 子行の階層色
                    if(GridCell.IsNameCell)
                    {
                        // Child name cells are tinted by row depth plus the grid's
                        // ParentDepthOffset. For example, depth 1 with offset 1 gives 2 and
                        // NameCell3, while 3 or more, or a negative sum, gives NameCell4. Value
                        // cells of child rows keep DefaultBack here.
                        switch ((GridCell.Row.ParentDepth + GridCell.Grid.ParentDepthOffset))
                        {
                            case 0:
                                BackColor = GetColor(typeKey, ColorKeys.NameCell1);
                                break;
                            case 1:
                                BackColor = GetColor(typeKey, ColorKeys.NameCell2);
                                break;
                            case 2:
                                BackColor = GetColor(typeKey, ColorKeys.NameCell3);
                                break;
                            case 3:
                            default:
                                BackColor = GetColor(typeKey, ColorKeys.NameCell4);
                                break;
                        }

                        // A frozen name cell replaces the depth tint with FrozenNameBack.
                        if(GridCell.IsFrozenCell)
                        {
                            BackColor = GetColor(typeKey, ColorKeys.FrozenNameBack);
                        }
                    }
                }
            }

            /*------------
             * 通知に依る色
             */
            if (!GridCell.IsEnable)
            {
                // A disabled cell gets grey text and skips the error colour. Of the blocks below,
                // only the lock-on step can still replace this ForeColor.
                ForeColor = GetColor(typeKey, ColorKeys.DisableFore);
            }
            else
            {
                // An error makes text red and bold, but a changed value below replaces the red
                // with ChangeFore and keeps the bold.
                if (GridCell.IsShowError)
                {
                    ForeColor = GetColor(typeKey, ColorKeys.ErrorFore);
                    IsBoldFont = true;
                }
            }

            /*-------------------
             * 有効無効と読み取り専用
             */
            IsLocked = (GridCell.Grid != null) && (GridCell.Grid.IsReadOnly) && (!GridCell.IsNameCell) ? true : false;
            // IsLocked holds for value cells of a read-only grid. Only those on rows without
            // children switch to the read-only grey, so parent value cells keep their depth
            // colour.
            if (IsLocked && (HasChildren == false))
            {
                BackColor = GetColor(typeKey, ColorKeys.ReadonlyBack);
            }

            /*---------
             * 通知色
             */
            if (GridCell.IsChangeValue)
            {
                // A changed value is bold even when the cell is disabled, but only an enabled cell
                // gets the change colour.
                IsBoldFont = true;
                if (GridCell.IsEnable)
                {
                    ForeColor = GetColor(typeKey, ColorKeys.ChangeFore);
                }
            }

            // A checked lock cell uses the LockOn pair whatever its enable state, replacing the
            // disabled grey or change colour set above.
            if (GridCell.IsLockCell && GridCell.Checked)
            {
                ForeColor = GetColor(typeKey, ColorKeys.LockOnFore);
                BackColor = GetColor(typeKey, ColorKeys.LockOnBack);
                IsBoldFont = true;
            }

            // Only filter cells that are PropertyGridCell_Combo qualify; any other filter cell is
            // left as it is.
            if (GridCell.IsFilterCell)
            {
                var filterCell = this.GridCell as PropertyGridCell_Combo;
                if (filterCell != null)
                {
                    // The cast unboxes CurrentValue to int. Zero leaves the cell unmarked; any
                    // other value gives bold text and the FilterBack background.
                    var val = (int)filterCell.CurrentValue;
                    if (val != 0)
                    {
                        IsBoldFont = true;
                        BackColor = GetColor(typeKey, ColorKeys.FilterBack);
                    }
                }
            }

            /*-----------------------------
             * Name限定 (上の条件に含まれれない)
             */
            IsUnderlineFont = false;   // デフォルト値

            // The underline was reset just above, so only this block can set it. Link styling
            // applies to name cells only.
            if ((GridCell.IsNameCell) && (GridCell.IsLinkCell))
            {
                // The link colour needs both the cell and the link enabled, while the underline
                // needs only the link enabled. A disabled cell with an enabled link is therefore
                // grey and underlined.
                if ((GridCell.IsEnable) && (GridCell.IsLinkEnable))
                {
                    ForeColor = GetColor(typeKey, ColorKeys.LinkFore);
                }

                if (GridCell.IsLinkEnable)
                {
                    IsUnderlineFont = true;
                }
            }
        }
        #endregion

        #region Protected / Public Methods : Init PaintAreas

        /// <summary>
        /// 描画領域決定
        /// </summary>
        protected void InitDrawingRegions()
        {
            // Layout runs left to right. fromLeft is the next free x, and remainingWidth shrinks
            // as the depth indent, icons and check box are placed; what is left becomes the text
            // area.
            Int32 offsetDepth = GridCell.OffsetDepth;
            PropertyGridCell.GridCellIcon[] icons = GridCell.Icons;
            PropertyGridCell.GridEditType editType = GridCell.EditType;

            // Example: bounds X 100 and width 200 give fromLeft 104 and remainingWidth 196 before
            // any indent.
            Int32 fromLeft = CellBounds.Left + InitLeftOffset;
            Int32 remainingWidth = CellBounds.Width - InitLeftOffset;

            if (offsetDepth > 0)
            {
                if (IsLeftOffsetFill)
                {
                    // The strip starts at x 0, not at the cell's left edge, and is LeftOffset (18)
                    // pixels wide. It is created only for indented cells when the pattern turns
                    // the fill on.
                    LeftOffsetRect = new Rectangle(0, CellBounds.Y, LeftOffset, CellBounds.Height);
                }

                // Continuing the example, OffsetDepth 2 adds 32, giving fromLeft 136 and
                // remainingWidth 164.
                int depthOffsetX = (OffsetBase * offsetDepth);
                remainingWidth -= depthOffsetX;
                fromLeft += depthOffsetX;
            }

            if (icons != null)
            {
                foreach (var icon in icons)
                {
                    if (icon.Icon != null)
                    {
                        var iconWidth = icon.Icon.Width;
                        var iconHeight = icon.Icon.Height;
                        // Each icon is centred vertically; a 16-pixel icon in a 24-pixel cell sits
                        // 4 pixels below the top.
                        int x = fromLeft;

                        remainingWidth -= iconWidth;
                        fromLeft += iconWidth;

                        // Each icon after the first is drawn 3 pixels right of the running
                        // position, but fromLeft advances only by the icon width. Two 16-pixel
                        // icons from 136 start at 136 and 155, leaving fromLeft 168 and
                        // remainingWidth 132.
                        if (IconRectList.Count > 0)
                        {
                            x += 3;
                        }
                        IconRectList.Add(new Rectangle(x, (CellBounds.Y + (CellBounds.Height - iconHeight) / 2), iconWidth, iconHeight));
                    }
                }

                // A 3-pixel gap follows the icons, so 168 becomes 171. The gap is not subtracted
                // from remainingWidth.
                if (IconRectList.Count > 0)
                {
                    fromLeft += 3;
                }
            }

            // A check box takes a fixed 15-pixel column at full cell height.
            if (editType == PropertyGridCell.GridEditType.Checkbox)
            {
                var checkWidth = 15;
                var checkX = fromLeft;

                remainingWidth -= checkWidth;
                fromLeft += checkWidth;

                CheckRect = new Rectangle(checkX, CellBounds.Y, checkWidth, CellBounds.Height);
            }

            // The button is laid out for selected cells, or for every cell when
            // IsButtonDraw_SelectedOnly is false, as under ADCReq2.
            if (IsSelected || (IsButtonDraw_SelectedOnly == false))
            {
                switch (editType)
                {
                    case PropertyGridCell.GridEditType.Button:
                    case PropertyGridCell.GridEditType.PullDown:
                        {
                            var filterOffset = 1;
                            var btnWidth = PropertyGridCell.ButtonWidth;
                            var btnHeight = btnWidth;

                            // A filter cell's button is 2 pixels shorter, and every button sits 1
                            // pixel below the cell top.
                            if (GridCell.IsFilterCell)
                            {
                                btnHeight -= 2;
                            }

                            // The button is anchored to the cell's right edge, so only
                            // remainingWidth shrinks and fromLeft stays where it is.
                            ButtonRect = new Rectangle(CellBounds.X + CellBounds.Width - btnWidth, CellBounds.Y + filterOffset, btnWidth, btnHeight);
                            remainingWidth -= btnWidth;
                        }
                        break;
                    default:
                        break;
                }
            }

            // 残りを文字が使う
            TextRect = new RectangleF(fromLeft, CellBounds.Y, remainingWidth, CellBounds.Height);

            {
                var linkX = fromLeft;
                var linkY = CellBounds.Y;
                // A positive width already on GridCell.LinkRect is kept; otherwise the link spans
                // the same width as the text area.
                var linkWidth = GridCell.LinkRect.Width > 0 ? GridCell.LinkRect.Width : remainingWidth;
                LinkRect = new Rectangle(linkX, linkY, linkWidth, CellBounds.Height);
            }

            /* その他 */
            if (editType == PropertyGridCell.GridEditType.WideButton)
            {
                // The switch above does not handle WideButton, so its button covers the whole
                // remaining text area whether or not the cell is selected.
                ButtonRect = new Rectangle(fromLeft, CellBounds.Y, remainingWidth, CellBounds.Height);
            }

            // The on and off toggles split the remaining width in half and are inset 2 pixels at
            // top and bottom. With remainingWidth 132 each is 66 wide; an odd width leaves one
            // pixel unused.
            OnToggleRect = new Rectangle(fromLeft, CellBounds.Y + 2, (remainingWidth / 2), CellBounds.Height - 4);
            OffToggleRect = new Rectangle(fromLeft + (remainingWidth / 2), CellBounds.Y + 2, (remainingWidth / 2), CellBounds.Height - 4);

        }
            #endregion
    }
    #endregion

}
