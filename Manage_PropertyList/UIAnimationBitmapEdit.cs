/*
 * Edits a list of animation bitmap items in a dialog built on UIArrayItemEditForm. The dialog has
 * a list view with a preview column, a property grid for the selected item and a picture box
 * showing the selected bitmap. New items come from disk, from the clipboard, or from the Symbol
 * Factory, which is launched and then polled by a timer until it reports completion, after which
 * the clipboard is read. Each item carries a Number from 0 to 15 that must be unique, the list is
 * kept sorted by it, and at most 16 items are allowed. While the dialog is open, a static
 * verification delegate on the item class points at this form, and Save writes the item count and
 * each item's position before the base save.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Manage_PropertyList
{
    public class UIAnimationBitmapEdit : UIArrayItemEditForm
    {
        /// <summary>
        /// ObjDef is handed to every item created in AddExec and receives the item count in Save,
        /// so it must be assigned before the dialog is shown.
        /// </summary>
        public ObjDefine ObjDef { get; set; }
        /// <summary>
        /// Message boxes, item initialisation, image reading and the Symbol Factory calls all go
        /// through this library without a null check, except in the timer tick, so it must be set
        /// before the dialog is used.
        /// </summary>
        public PPGLIB_Managed.ManagedLibrary _manageLIB = null;
        private System.ComponentModel.IContainer components;
        private ImageList imageList_Preview;
        protected System.Windows.Forms.ColumnHeader columnHeader_Preview;
        private PPGLIB_Managed.UISplitButton uiSplitButton_Add;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Add;
        private System.Windows.Forms.ToolStripMenuItem diskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem symbolFactoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clipboardToolStripMenuItem;
        protected System.Windows.Forms.Timer timer_SymbolFactory;
        private System.Windows.Forms.GroupBox groupBox1;
        private PictureBox pictureBox_Preview;

        public UIAnimationBitmapEdit()
        {
            InitializeComponent();
            this.columnHeader_Preview.DisplayIndex = 0;
            this.columnHeader_No.DisplayIndex = 1;
            this.columnHeader_Item.DisplayIndex = 2;
            this.AddMode = AddImageMode.AddFromDisk;

            // Columns are cleared and re-added in Preview, No, Item order so that their positions
            // match the SubItems indices 0, 1 and 2 that SetListItem fills.
            this.listView_ItemList.Columns.Clear();
            this.listView_ItemList.Columns.Add(this.columnHeader_Preview);
            this.listView_ItemList.Columns.Add(this.columnHeader_No);
            this.listView_ItemList.Columns.Add(this.columnHeader_Item);
        }

        protected void UpdatePreview()
        {
            // The preview is cleared first, so with no selection or with several selected rows it
            // stays empty; only a single selected row that lies within ItemList shows its
            // OriginalBitmap.
            pictureBox_Preview.Image = null;
            if ( this.listSelectedIndexCollection.Count == 1 ) {
                int itemIndex = this.GetItemIndexFromListIndex( this.listSelectedIndexCollection[ 0 ] );
                if ( this.ItemList != null && 0 <= itemIndex && itemIndex < this.ItemList.Count ) {
                    PropertyElementArrayItem_AnimationBitmap animationBitmapItem =
                        ( PropertyElementArrayItem_AnimationBitmap )this.ItemList[ itemIndex ];
                    pictureBox_Preview.Image = animationBitmapItem.OriginalBitmap;
                }
            }
        }

        public override bool ShowArrayItemEditDialog( System.Windows.Forms.IWin32Window owner = null )
        {
            // The duplicate-number check lives in a static delegate on the item class. It points
            // at this form only while the modal dialog runs, and the finally block resets it even
            // if the dialog throws, so no item calls back into a closed form.
            PropertyElementArrayItem_AnimationBitmap.VerifyNumberExec = VerifyNumber;
            try {
                return base.ShowArrayItemEditDialog( owner );
            }
            finally {
                PropertyElementArrayItem_AnimationBitmap.VerifyNumberExec = null;
            }
        }

        /// <summary>
        /// Returns false when any item other than sender already has value. For example, with items
        /// numbered 0, 3 and 7, setting 3 on the item numbered 0 fails, while re-entering 0 on that
        /// same item passes because sender is skipped. The error box appears only when
        /// isShowErrorDlg is true.
        /// </summary>
        protected bool VerifyNumber( PropertyElementArrayItem_AnimationBitmap sender , uint value , bool isShowErrorDlg , IWin32Window owner )
        {
            // 既存の値と重複していないか。
            foreach ( PropertyElementArrayItem_AnimationBitmap animationBitmapItem in this.ItemList ) {
                if ( animationBitmapItem != sender &&
                    animationBitmapItem.Number == value ) {
                    if ( isShowErrorDlg ) {
                        short uCMessageID = 226;
                        this._manageLIB.ErrorMessageBox_OK_Owner( owner , uCMessageID );
                    }
                    return false;
                }
            }
            return true;
        }

        protected override void InitForm()
        {
            // リスト値に変更があった時のイベントハンドラを登録する
            foreach (PropertyElementArrayItem animationBitmapItem in this.ItemList)
            {
                // Items that already exist get the change handler here; items added later
                // subscribe in AddExec(string).
                animationBitmapItem.OnListValueChanged +=
                  new EventHandler(item_OnListValueChanged);
            }

            // The list is sorted by Number before base.InitForm, so it is first drawn in number
            // order.
            this.SortList(false);
            base.InitForm();
        }

        /// <summary>
        /// アイテムのリスト値変更イベント
        /// </summary>
        private void item_OnListValueChanged(object sender, EventArgs e)
        {
            // Refresh redraws the row text (Number and Note) and UpdatePreview reloads the
            // picture, since a value change can alter either one.
            listView_ItemList.Refresh();
            UpdatePreview();
        }

        protected override void OnItemListSelectionChanged()
        {
            base.OnItemListSelectionChanged();
            UpdatePreview();
        }

        protected override bool Verify()
        {
            // An empty list cannot be confirmed: the message with ID 225 is shown and the base
            // checks are skipped.
            if ( this.ItemList.Count <= 0 ) {
                short ucMessageID = 225;
                this._manageLIB.ErrorMessageBox_OK_Owner( this , ucMessageID );
                return false;
            }

            return base.Verify();
        }

        protected override void Save()
        {
            // 先に個数を格納しておく
            int count = this.ItemList.Count;
            // The count is written to property 13020 of ObjDef before the items are re-indexed,
            // and base.Save runs last.
            this.ObjDef.SetProperty_Long( ( ushort )13020 , count , 0 , true );

            //インデックスを設定する
            for ( int i = 0; i < count; i++ ) {
                PropertyElementArrayItem_AnimationBitmap ani = this.ItemList[ i ] as PropertyElementArrayItem_AnimationBitmap;
                if ( ani != null ) {
                    // Each item's Index becomes its current list position, so after reordering or
                    // deleting, indices run 0 to count-1 with no gaps.
                    ani.Index = i;
                    ani.SetIndexToAllElements();

                    // マルチセレクトを解除
                    ani.ClearMultiSelect();
                }
            }

            base.Save();
        }

        /// <summary>
        /// リストの最大数
        /// </summary>
        private int ListItem_Maximum
        {
            // This limit matches the 16 numbers, 0 to 15, that GetInsertNumber can hand out.
            get { return 16; }
        }

        protected override void SetButtonEnable()
        {
            base.SetButtonEnable();
            // Adding is disabled once 16 items exist.
            this.uiSplitButton_Add.Enabled = ( this.ItemList.Count < ListItem_Maximum );
            this.button_Delete.Enabled = this.listSelectedIndexCollection.Count > 0;
            if (this.listSelectedIndexCollection.Count > 0)
            {
                List<int> selectIndexList = new List<int>();
                foreach (int listIndex in this.listSelectedIndexCollection)
                {
                    selectIndexList.Add(listIndex);
                }
                int minIndex = selectIndexList.Min();
                int maxIndex = selectIndexList.Max();

                // Up is enabled when some unselected row lies above the lowest selected row, and
                // Down when some unselected row lies below the topmost one. Example: in 4 rows
                // with 0 and 1 selected, row 0 is selected so Up is off, while row 2 is free so
                // Down is on.
                bool enableUp = false;
                for (int index = maxIndex - 1; index >= 0; index--)
                {
                    if (!selectIndexList.Contains(index))
                    {
                        enableUp = true;
                        break;
                    }
                }
                bool enableDown = false;
                for (int index = minIndex + 1; index < this.GetItemListCount(); index++)
                {
                    if (!selectIndexList.Contains(index))
                    {
                        enableDown = true;
                        break;
                    }
                }
                this.button_Up.Enabled = enableUp;
                this.button_Down.Enabled = enableDown;
            }
            else
            {
                this.button_Up.Enabled = false;
                this.button_Down.Enabled = false;
            }
        }

        /// <summary>
        /// アイテム数を取得する
        /// </summary>
        protected override int GetItemListCount()
        {
            return ItemList.Count;
        }

        /// <summary>
        /// リストのインデックスから、アイテムリストのインデックスを求める
        /// </summary>
        protected override int GetItemIndexFromListIndex( int listIndex )
        {
            // List rows and ItemList positions coincide, so the mapping is the identity.
            return listIndex;
        }

        /// <summary>
        /// リストのアイテムに値をセットする
        /// </summary>
        protected override void SetListItem(ListViewItem listItem, int index)
        {
            var animationBitmapItem = ItemList[index] as PropertyElementArrayItem_AnimationBitmap;
            if(animationBitmapItem != null) {
                // Preview images are cached in imageList_Preview keyed by BmpName, so items that
                // share a BmpName also share the first image stored under that name.
                if (!this.imageList_Preview.Images.ContainsKey(animationBitmapItem.BmpName))
                {
                    imageList_Preview.Images.Add(animationBitmapItem.BmpName,
                                                 animationBitmapItem.PreviewBitmap);
                }
                listItem.ImageIndex = imageList_Preview.Images.IndexOfKey(animationBitmapItem.BmpName);
                // The first column shows only the image, so its text is blanked.
                listItem.SubItems[ 0 ].Text = "";
                listItem.SubItems[ 1 ].Text = animationBitmapItem.Number.ToString();
                listItem.SubItems[ 2 ].Text = animationBitmapItem.Note;
            }
        }

        /// <summary>
        /// 追加
        /// </summary>
        protected override void AddExec()
        {
            base.AddExec();
        }
        /// <summary>
        /// 削除
        /// </summary>
        protected override void DeleteExec()
        {
            // Nothing happens without items and a selection, and nothing is removed unless the
            // confirmation returns OK.
            if (this.ItemList.Count > 0 && this.listView_ItemList.SelectedIndices.Count > 0) {
                if(this._manageLIB.MessageBox_OKCancel_Owner(this , "STRING" ,
                   ( short )10202 )
                   == System.Windows.Forms.DialogResult.OK) {
                    List<int> indices = new List<int>();
                    foreach( int index in this.listView_ItemList.SelectedIndices ) {
                        indices.Add( index );
                    }
                    // Removing from the highest index downward keeps the lower indices valid. With
                    // rows 1 and 3 selected, row 3 goes first, then row 1; removing row 1 first
                    // would shift the old row 3 to 2.
                    indices.Sort();
                    indices.Reverse();
                    foreach ( int itemIndex in indices ) {
                        this.ItemList.RemoveAt( itemIndex );
                    }
                    //アイテムリストサイズに合わせてリストのサイズを修正する
                    this.SetListSize( this.GetItemListCount() );

                    // After a deletion the selection returns to the first row, and the property
                    // grid is cleared when no items remain.
                    this.SelectItemList( 0 );
                    //リストにアイテムがない場合はデータをクリアする
                    if ( this.GetItemListCount() <= 0 ) {
                        this.uiPropertyGrid_Editor.Clear();
                    }

                    this.SetButtonEnable();
                }
            }
        }

        /// <summary>
        /// リストのアイテムを入れ替える
        /// </summary>
        protected override bool SwapItem(int indexA , int indexB)
        {
            // Returns false for out-of-range or equal indices. Numbers stay with their positions
            // while the items move: A (Number 2) at 0 and B (Number 5) at 1 become B (Number 2) at
            // 0 and A (Number 5) at 1, so the list stays ordered by Number.
            if ( 0 <= indexA && indexA < this.GetItemListCount() &&
                 0 <= indexB && indexB < this.GetItemListCount() &&
                 indexA != indexB)
            {
                PropertyElementArrayItem_AnimationBitmap a =
                    (PropertyElementArrayItem_AnimationBitmap)this.ItemList[indexA];
                PropertyElementArrayItem_AnimationBitmap b =
                    (PropertyElementArrayItem_AnimationBitmap)this.ItemList[indexB];
                uint tmp = a.Number;
                a.Number = b.Number;
                b.Number = tmp;

                this.ItemList[indexA] = b;
                this.ItemList[indexB] = a;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 上ボタン押したときの押下処理
        /// </summary>
        protected override void UpExec()
        {
            this.UpDownExec( true );
        }

        /// <summary>
        /// 下ボタン押下時の処理
        /// </summary>
        protected override void DownExec()
        {
            this.UpDownExec( false );
        }

        private enum AddImageMode
        {
            AddFromDisk = 0,
            AddFromSymbol = 1,
            AddFromClipboard = 2
        };
        private AddImageMode _AddMode;
        /// <summary>
        /// The setter keeps exactly one menu entry checked, and uiSplitButton_Add_ButtonClick
        /// repeats whichever source was last picked from the drop-down.
        /// </summary>
        private AddImageMode AddMode
        {
            set
            {
                this._AddMode = value;
                this.diskToolStripMenuItem.Checked = value == AddImageMode.AddFromDisk;
                this.symbolFactoryToolStripMenuItem.Checked = value == AddImageMode.AddFromSymbol;
                this.clipboardToolStripMenuItem.Checked = value == AddImageMode.AddFromClipboard;
            }
            get
            {
                return this._AddMode;
            }
        }

        private void diskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddFromDisc();
            // The mode is recorded after the add attempt, whether or not an image was actually
            // read.
            this.AddMode = AddImageMode.AddFromDisk;
        }

        private void symbolFactoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CallSymbolFactory();
            this.AddMode = AddImageMode.AddFromSymbol;
        }

        private void clipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.AddFromClipBoard();
            this.AddMode = AddImageMode.AddFromClipboard;
        }

        private void AddExec(string fileName)
        {
            PropertyElementArrayItem_AnimationBitmap item = new PropertyElementArrayItem_AnimationBitmap();
            item.Init(_manageLIB);
            // Index is the position the item takes when appended; the later sort may move it, and
            // Save rewrites it.
            item.Index = this.ItemList.Count;
            item.ObjDef = this.ObjDef;
            item.LoadValues();
            item.InitValue();

            //動画パーツのアイテム値を持つ
            item.BmpName = fileName;
            // The number is chosen before the item is added to ItemList, so GetInsertNumber does
            // not count the new item itself.
            item.Number  = this.GetInsertNumber();

            //リスト値に変更があった時のイベントハンドラを登録する
            item.OnListValueChanged += new EventHandler(item_OnListValueChanged);

            this.ItemList.Add(item);
            // Numberでソート
            this.SortList(false);

            //リストに追加したアイテムを選択する
            int lastItemIndex = this.listView_ItemList.Items.Count - 1;
            // lastItemIndex defaults to the last existing row; the loop replaces it with the
            // position where sorting placed the new item.
            for (int i = 0; i < this.ItemList.Count; i++)
            {
                if (this.ItemList[i] == item)
                {
                    lastItemIndex = i;
                    break;
                }
            }
            // Rows are rebuilt before the new item is selected.
            this.UpdateList();
            this.SelectItemList( lastItemIndex );
            this.SetButtonEnable();
        }

        private void AddFromDisc()
        {
            // ビットマップファイルを読み込む
            String fileName = "";
            // Nothing is added unless the helper returns true; the fileName it returns becomes the
            // item's BmpName.
            if ( UIBitmapSelector_OnList.ReadImageFromDisc_Static( ref fileName , _manageLIB , this ) ) {
                AddExec(fileName);
            }
        }

        private void CallSymbolFactory()
        {
            // Once the Symbol Factory is started, the timer (200 ms interval) polls for
            // completion, and the resulting image is taken from the clipboard.
            _manageLIB.CallSymbolFactory();
            this.timer_SymbolFactory.Start();
        }

        private void AddFromClipBoard()
        {
            // ビットマップを読み込む
            String fileName = "";
            if ( UIBitmapSelector_OnList.ReadImageFromClipboard_Static( ref fileName , _manageLIB , this ) ) {
                AddExec(fileName);
            }
        }

        private void timer_SymbolFactory_Tick(object sender, EventArgs e)
        {
            // Until CheckSymbolFactory returns true, the timer keeps ticking. When it does, the
            // clipboard image is added, the form is briefly made TopMost to bring it to the front,
            // its previous TopMost value is restored, and the timer stops.
            if (_manageLIB != null && _manageLIB.CheckSymbolFactory())
            {
                this.AddFromClipBoard();

                bool isTopMost = this.TopMost;
                try {
                    this.TopMost = true;
                    this.BringToFront();
                }
                finally {
                    this.TopMost = isTopMost;
                }
                this.timer_SymbolFactory.Enabled = false;
            }
        }

        private void uiSplitButton_Add_ButtonClick(object sender, EventArgs e)
        {
            switch (AddMode)
            {
                case AddImageMode.AddFromDisk:
                    this.AddFromDisc();
                    break;
                case AddImageMode.AddFromSymbol:
                    this.CallSymbolFactory();
                    break;
                case AddImageMode.AddFromClipboard:
                    this.AddFromClipBoard();
                    break;
                default:
                    break;
            }
        }

        private bool FindNumberFromItemList(uint number)
        {
            // Items that are not animation bitmap items are skipped.
            foreach (PropertyElementArrayItem item in ItemList)
            {
                PropertyElementArrayItem_AnimationBitmap animationBitmapItem = item as PropertyElementArrayItem_AnimationBitmap;
                if (animationBitmapItem != null)
                {
                    if (animationBitmapItem.Number == number)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private uint GetInsertNumber()
        {
            uint insertNumber = 0;

            // The search starts from the Number of the first selected row, or from 0 when nothing
            // is selected.
            if (this.listView_ItemList.SelectedIndices.Count > 0) {
                int listIndex = this.listView_ItemList.SelectedIndices[ 0 ];
                if ( 0 <= listIndex && listIndex < this.ItemList.Count )
                {
                    var selectedItem = this.ItemList[listIndex] as PropertyElementArrayItem_AnimationBitmap;
                    if( selectedItem != null) {
                        insertNumber = selectedItem.Number;
                    }
                }
            }

            return GetInsertNumber(insertNumber);
        }

        /// <summary>
        /// Walks upward from insertNumber to the first unused number, wrapping from 15 back to 0.
        /// With numbers 3, 4 and 15 in use, a start of 3 returns 5, and a start of 15 returns 0. If
        /// the walk comes back to the start, the loop ends and that start number is returned.
        /// </summary>
        private uint GetInsertNumber(uint insertNumber)
        {
            uint firstInsertNumber = insertNumber;

            // Min-Max値
            uint maxNumber = 15;
            uint minNumber = 0;

            do
            {
                // 登録済みの場合、次の番号を試す
                // 最大値を超えたら最小値に戻る
                uint bakInsertNumber = insertNumber;
                if (FindNumberFromItemList(insertNumber))
                {
                    if (insertNumber >= maxNumber)
                    {
                        insertNumber = Convert.ToUInt32(minNumber);
                    }

                    if (insertNumber == bakInsertNumber)
                    {
                        insertNumber++;
                    }
                }
                else
                {
                    break;
                }
            } while (insertNumber != firstInsertNumber);

            return insertNumber;
        }

        /// <summary>
        /// 後始末
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the image list, context menu and timer created in
            // InitializeComponent, so disposing it releases all three.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// デザイナのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList_Preview = new System.Windows.Forms.ImageList( this.components );
            this.columnHeader_Preview = new System.Windows.Forms.ColumnHeader();
            this.uiSplitButton_Add = new PPGLIB_Managed.UISplitButton();
            this.contextMenuStrip_Add = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.diskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.symbolFactoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_SymbolFactory = new System.Windows.Forms.Timer( this.components );
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox_Preview = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip_Add.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.pictureBox_Preview ) ).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point( 356 , 376 );
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point( 437 , 376 );
            // 
            // listView_ItemList
            // 
            this.listView_ItemList.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.listView_ItemList.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Preview} );
            this.listView_ItemList.Location = new System.Drawing.Point( 12 , 43 );
            this.listView_ItemList.Size = new System.Drawing.Size( 235 , 320 );
            this.listView_ItemList.SmallImageList = this.imageList_Preview;
            // 
            // uiPropertyGrid_Editor
            // 
            this.uiPropertyGrid_Editor.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top
                        | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.uiPropertyGrid_Editor.Location = new System.Drawing.Point( 253 , 43 );
            this.uiPropertyGrid_Editor.ParentDepthOffset = 1;
            this.uiPropertyGrid_Editor.Size = new System.Drawing.Size( 254 , 236 );
            // 
            // button_Add
            // 
            this.button_Add.Location = new System.Drawing.Point( 269 , 376 );
            this.button_Add.Visible = false;
            // 
            // button_Delete
            // 
            this.button_Delete.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.button_Delete.Location = new System.Drawing.Point( 96 , 12 );
            this.button_Delete.Size = new System.Drawing.Size( 78 , 25 );
            // 
            // button_Up
            // 
            this.button_Up.Location = new System.Drawing.Point( 12 , 369 );
            // 
            // button_Down
            // 
            this.button_Down.Location = new System.Drawing.Point( 44 , 369 );
            // 
            // columnHeader_No
            // 
            this.columnHeader_No.Width = 65;
            // 
            // columnHeader_Item
            // 
            this.columnHeader_Item.Text = "Note";
            this.columnHeader_Item.Width = 100;
            // 
            // columnHeader_Preview
            // 
            this.columnHeader_Preview.Text = "Preview";
            this.columnHeader_Preview.Width = 70;
            // 
            // imageList_Preview
            // 
            this.imageList_Preview.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList_Preview.ImageSize = new System.Drawing.Size( 16 , 16 );
            this.imageList_Preview.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // uiSplitButton_Add
            // 
            this.uiSplitButton_Add.Alignment = System.Drawing.StringAlignment.Center;
            this.uiSplitButton_Add.ButtonText = "Add";
            this.uiSplitButton_Add.DropDown = this.contextMenuStrip_Add;
            this.uiSplitButton_Add.Font = new System.Drawing.Font( "Microsoft Sans Serif" , 8.25F );
            this.uiSplitButton_Add.LineAlignment = System.Drawing.StringAlignment.Center;
            this.uiSplitButton_Add.Location = new System.Drawing.Point( 12 , 12 );
            this.uiSplitButton_Add.Name = "uiSplitButton_Add";
            this.uiSplitButton_Add.Size = new System.Drawing.Size( 78 , 25 );
            this.uiSplitButton_Add.TabIndex = 10;
            this.uiSplitButton_Add.ButtonClick += new System.EventHandler( this.uiSplitButton_Add_ButtonClick );
            // 
            // contextMenuStrip_Add
            // 
            this.contextMenuStrip_Add.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.diskToolStripMenuItem,
            this.symbolFactoryToolStripMenuItem,
            this.clipboardToolStripMenuItem} );
            this.contextMenuStrip_Add.Name = "contextMenuStrip1";
            this.contextMenuStrip_Add.Size = new System.Drawing.Size( 180 , 70 );
            // 
            // diskToolStripMenuItem
            // 
            this.diskToolStripMenuItem.Name = "diskToolStripMenuItem";
            this.diskToolStripMenuItem.Size = new System.Drawing.Size( 179 , 22 );
            this.diskToolStripMenuItem.Text = "Disk...";
            this.diskToolStripMenuItem.Click += new System.EventHandler( this.diskToolStripMenuItem_Click );
            // 
            // symbolFactoryToolStripMenuItem
            // 
            this.symbolFactoryToolStripMenuItem.Name = "symbolFactoryToolStripMenuItem";
            this.symbolFactoryToolStripMenuItem.Size = new System.Drawing.Size( 179 , 22 );
            this.symbolFactoryToolStripMenuItem.Text = "Symbol Factory...";
            this.symbolFactoryToolStripMenuItem.Click += new System.EventHandler( this.symbolFactoryToolStripMenuItem_Click );
            // 
            // clipboardToolStripMenuItem
            // 
            this.clipboardToolStripMenuItem.Name = "clipboardToolStripMenuItem";
            this.clipboardToolStripMenuItem.Size = new System.Drawing.Size( 179 , 22 );
            this.clipboardToolStripMenuItem.Text = "Clipboard...";
            this.clipboardToolStripMenuItem.Click += new System.EventHandler( this.clipboardToolStripMenuItem_Click );
            // 
            // timer_SymbolFactory
            // 
            this.timer_SymbolFactory.Interval = 200;
            this.timer_SymbolFactory.Tick += new System.EventHandler( this.timer_SymbolFactory_Tick );
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add( this.pictureBox_Preview );
            this.groupBox1.Location = new System.Drawing.Point( 253 , 285 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 254 , 78 );
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preview";
            // 
            // pictureBox_Preview
            // 
            this.pictureBox_Preview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox_Preview.Location = new System.Drawing.Point( 97 , 13 );
            this.pictureBox_Preview.Name = "pictureBox_Preview";
            this.pictureBox_Preview.Size = new System.Drawing.Size( 60 , 60 );
            this.pictureBox_Preview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_Preview.TabIndex = 0;
            this.pictureBox_Preview.TabStop = false;
            // 
            // UIAnimationBitmapEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 519 , 406 );
            this.Controls.Add( this.groupBox1 );
            this.Controls.Add( this.uiSplitButton_Add );
            this.Name = "UIAnimationBitmapEdit";
            this.Text = "Edit Animation Bitmap";
            this.Controls.SetChildIndex( this.button_OK , 0 );
            this.Controls.SetChildIndex( this.button_Cancel , 0 );
            this.Controls.SetChildIndex( this.listView_ItemList , 0 );
            this.Controls.SetChildIndex( this.uiPropertyGrid_Editor , 0 );
            this.Controls.SetChildIndex( this.button_Add , 0 );
            this.Controls.SetChildIndex( this.button_Delete , 0 );
            this.Controls.SetChildIndex( this.button_Up , 0 );
            this.Controls.SetChildIndex( this.button_Down , 0 );
            this.Controls.SetChildIndex( this.uiSplitButton_Add , 0 );
            this.Controls.SetChildIndex( this.groupBox1 , 0 );
            this.contextMenuStrip_Add.ResumeLayout( false );
            this.groupBox1.ResumeLayout( false );
            ( ( System.ComponentModel.ISupportInitialize )( this.pictureBox_Preview ) ).EndInit();
            this.ResumeLayout( false );

        }
    }
}
