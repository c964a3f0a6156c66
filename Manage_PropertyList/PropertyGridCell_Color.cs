/*
 * Provides a grid cell whose pull-down editor stacks three parts in one panel: a color palette, an
 * optional two-color pattern selector and an optional fill-effect selector. The panel, the three
 * selectors, the drop-down and its host are static, so all color cells share one set. Each show
 * reconfigures that set from the opening cell's ColorValue, EffectValue, PatternMode, PatternType
 * and PairColor. OnShowEditControlBefore lays out the panel and attaches this cell's handlers, and
 * dropDown_Closed detaches them, so only the open cell reacts. Selector value events write back
 * into the cell and close the pull-down, while preview events are re-raised as ColorPreview,
 * EffectPreview and PatternPreview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PPGLIB_Managed;
using PPGLIB_CLI;
using MovingLine;

namespace Manage_PropertyList
{
    /// <summary>
    /// 色用のセルです
    /// </summary>
    public class PropertyGridCell_Color : PropertyGridCell
    {
        #region 型/列挙
        /// <summary>
        /// 塗りパターンを使用するかどうか
        /// </summary>
        public enum ColorPatternMode
        {
            /// <summary>
            /// 塗りパターンを使用しない
            /// </summary>
            Pattern_NoUse = 0,

            /// <summary>
            /// 現在設定中の色は前景色
            /// </summary>
            Pattern_Foreground,

            /// <summary>
            /// 現在設定中の色は背景色
            /// </summary>
            Pattern_Background

        }
        #endregion

        #region フィールド

        /// <summary>
        /// ColorValue and EffectValue are assigned straight to the selectors' ColorIndex and
        /// FillEffectIndex properties when the editor opens.
        /// </summary>
        public int ColorValue { get; set; }
        public int EffectValue { get; set; }
        public bool UseFillEffects { get; set; }
        public bool UseNoFill { get; set; }
        /// <summary>
        /// PatternMode says whether ColorValue is the foreground or the background of the two-color
        /// pattern, and PairColor holds the other color. Example: in Pattern_Background with
        /// ColorValue 4 and PairColor 9, the pattern selector is loaded with fore 9 and back 4.
        /// </summary>
        public ColorPatternMode PatternMode { get; set; }
        public ColorPatternType PatternType { get; set; }
        public int PairColor { get; set; }
        /// <summary>
        /// ShowPatternSettingDlg relabels the dialog only when both texts are non-null. If either
        /// one is null, SetLabelText is not called.
        /// </summary>
        public string PatternForeText { get; set; }
        public string PatternBackText { get; set; }

        #endregion

        #region イベント
        /// <summary>
        /// コントロールとポップアップメニューが閉じたときに発生するイベントです。
        /// </summary>
        public event EventHandler PullDownClosed;

        /// <summary>
        /// 色のプレビューが可能な状態になったときに発生するイベントです。
        /// </summary>
        public event EventHandler ColorPreview;

        /// <summary>
        /// 塗りのプレビューが可能な状態になったときに発生するイベントです。
        /// </summary>
        public event EventHandler EffectPreview;

        /// <summary>
        /// 塗りパターンのプレビューが可能な状態になったときに発生するイベントです。
        /// </summary>
        public event EventHandler PatternPreview;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public PropertyGridCell_Color()
        {
            ColorValue = 0;
            EffectValue = 0;
            UseFillEffects = false;
            UseNoFill = false;
            PatternMode = ColorPatternMode.Pattern_NoUse;

            //プルダウンエディタに
            EditType = GridEditType.PullDown;
            PairColor = 0;

            DropDownSizeMode = DropDownSizeModeEnum.Fixed;
            DropDownShowDirection = DropDownShowDirectionEnum.CellOffsetLeft_PullDownLeft;

            PatternForeText = null;
            PatternBackText = null;
        }

        #endregion

        #region 静的メソッド
        /// <summary>
        /// These are shared by all instances. The first cell to open creates them and later cells
        /// reuse them, so per-cell settings must be reapplied in OnShowEditControlBefore rather
        /// than at creation.
        /// </summary>
        protected static UIColorPalette_SmallSelector uiColorSelector;
        protected static UIColorPalette_SmallFillEffects uiEffectSelector;
        protected static UIColorPalette_PatternSelector uiPatternSelector;

        /// <summary>
        /// _stackControl is the panel that stacks the selectors, and _colorPaletteHost wraps it as
        /// the single item of _colorPaletteDropDown.
        /// </summary>
        protected static Panel _stackControl;
        protected static ToolStripDropDown _colorPaletteDropDown;
        protected static ToolStripControlHost _colorPaletteHost;
        #endregion

        #region その他のメソッド


        /// <summary>
        /// Dispose()処理
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }


        /// <summary>
        /// 使用しているコントロールを破棄して、
        /// PropertyGridCell を使用していない状態にします。
        /// </summary>
        protected void DisposeControls()
        {
            // Handlers are detached first so none of this cell's methods remain attached to
            // controls that are about to be disposed. Because the fields are static, this disposes
            // the palette shared by every color cell.
            ResetControlEvents();

            if (uiColorSelector != null)
            {
                uiColorSelector.Dispose();
                uiColorSelector = null;
            }

            if (uiPatternSelector != null)
            {
                uiPatternSelector.Dispose();
                uiPatternSelector = null;
            }

            if (uiEffectSelector != null)
            {
                uiEffectSelector.Dispose();
                uiEffectSelector = null;
            }

            if (_stackControl != null)
            {
                _stackControl.Dispose();
                _stackControl = null;
            }
        }

        /// <summary>
        /// ドロップダウンコントロールを使用する必要がなくなったときに
        /// オーバーライドで提供されているドロップダウンコントロールを解放します。
        /// </summary>
        protected override void ReleaseDropDown()
        {
            //解放しない。(色ボタンより先にこちらが閉じられた状態になり、リソース解放により、色ボタンでプレビュー中に画面描画に失敗することがあるため。)
        }

        /// <summary>
        /// ドロップダウンコンテナを取得します。
        /// </summary>
        public override ToolStripDropDown GetDropDown()
        {
            // The drop-down is built once and then returned unchanged, so its padding and back
            // color come from whichever cell created it first.
            if (_colorPaletteDropDown != null)
            {
                return _colorPaletteDropDown;
            }

            _colorPaletteDropDown = new ToolStripDropDown();
            _colorPaletteDropDown.Margin = new Padding(0, 0, 0, 0);
            // Left and top padding of Offset shift the hosted panel inside the drop-down.
            // SetDropDownSize subtracts the same Offset from the host size to compensate.
            _colorPaletteDropDown.Padding = new Padding(Offset.X, Offset.Y, 0, 0);
            _colorPaletteDropDown.CausesValidation = true;

            // The host is added only when an edit control exists, because GetToolStripControlHost
            // copies EditControl's back color.
            if (EditControl != null)
            {
                _colorPaletteDropDown.BackColor = EditControl.BackColor;
                _colorPaletteDropDown.AutoSize = false;

                ToolStripControlHost host = GetToolStripControlHost();
                _colorPaletteDropDown.Items.Add(host);
            }

            return _colorPaletteDropDown;
        }

        /// <summary>
        /// ドロップダウンコントロールに表示するコントロールの
        /// マージン、パディング等を設定して返します。
        /// </summary>
        protected override ToolStripControlHost GetToolStripControlHost()
        {
            // Wraps the shared panel once, creating the panel first if no cell has done so yet, so
            // every cell gets the same host instance.
            if (_colorPaletteHost == null)
            {
                if (_stackControl == null)
                {
                    InitColorPalette();
                }

                _colorPaletteHost = new ToolStripControlHost(_stackControl);
                _colorPaletteHost.Padding = new Padding(0, 0, 0, 0);
                _colorPaletteHost.Margin = new Padding(0, 0, 0, 0);
                _colorPaletteHost.AutoSize = false;
                _colorPaletteHost.ControlAlign = ContentAlignment.TopLeft;
                _colorPaletteHost.BackColor = EditControl.BackColor;

            }

            return _colorPaletteHost;
        }

        /// <summary>
        /// ドロップダウンコントロールのサイズを調整します。
        /// </summary>
        protected override void SetDropDownSize(ToolStripDropDown dropDown, ToolStripControlHost host, int cellWidth)
        {
            base.SetDropDownSize(dropDown, host, cellWidth);
            // Example: with DropDownWidth 200, DropDownHeight 150 and Offset (4, 2), the host
            // becomes 196 by 148. That fills the area left inside the drop-down's padding.
            _colorPaletteHost.Size = new Size(DropDownWidth - Offset.X, DropDownHeight - Offset.Y);
        }

        /// <summary>
        /// 塗りパターンが変更されたときに発生するイベントです。
        /// </summary>
        public event EventHandler OnPatternChanged;

        /// <summary>
        /// 編集用コントロールを、
        /// オーバーライドで提供された編集コントロールのホストに設定します。
        /// </summary>
        protected override Control GetEditControl()
        {
            // Makes sure the shared panel exists and returns it. The selectors inside are added or
            // removed on each show by OnShowEditControlBefore.
            InitColorPalette();

            return _stackControl;
        }

        /// <summary>
        /// カラーパレットを生成します。
        /// </summary>
        protected void InitColorPalette()
        {
            // The selectors are created here but not added to the panel. Until
            // OnShowEditControlBefore lays them out and sets it again, DropDownMinimumSize is the
            // empty panel's default size.
            if (_stackControl == null)
            {
                _stackControl = new Panel();

                uiColorSelector = new UIColorPalette_SmallSelector();
                uiColorSelector.Margin = new Padding(0);

                uiPatternSelector = new UIColorPalette_PatternSelector();

                uiEffectSelector = new UIColorPalette_SmallFillEffects();
                uiEffectSelector.Margin = new Padding(0);

                DropDownMinimumSize = _stackControl.Size;
            }
        }


        /// <summary>
        /// イベントハンドラを設定します。
        /// </summary>
        protected void SetControlEvents()
        {
            // Called on every show and undone by ResetControlEvents when the drop-down closes.
            // Without that pairing, handlers would pile up on the shared controls and fire once
            // per earlier show, for earlier cells as well.
            if (_colorPaletteDropDown != null)
            {
                _colorPaletteDropDown.Closing += new ToolStripDropDownClosingEventHandler(dropDown_Closing);
                _colorPaletteDropDown.Closed += new ToolStripDropDownClosedEventHandler(dropDown_Closed);
                _colorPaletteDropDown.LostFocus += new EventHandler(dropDown_LostFocus);
            }

            if (_stackControl != null)
            {
                _stackControl.GotFocus += new EventHandler(_stackControl_GotFocus);
            }

            if (uiColorSelector != null)
            {
                uiColorSelector.ValueChanged += new EventHandler(uiColorSelector_ValueChanged);
                uiColorSelector.PreviewChanged += new EventHandler(uiColorSelector_PreviewChanged);
                uiColorSelector.GotFocus += new EventHandler(uiColorSelector_GotFocus);
            }

            if (uiPatternSelector != null)
            {
                uiPatternSelector.ValueChanged += new EventHandler(uiPatternSelector_ValueChanged);
                // The pattern selector calls back through this delegate to open the two-color
                // dialog for this cell. ResetControlEvents sets it back to null.
                uiPatternSelector.ShowPatternSettingDlgExec = new UIColorPalette_PatternSelector.ShowPatternSettingDlgDelegate(ShowPatternSettingDlg);
                uiPatternSelector.PreviewChanged += new EventHandler(uiPatternSelector_PreviewChanged);
            }

            if (uiEffectSelector != null)
            {
                uiEffectSelector.ValueChanged += new EventHandler(uiEffectSelector_ValueChanged);
                uiEffectSelector.PreviewChanged += new EventHandler(uiEffectSelector_PreviewChanged);

                uiEffectSelector.MenuClosed += new EventHandler(uiEffectSelector_MenuClosed);
                uiEffectSelector.GotFocus += new EventHandler(uiEffectSelector_GotFocus);
            }
        }

        /// <summary>
        /// イベントハンドラを解放します。
        /// </summary>
        protected void ResetControlEvents()
        {
            if (_colorPaletteDropDown != null)
            {
                // Removing with a new delegate works because delegate equality compares target and
                // method. Removing a handler that is not attached has no effect, so calling this
                // twice changes nothing.
                _colorPaletteDropDown.Closing -= new ToolStripDropDownClosingEventHandler(dropDown_Closing);
                _colorPaletteDropDown.Closed -= new ToolStripDropDownClosedEventHandler(dropDown_Closed);
                _colorPaletteDropDown.LostFocus -= new EventHandler(dropDown_LostFocus);
            }

            if (_stackControl != null)
            {
                _stackControl.GotFocus -= new EventHandler(_stackControl_GotFocus);
            }

            if (uiColorSelector != null)
            {
                uiColorSelector.ValueChanged -= new EventHandler(uiColorSelector_ValueChanged);
                uiColorSelector.PreviewChanged -= new EventHandler(uiColorSelector_PreviewChanged);
                uiColorSelector.GotFocus -= new EventHandler(uiColorSelector_GotFocus);
            }

            if (uiPatternSelector != null)
            {
                uiPatternSelector.ValueChanged -= new EventHandler(uiPatternSelector_ValueChanged);
                uiPatternSelector.PreviewChanged -= new EventHandler(uiPatternSelector_PreviewChanged);
                uiPatternSelector.ShowPatternSettingDlgExec = null;
            }

            if (uiEffectSelector != null)
            {
                uiEffectSelector.ValueChanged -= new EventHandler(uiEffectSelector_ValueChanged);
                uiEffectSelector.PreviewChanged -= new EventHandler(uiEffectSelector_PreviewChanged);
                uiEffectSelector.MenuClosed -= new EventHandler(uiEffectSelector_MenuClosed);
                uiEffectSelector.GotFocus -= new EventHandler(uiEffectSelector_GotFocus);
            }
        }

        /// <summary>
        /// ドロップダウンを表示する直前に、コントロールの状態を編集して表示に備えます。
        /// </summary>
        protected override void OnShowEditControlBefore()
        {
            // The panel starts at the palette's size. Its height is recomputed further down once
            // the optional selectors have been placed.
            _stackControl.Size = uiColorSelector.Size;

            if (uiColorSelector != null)
            {
                // The palette is refreshed from this cell's values every time because it is shared
                // with other cells that may have left a different selection.
                uiColorSelector.SetPaletteMode(_manageLIB);
                uiColorSelector.ColorIndex = ColorValue;
                uiColorSelector.EnableNoFill = UseNoFill;

                // Control.Contains is true for any descendant, so each selector is added to the
                // panel only once across shows.
                if (!_stackControl.Contains(uiColorSelector))
                {
                    uiColorSelector.Location = new Point(0, 0);
                    _stackControl.Controls.Add(uiColorSelector);
                }
            }

            if (uiPatternSelector != null)
            {
                // The pattern selector appears only when this cell uses a pattern and its row's
                // element has an enabled PatternPair. Otherwise it is removed, since another cell
                // may have left it in the shared panel.
                bool isUsePattern = (PatternMode != ColorPatternMode.Pattern_NoUse && IsPatternPairEnable());
                if (isUsePattern == true)
                {
                    // ColorValue goes to the side named by PatternMode and PairColor to the other.
                    // Example: Pattern_Foreground with ColorValue 3 and PairColor 7 gives fore 3
                    // and back 7, while Pattern_Background gives fore 7 and back 3.
                    int fore = (PatternMode == ColorPatternMode.Pattern_Foreground) ? ColorValue : PairColor;
                    int back = (PatternMode == ColorPatternMode.Pattern_Foreground) ? PairColor : ColorValue;

                    // If PatternType differs from the selector's current type, the selector is
                    // cleared before the new pattern is loaded.
                    if (uiPatternSelector.PatternType != PatternType)
                    {
                        uiPatternSelector.ClearPattern();
                    }

                    uiPatternSelector.LoadPattern(PatternType, fore, back);

                    if (!_stackControl.Controls.Contains(uiPatternSelector))
                    {
                        _stackControl.Controls.Add(uiPatternSelector);
                    }
                }
                else if (_stackControl.Contains(uiPatternSelector))
                {
                    _stackControl.Controls.Remove(uiPatternSelector);
                }
            }

            if (uiEffectSelector != null)
            {
                // The fill-effect selector appears only for cells with UseFillEffects, and it is
                // loaded with this cell's color and effect.
                if (UseFillEffects == true)
                {
                    uiEffectSelector.ColorIndex = ColorValue;
                    uiEffectSelector.FillEffectIndex = EffectValue;

                    if (!_stackControl.Contains(uiEffectSelector))
                    {
                        // This position is temporary; the stacking step below recomputes it.
                        uiEffectSelector.Location = new Point(0, _stackControl.Size.Height);
                        _stackControl.Controls.Add(uiEffectSelector);
                    }
                }
                else if (_stackControl.Contains(uiEffectSelector))
                {
                    _stackControl.Controls.Remove(uiEffectSelector);
                }
            }

            // Stacking step: the palette sits at the top, the pattern selector below it, and the
            // effect selector below whichever of those is lowest, with the panel height following
            // the bottom edge. Example: with a palette 100 high, a pattern 40 high and an effect
            // 60 high, the pattern goes at y 100, the effect at y 140, and the panel is 200 high.
            // Without the pattern, the effect goes at y 100 and the panel is 160 high.
            _stackControl.Size = new Size(_stackControl.Size.Width, uiColorSelector.Height);

            // y holds the pattern selector's height so the effect selector can be pushed below it.
            // It stays 0 when no pattern is shown.
            int y = 0;
            if ((uiPatternSelector != null) && _stackControl.Contains(uiPatternSelector))
            {
                uiPatternSelector.Location = new Point(0, uiColorSelector.Location.Y + uiColorSelector.Height);
                y = uiPatternSelector.Height;
                _stackControl.Size = new Size(_stackControl.Size.Width, uiPatternSelector.Location.Y + uiPatternSelector.Height);
            }

            if ((uiEffectSelector != null) && _stackControl.Contains(uiEffectSelector))
            {
                uiEffectSelector.Location = new Point(0, uiColorSelector.Location.Y + uiColorSelector.Height + y);
                _stackControl.Size = new Size(_stackControl.Size.Width, uiEffectSelector.Location.Y + uiEffectSelector.Height);
            }

            // Handlers are attached after the controls are loaded, so events raised by the
            // assignments above do not reach this cell's handlers.
            SetControlEvents();

            //新しいコンテナのサイズを再設定しておく
            DropDownMinimumSize = _stackControl.Size;
        }


        /// <summary>
        /// ドロップダウンが閉じたときに発生する処理となります。
        /// </summary>
        protected override void dropDown_Closed(Object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Detaching first frees the shared controls for the next cell before the base close
            // handling and the PullDownClosed notification run.
            ResetControlEvents();

            base.dropDown_Closed(sender, e);

            if (PullDownClosed != null)
            {
                // Subscribers receive null rather than EventArgs.Empty.
                PullDownClosed(this, null);
            }
        }

        private void uiPatternSelector_PreviewChanged(object sender, EventArgs e)
        {
            if (PatternPreview != null)
            {
                PatternPreview(this, e);
            }
        }

        private void uiPatternSelector_ValueChanged(object sender, EventArgs e)
        {
            // Only ColorPatternEventArgs carries a pattern. Any other argument type is ignored and
            // leaves the pull-down open.
            ColorPatternEventArgs ea = e as ColorPatternEventArgs;
            if (ea != null)
            {
                SetColorPattern(ea.pattern.ForeColor, ea.pattern.BackColor);
                ClosePullDown();
            }
        }

        /// <summary>
        /// This reverses the mapping in OnShowEditControlBefore: the side named by PatternMode goes
        /// to ColorValue and the other to PairColor. Example: in Pattern_Background, a pattern with
        /// fore 5 and back 9 sets ColorValue 9 and PairColor 5. Unlike the color and effect
        /// handlers, this raises OnPatternChanged instead of calling NotifyGridValueChanged, and
        /// nothing is raised when no handler is attached.
        /// </summary>
        protected void SetColorPattern(int foreColor, int backColor)
        {
            if (PatternMode == ColorPatternMode.Pattern_Foreground)
            {
                ColorValue = foreColor;
                PairColor = backColor;
            }
            else
            {
                ColorValue = backColor;
                PairColor = foreColor;
            }

            if (OnPatternChanged != null)
            {
                // グリッドの状態
                if (Grid != null)
                    Grid.StartSetProperty(0, 0);

                OnPatternChanged(this, null);

                // グリッドの状態
                if (Grid != null)
                    Grid.EndSetProperty(0, 0);
            }
        }


        /// <summary>
        /// 2色のパターンを設定するダイアログを表示します。
        /// </summary>
        /// <param name="imageSize">パターンのサイズ</param>
        protected bool ShowPatternSettingDlg(Size imageSize)
        {
            ClosePullDown();

            UIColorCombinationSettingDlg dlg = new UIColorCombinationSettingDlg();

            dlg.PatternType = PatternType;

            if (PatternForeText != null && PatternBackText != null)
            {
                // Each label gets " Color:" appended; for example, the texts Line and Fill become
                // "Line Color:" and "Fill Color:".
                dlg.SetLabelText(PatternForeText + " Color:", PatternBackText + " Color:");
            }

            // The result goes back to the pattern selector that invoked this delegate. Colors are
            // written back only when the dialog returns true.
            bool result = dlg.ShowColorCombinationSettingDlg(imageSize, _manageLIB);
            if (result)
            {
                SetColorPattern(dlg.SelectedForeColorIndex, dlg.SelectedBackColorIndex);
            }

            return result;
        }


        /// <summary>
        /// When the effect menu closes, or when the panel or a selector gets focus, FocusPullDown
        /// hands focus back to the pull-down.
        /// </summary>
        void uiEffectSelector_MenuClosed(object sender, EventArgs e)
        {
            FocusPullDown();
        }

        void _stackControl_GotFocus(object sender, EventArgs e)
        {
            FocusPullDown();
        }

        /// <summary>
        /// Focus をプルダウンメニューに戻します
        /// </summary>
        protected void uiEffectSelector_GotFocus(object sender, EventArgs e)
        {
            FocusPullDown();
        }

        protected void uiColorSelector_GotFocus(object sender, EventArgs e)
        {
            FocusPullDown();
        }


        protected void uiEffectSelector_ValueChanged(object sender, EventArgs e)
        {
            if (uiEffectSelector != null)
            {
                // The grid is notified only when the effect actually changes, but the pull-down
                // closes either way.
                if (EffectValue != uiEffectSelector.FillEffectIndex)
                {
                    EffectValue = uiEffectSelector.FillEffectIndex;
                    NotifyGridValueChanged(null);
                }

                ClosePullDown();
            }
        }

        /// <summary>
        /// プレビューを行う状態になったときに発生するイベントです。
        /// </summary>
        private void uiEffectSelector_PreviewChanged(object sender, EventArgs e)
        {
            if (EffectPreview != null)
            {
                EffectPreview(this, e);
            }
        }


        protected void uiColorSelector_ValueChanged(object sender, EventArgs e)
        {
            if (uiColorSelector != null)
            {
                // Unlike the effect handler, this notifies on every selection, even when the index
                // is unchanged.
                ColorValue = (int)uiColorSelector.ColorIndex;
                NotifyGridValueChanged(null);     //値変更通知

                ClosePullDown();
            }
        }

        /// <summary>
        /// プレビューを行う状態になったときに発生するイベントです。
        /// </summary>
        protected void uiColorSelector_PreviewChanged(object sender, EventArgs e)
        {
            if (ColorPreview != null)
            {
                ColorPreview(this, e);
            }
        }

        /// <summary>
        /// 塗りパターンが使用可能かどうかを返します。
        /// </summary>
        protected bool IsPatternPairEnable()
        {
            // Returns true only when the row exists, its element is a PropertyElement_Color, and
            // that element's PatternPair is non-null with IsEnable set. Any other row or element
            // type hides the pattern selector.
            if (Row != null)
            {
                PropertyElement_Color ele = Row.Element as PropertyElement_Color;
                if (ele != null)
                {
                    if (ele.PatternPair != null)
                    {
                        if (ele.PatternPair.IsEnable)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }


        protected override void ValidateDropDownClosing(ToolStripDropDownClosingEventArgs e)
        {
            if (uiEffectSelector != null)
            {
                // Closing is cancelled while the effect selector's menu is open or an effect is
                // being chosen, so the drop-down stays open until that interaction ends.
                if (uiEffectSelector.MenuVisible == true || uiEffectSelector.IsSelectingEffect == true)
                {
                    e.Cancel = true;
                }
            }
        }

        protected override void OnDropDownLostFocus()
        {
            // Cursor.Position is in screen coordinates, so it is converted to the drop-down's
            // client coordinates before the hit test.
            Point cursorPos = Cursor.Position;

            ToolStripDropDown dropDown = GetDropDown();
            // If focus is lost while the cursor is outside the drop-down, it closes. If the cursor
            // is inside, focus is taken back unless the effect selector's menu is visible.
            if (!dropDown.ClientRectangle.Contains(dropDown.PointToClient(cursorPos)))
            {
                ClosePullDown();
            }
            else
            {
                if (uiEffectSelector != null)
                {
                    if (uiEffectSelector.MenuVisible == false)
                    {
                        FocusPullDown();
                    }
                }
            }
        }
        #endregion
    }
}
