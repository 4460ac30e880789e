/*
 * Shows a set of images as a scrollable grid of checkable thumbnails in the upper half of a
 * horizontal split, and a stretched preview grid of the checked ones in the lower half. Loading
 * goes through setImages, which builds each thumbnail and caption pair and then calls redraw. Any
 * change to a check box, and any resize, calls redraw again, which rebuilds the lower half from
 * scratch. A toggle button moves the whole control into a PicForm window and back, and PicForm's
 * closing hook calls that same toggle. Double-clicking any picture shows it in one reused popup
 * window.
 */
namespace DORSAREN
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using normeto.opti.utilities;
    using VelteRix;

    /// <summary>
    /// Works in pixel layout. Thumbnails live in splitContainer1.Panel1 and previews in Panel2. The
    /// caller supplies images through initImages or setImages and reads the checked ones back
    /// through getImages.
    /// </summary>
    public class PicturePanel : UserControl, IDisposable
    {
        private IContainer components = null;
        private EventHandler _rd;
        private EventHandler _ab;
        /// <summary>
        /// The parent the control had before it was popped out. Non-null means it now sits inside a
        /// PicForm.
        /// </summary>
        private Control oldwin;
        /// <summary>
        /// Location to restore on pop-in. For a TabPage parent it is corrected for the page's
        /// scroll offset.
        /// </summary>
        private System.Drawing.Point oldloc;
        /// <summary>
        /// Size to restore on pop-in.
        /// </summary>
        private System.Drawing.Size s;
        /// <summary>
        /// The single popup for double-clicked pictures. It is reused until disposed.
        /// </summary>
        private Form popwin;
        private SplitContainer splitContainer1;
        private Button btnRefreshSI;
        private Button btnFullSize;
        private Button button1;
        private Button btnAddFile;
        private Button btnMinSize;
        private CheckBox chkSelectAll;
        /// <summary>
        /// One entry per thumbnail, pairing its check box with its picture. Rebuilt by setImages.
        /// </summary>
        private List<NORMETOPicPanel_PictureBox> pbList;
        /// <summary>
        /// ToolTips on the thumbnail check boxes. They are disposed at the start of each setImages.
        /// </summary>
        private List<ToolTip> toolTipList1;
        /// <summary>
        /// ToolTips on the preview pictures. They are disposed and rebuilt on every redraw.
        /// </summary>
        private List<ToolTip> toolTipList2;

        public PicturePanel()
        {
            this.InitializeComponent();
            this.TabStop = true;
        }

        public EventHandler refreshData
        {
            get
            {
                return this._rd;
            }
            set
            {
                // The refresh button shows only while a handler is set. redraw hides it again when
                // the handler is null.
                this.btnRefreshSI.Visible = value != null;
                this._rd = value;
            }
        }

        public EventHandler addButton
        {
            get
            {
                return this._ab;
            }
            set
            {
                // Same rule as refreshData: the add-file button is visible only while a handler
                // exists.
                this.btnAddFile.Visible = value != null;
                this._ab = value;
            }
        }

        /// <summary>
        /// Releases every thumbnail entry and both tooltip sets before the base disposal. Each list
        /// is checked first because it can still be null if no images were ever set.
        /// </summary>
        public void Dispose()
        {
            if (ValneVo.NotNullOrEmpty<NORMETOPicPanel_PictureBox>(this.pbList))
                foreach (NORMETOPicPanel_PictureBox pb in this.pbList)
                    BasicUtilities.Dispose(pb);
            if (ValneVo.NotNullOrEmpty<ToolTip>(this.toolTipList1))
                foreach (ToolTip tt in this.toolTipList1)
                    NORMETOToolTip.Dispose(tt, (IWin32Window) null);
            if (ValneVo.NotNullOrEmpty<ToolTip>(this.toolTipList2))
                foreach (ToolTip tt in this.toolTipList2)
                    NORMETOToolTip.Dispose(tt, (IWin32Window) null);
            base.Dispose();
        }

        public void initImages(ImageNameDesc[] imgs)
        {
            // Read-only use: all three header controls are hidden even if handlers were set
            // before, because redraw only ever hides them.
            this.chkSelectAll.Visible = false;
            this.btnAddFile.Visible = false;
            this.btnRefreshSI.Visible = false;
            this.setImages(imgs);
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            if (this.addButton == null)
                return;
            this.addButton((object)sender, e);
        }

        /// <summary>
        /// Asks the owner to reload data, passing null sender and args. It runs when Select All is
        /// cleared.
        /// </summary>
        private void Init()
        {
            if (this.refreshData == null)
                return;
            this.refreshData((object)null, (EventArgs)null);
        }

        /// <summary>
        /// Loads each path as an Image clone with empty name and description. A file that fails to
        /// load is skipped silently, so the grid can hold fewer images than paths given.
        /// </summary>
        public void initImages(string[] imgs)
        {
            this.chkSelectAll.Visible = false;
            List<ImageNameDesc> imageNameDescList = new List<ImageNameDesc>();
            foreach (string img in imgs)
            {
                try
                {
                    imageNameDescList.Add(new ImageNameDesc()
                    {
                        im = ((Image) global::System.Drawing.Image.FromFile(img).Clone()),
                        desc = "",
                        name = ""
                    });
                }
                catch (Exception)
                {
                }
            }
            this.setImages(imageNameDescList.ToArray());
        }

        /// <summary>
        /// Rebuilds the thumbnail grid. Each cell is 105 pixels wide (95 image plus 10 gap) and 143
        /// high (95 image plus a 48-pixel caption box). Example: Panel1 620 wide gives (620-20)/105
        /// = 5 columns, so image 7 sits at column 2, x = 210, row 1, picture y = 25+143 = 168,
        /// check box y = 121+143 = 264. Panel1 must be at least 125 wide so that columns is at
        /// least 1. Each desc must be non-null because it is trimmed.
        /// </summary>
        public void setImages(ImageNameDesc[] imgs)
        {
            if (ValneVo.NotNullOrEmpty<ToolTip>(this.toolTipList1))
                foreach (ToolTip tt in this.toolTipList1)
                    NORMETOToolTip.Dispose(tt, (IWin32Window) null);
            ValneVo.Clear<NORMETOPicPanel_PictureBox>(this.pbList);
            // Clearing also removes the three header controls, which is why they are added back
            // and brought to front after the loop.
            this.splitContainer1.Panel1.Controls.Clear();
            int thumbSize = 95;
            // The 20 pixels reserve room for the vertical scroll bar. The first 25 pixels of
            // height are left for the header row.
            int columns = (this.splitContainer1.Panel1.Width - 20) / (thumbSize + 10);
            for (int index = 0; index < imgs.Length; ++index)
            {
                PictureBox pictureBox = new PictureBox();
                pictureBox.Image = imgs[index].im;
                pictureBox.Location = new System.Drawing.Point(index % columns * (thumbSize + 10), 25 + index / columns * (thumbSize + 48));
                pictureBox.Size = new System.Drawing.Size(thumbSize, thumbSize);
                pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                // A thumbnail click flips its check box, whose CheckedChanged then triggers the
                // redraw.
                pictureBox.Click += new EventHandler(this.cb_CheckedChanged);
                pictureBox.DoubleClick += new EventHandler(this.selectpb_DoubleClick);
                this.splitContainer1.Panel1.Controls.Add((Control) pictureBox);
                CheckBox checkBox = new CheckBox();
                checkBox.Text = imgs[index].name;
                ToolTip toolTip = new ToolTip();
                ValneVo.Add<ToolTip>(ref this.toolTipList1, toolTip);
                string desc = imgs[index].desc;
                // Storing the description on the Image itself lets redraw attach the same tooltip
                // to previews that share this Image.
                pictureBox.Image.Tag = (object) desc;
                toolTip.SetToolTip((Control) checkBox, desc.Trim());
                toolTip = new ToolTip();
                toolTip.SetToolTip((Control) pictureBox, desc.Trim());
                checkBox.Location = new System.Drawing.Point(index % columns * (thumbSize + 10), 121 + index / columns * (thumbSize + 48));
                checkBox.TextAlign = ContentAlignment.TopLeft;
                checkBox.CheckAlign = ContentAlignment.TopLeft;
                checkBox.CheckedChanged += new EventHandler(this.cb_CheckedChanged);
                checkBox.Font = new System.Drawing.Font("Ariel", 8f, FontStyle.Regular);
                checkBox.AutoSize = false;
                checkBox.Size = new System.Drawing.Size(thumbSize + 5, 48);
                // The picture and check box point at each other. cb_CheckedChanged and getImages
                // follow this link.
                pictureBox.Tag = (object) checkBox;
                checkBox.Tag = (object) pictureBox;
                this.splitContainer1.Panel1.Controls.Add((Control) checkBox);
                NORMETOPicPanel_PictureBox entry = new NORMETOPicPanel_PictureBox(checkBox, pictureBox);
                ValneVo.Add<NORMETOPicPanel_PictureBox>(ref this.pbList, entry);
                ContextMenu contextMenu = new ContextMenu();
                // The menu carries its entry so the rotate handlers can find the picture from the
                // clicked MenuItem.
                contextMenu.Tag = (object) entry;
                contextMenu.MenuItems.Add("Rotate Image Right", new EventHandler(this.rotatePicRight));
                contextMenu.MenuItems.Add("Rotate Image Left", new EventHandler(this.rotatePicLeft));
                pictureBox.ContextMenu = contextMenu;
            }
            this.splitContainer1.Panel1.Controls.Add((Control) this.btnRefreshSI);
            this.splitContainer1.Panel1.Controls.Add((Control) this.btnAddFile);
            this.splitContainer1.Panel1.Controls.Add((Control) this.chkSelectAll);
            this.btnRefreshSI.BringToFront();
            this.btnAddFile.BringToFront();
            this.chkSelectAll.BringToFront();
            this.redraw();
        }

        /// <summary>
        /// Returns the Image objects themselves, not copies, in Panel1 control order, which is the
        /// order setImages added them. Rotations made through the context menu are therefore
        /// included.
        /// </summary>
        public Image[] getImages()
        {
            List<Image> imageList = new List<Image>();
            foreach (Control control in this.splitContainer1.Panel1.Controls)
            {
                if (control is PictureBox && control.Tag is CheckBox && ((CheckBox) control.Tag).Checked)
                    imageList.Add(((PictureBox) control).Image);
            }
            return imageList.ToArray();
        }

        private void Pb_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Walks MenuItem to ContextMenu to Tag entry to PictureBox, giving up quietly at any
        /// missing link. The image is turned 90 degrees clockwise in place, so every preview
        /// sharing this Image is affected too.
        /// </summary>
        private void rotatePicRight(object sender, EventArgs e)
        {
            if (sender == null || !(sender is MenuItem))
                return;
            MenuItem menuItem = (MenuItem) sender;
            if (menuItem.Parent == null || !(menuItem.Parent is ContextMenu))
                return;
            ContextMenu contextMenu = (ContextMenu) menuItem.Parent;
            if (contextMenu.Tag == null || !(contextMenu.Tag is NORMETOPicPanel_PictureBox))
                return;
            NORMETOPicPanel_PictureBox tag = (NORMETOPicPanel_PictureBox) contextMenu.Tag;
            if (tag.Pb == null)
                return;
            PictureBox pb = tag.Pb;
            Image image = pb.Image;
            image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            // Reassigning the same Image and invalidating makes the thumbnail repaint with the new
            // orientation and aspect.
            pb.Image = ((Image) image);
            pb.Invalidate();
        }

        /// <summary>
        /// Mirror of rotatePicRight, turning 270 degrees clockwise, which is a quarter turn to the
        /// left.
        /// </summary>
        private void rotatePicLeft(object sender, EventArgs e)
        {
            if (sender == null || !(sender is MenuItem))
                return;
            MenuItem menuItem = (MenuItem) sender;
            if (menuItem.Parent == null || !(menuItem.Parent is ContextMenu))
                return;
            ContextMenu contextMenu = (ContextMenu) menuItem.Parent;
            if (contextMenu.Tag == null || !(contextMenu.Tag is NORMETOPicPanel_PictureBox))
                return;
            NORMETOPicPanel_PictureBox tag = (NORMETOPicPanel_PictureBox) contextMenu.Tag;
            if (tag.Pb == null)
                return;
            PictureBox pb = tag.Pb;
            Image image = pb.Image;
            image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            pb.Image = ((Image) image);
            pb.Invalidate();
        }

        /// <summary>
        /// Serves two events. From a PictureBox it only toggles the linked check box. That toggle
        /// re-enters this handler with the CheckBox as sender, and that call performs the redraw.
        /// </summary>
        public void cb_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is PictureBox && ((PictureBox) sender).Tag is CheckBox)
                ((CheckBox) ((PictureBox) sender).Tag).Checked = !((CheckBox) ((PictureBox) sender).Tag).Checked;
            else
                this.redraw();
        }

        /// <summary>
        /// Rebuilds Panel2 from the checked entries. Rows is the smallest r of at least 1 with 2^r
        /// &gt;= count, and columns is the ceiling of count/rows. Example: 5 checked gives rows 3
        /// and columns 2, so indices 0 to 4 land in rows 0,0,1,1,2. 3 checked gives 2 by 2, and 1
        /// gives 1 by 1. Each cell leaves a 20-pixel band at its top for the buttons.
        /// </summary>
        public void redraw()
        {
            if (this.refreshData == null)
                this.btnRefreshSI.Visible = false;
            if (this.addButton == null)
                this.btnAddFile.Visible = false;
            if (ValneVo.NotNullOrEmpty<ToolTip>(this.toolTipList2))
                foreach (ToolTip tt in this.toolTipList2)
                    NORMETOToolTip.Dispose(tt, (IWin32Window) null);
            // This removes the toggle and size buttons as well as old previews. With no selection
            // the method returns before the size buttons are re-added, so they stay hidden.
            this.splitContainer1.Panel2.Controls.Clear();
            // The pop-out toggle is offered when the control is already popped out or is not
            // hosted directly by a Form.
            if (this.oldwin != null || !(this.Parent is Form))
            {
                this.button1.Location = new System.Drawing.Point(this.splitContainer1.Panel2.Width - this.button1.Width - 23, 0);
                this.splitContainer1.Panel2.Controls.Add((Control) this.button1);
            }
            List<NORMETOPicPanel_PictureBox> normetoPicPanelPictureBoxList = NORMETOPicPanel_PictureBox.getSelected(this.pbList);
            if (!ValneVo.NotNullOrEmpty<NORMETOPicPanel_PictureBox>(normetoPicPanelPictureBoxList))
                return;
            int length = normetoPicPanelPictureBoxList.Count;
            int rows = 1;
            while (length > Math.Pow(2.0, rows))
                ++rows;
            int columns = normetoPicPanelPictureBoxList.Count / rows + (normetoPicPanelPictureBoxList.Count % rows > 0 ? 1 : 0);
            // Cell width divides the whole control's width, while cell height divides only
            // Panel2's height.
            int cellWidth = this.Width / columns;
            int cellHeight = this.splitContainer1.Panel2.Height / rows;
            for (int index = 0; index < normetoPicPanelPictureBoxList.Count; ++index)
            {
                PictureBox pictureBox = new PictureBox();
                pictureBox.Image = normetoPicPanelPictureBoxList[index].Pb.Image;
                int row = index / columns;
                pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox.Size = new System.Drawing.Size(cellWidth, cellHeight - 20);
                pictureBox.Location = new System.Drawing.Point(index % columns * cellWidth, row * cellHeight + 20);
                pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                pictureBox.DoubleClick += new EventHandler(this.selectpb_DoubleClick);
                this.splitContainer1.Panel2.Controls.Add((Control) pictureBox);
                pictureBox.BringToFront();
                if (normetoPicPanelPictureBoxList[index].Pb.Image.Tag is string)
                {
                    ToolTip toolTip = new ToolTip();
                    ValneVo.Add<ToolTip>(ref this.toolTipList2, toolTip);
                    toolTip.SetToolTip((Control) pictureBox, (string) normetoPicPanelPictureBoxList[index].Pb.Image.Tag);
                }
            }
            // Both size buttons share one spot. Bringing one to front decides which is clickable.
            // redraw favours btnFullSize, and the two click handlers swap them.
            this.btnFullSize.Location = new System.Drawing.Point(this.splitContainer1.Panel2.Width - this.btnFullSize.Width, 0);
            this.btnMinSize.Location = new System.Drawing.Point(this.splitContainer1.Panel2.Width - this.btnMinSize.Width, 0);
            this.splitContainer1.Panel2.Controls.Add((Control) this.btnMinSize);
            this.splitContainer1.Panel2.Controls.Add((Control) this.btnFullSize);
            this.button1.BringToFront();
            this.btnFullSize.BringToFront();
        }

        private void Panel2_SizeChanged(object sender, EventArgs e)
        {
            this.redraw();
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Pop-out/pop-in toggle. Popping out records parent, size and location, then adds the
        /// control to a new PicForm, which removes it from its old parent. Popping in reverses this
        /// and then closes the PicForm. That Close re-enters here through PicForm.OnClosing, but by
        /// then the form holds no controls, so the callback is skipped.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.oldwin == null)
            {
                if (this.Parent is Form)
                {
                    ((Form) this.Parent).Close();
                }
                else
                {
                    this.oldwin = this.Parent;
                    this.s = this.Size;
                    this.oldloc = this.Location;
                    this.oldloc = this.Location;
                    if (this.Parent is TabPage)
                        this.oldloc = new System.Drawing.Point(this.oldloc.X, this.oldloc.Y - ((TabPage) this.Parent).AutoScrollPosition.Y);
                    // Passing this handler means closing the window by its frame also runs the
                    // pop-in branch below.
                    PicForm picForm = new PicForm((EventHandler) this.button1_Click);
                    picForm.Text = "GarteLix Picture List";
                    picForm.Icon = this.FindForm().Icon;
                    picForm.Font = new System.Drawing.Font("Ariel", 8f, FontStyle.Regular);
                    picForm.MaximizeBox = true;
                    picForm.Size = new System.Drawing.Size(this.Size.Width + 60, this.Size.Height + 90);
                    picForm.Controls.Add((Control) this);
                    this.Location = new System.Drawing.Point(22, 25);
                    this.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    // At this point the parent is a Form but oldwin is set, so redraw still shows
                    // the toggle button for popping back in.
                    this.redraw();
                    picForm.Show();
                }
            }
            else
            {
                Form parent = (Form) this.Parent;
                this.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                this.Size = this.s;
                this.Location = this.oldloc;
                // Re-parenting must happen before parent.Close, so the form has no controls when
                // its closing hook checks.
                this.oldwin.Controls.Add((Control) this);
                this.oldwin = (Control) null;
                this.redraw();
                parent.Close();
                this.Focus();
            }
        }

        /// <summary>
        /// Copies the double-clicked picture, whether thumbnail or preview, into the shared popup,
        /// creating a new window only when none exists or it has been disposed. The copy shares the
        /// source Image and starts at the source's size, with the window 60 by 90 larger.
        /// </summary>
        private void selectpb_DoubleClick(object sender, EventArgs e)
        {
            PictureBox pictureBox1 = (PictureBox) sender;
            PictureBox pictureBox2 = new PictureBox();
            pictureBox2.Size = pictureBox1.Size;
            pictureBox2.Location = new System.Drawing.Point(21, 24);
            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            pictureBox2.Image = pictureBox1.Image;
            if (this.popwin == null || this.popwin.Disposing || this.popwin.IsDisposed)
            {
                this.popwin = (Form) new Form();
                this.popwin.Text = "GarteLix Picture";
                this.popwin.Icon = pictureBox1.FindForm().Icon;
                if (pictureBox1.Font != null)
                    this.popwin.Font = pictureBox1.Font;
                this.popwin.MaximizeBox = true;
                this.popwin.Size = new System.Drawing.Size(pictureBox1.Size.Width + 60, pictureBox1.Size.Height + 90);
                this.popwin.Controls.Add((Control) pictureBox2);
                this.popwin.Show();
            }
            else
            {
                this.popwin.Controls.Clear();
                this.popwin.Controls.Add((Control) pictureBox2);
            }
            this.popwin.BringToFront();
            this.popwin.Focus();
        }

        private void NORMETOPicPanel_Resize(object sender, EventArgs e)
        {
            this.redraw();
        }

        private void btnRefreshSI_Click(object sender, EventArgs e)
        {
            if (this.refreshData == null)
                return;
            this.refreshData(sender, e);
        }

        /// <summary>
        /// Collapsing Panel1 gives the previews the whole control. Panel2's resize then triggers
        /// redraw.
        /// </summary>
        private void btnFullSize_Click(object sender, EventArgs e)
        {
            this.splitContainer1.Panel1Collapsed = true;
            this.splitContainer1.Panel1.Hide();
            this.btnMinSize.BringToFront();
        }

        private void btnMinSize_Click(object sender, EventArgs e)
        {
            this.splitContainer1.Panel1Collapsed = false;
            this.splitContainer1.Panel1.Show();
            this.btnFullSize.BringToFront();
        }

        /// <summary>
        /// Setting each box fires its own CheckedChanged, and so a redraw, for every box whose
        /// value changes. Checking then redraws once more, while clearing asks the owner to reload
        /// through Init.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            NORMETOPicPanel_PictureBox.setChecked(this.pbList, this.chkSelectAll.Checked);
            if (this.chkSelectAll.Checked)
                this.redraw();
            else
                this.Init();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed split layout at 620 by 444 with a 155-pixel upper pane. Resizes of both
        /// the control and Panel2 are wired to redraw.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.btnAddFile = new Button();
            this.btnRefreshSI = new Button();
            this.btnFullSize = new Button();
            this.button1 = new Button();
            this.btnMinSize = new Button();
            this.chkSelectAll = new CheckBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            this.splitContainer1.BackColor = System.Drawing.SystemColors.MenuText;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.splitContainer1.Panel1.Controls.Add((Control) this.chkSelectAll);
            this.splitContainer1.Panel1.Controls.Add((Control) this.btnAddFile);
            this.splitContainer1.Panel1.Controls.Add((Control) this.btnRefreshSI);
            this.splitContainer1.Panel1.Paint += new PaintEventHandler(this.splitContainer1_Panel1_Paint);
            this.splitContainer1.Panel2.BackColor = Color.LightGray;
            this.splitContainer1.Panel2.Controls.Add((Control) this.btnFullSize);
            this.splitContainer1.Panel2.Controls.Add((Control) this.button1);
            this.splitContainer1.Panel2.Controls.Add((Control) this.btnMinSize);
            this.splitContainer1.Panel2.Resize += new EventHandler(this.Panel2_SizeChanged);
            this.splitContainer1.Size = new System.Drawing.Size(620, 444);
            this.splitContainer1.SplitterDistance = 155;
            this.splitContainer1.TabIndex = 0;
            this.btnAddFile.BackgroundImage = (Image) Files1.Properties.Resources.AddFile;
            this.btnAddFile.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnAddFile.Location = new System.Drawing.Point(22, 0);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(20, 20);
            this.btnAddFile.TabIndex = 10009;
            this.btnAddFile.UseVisualStyleBackColor = true;
            this.btnAddFile.Click += new EventHandler(this.btnAddFile_Click);
            this.btnRefreshSI.BackgroundImage = (Image) Files1.Properties.Resources.refresh;
            this.btnRefreshSI.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRefreshSI.Location = new System.Drawing.Point(0, 0);
            this.btnRefreshSI.Name = "btnRefreshSI";
            this.btnRefreshSI.Size = new System.Drawing.Size(20, 20);
            this.btnRefreshSI.TabIndex = 10008;
            this.btnRefreshSI.UseVisualStyleBackColor = true;
            this.btnRefreshSI.Click += new EventHandler(this.btnRefreshSI_Click);
            this.btnFullSize.BackgroundImage = (Image) Files1.Properties.Resources.FullSizeArrow;
            this.btnFullSize.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnFullSize.Location = new System.Drawing.Point(596, 1);
            this.btnFullSize.Name = "btnFullSize";
            this.btnFullSize.Size = new System.Drawing.Size(20, 20);
            this.btnFullSize.TabIndex = 1;
            this.btnFullSize.UseVisualStyleBackColor = true;
            this.btnFullSize.Click += new EventHandler(this.btnFullSize_Click);
            this.button1.BackgroundImage = (Image) Files1.Properties.Resources.resize;
            this.button1.BackgroundImageLayout = ImageLayout.Stretch;
            this.button1.Location = new System.Drawing.Point(575, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(17, 17);
            this.button1.TabIndex = 0;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.btnMinSize.BackgroundImage = (Image) Files1.Properties.Resources.MinSizeArrow3;
            this.btnMinSize.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnMinSize.Location = new System.Drawing.Point(596, 2);
            this.btnMinSize.Name = "btnMinSize";
            this.btnMinSize.Size = new System.Drawing.Size(20, 20);
            this.btnMinSize.TabIndex = 2;
            this.btnMinSize.UseVisualStyleBackColor = true;
            this.btnMinSize.Click += new EventHandler(this.btnMinSize_Click);
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(48, 3);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(70, 17);
            this.chkSelectAll.TabIndex = 10010;
            this.chkSelectAll.Text = "Select All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new EventHandler(this.chkSelectAll_CheckedChanged);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add((Control) this.splitContainer1);
            this.Name = "NORMETOPicPanel";
            this.Size = new System.Drawing.Size(620, 444);
            this.Resize += new EventHandler(this.NORMETOPicPanel_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One image to show: im is displayed, name becomes the thumbnail caption, and desc becomes
        /// the tooltip on both the thumbnail and its preview.
        /// </summary>
        public class ImageNameDesc
        {
            public Image im;
            public string name;
            public string desc;
        }

        /// <summary>
        /// Pairs one thumbnail's check box with its picture, so selection and rotation can reach
        /// both.
        /// </summary>
        public class NORMETOPicPanel_PictureBox
        {
            private CheckBox cb;
            private PictureBox pb;

            public CheckBox Cb
            {
                get
                {
                    return this.cb;
                }
            }

            public PictureBox Pb
            {
                get
                {
                    return this.pb;
                }
            }

            public NORMETOPicPanel_PictureBox(CheckBox cb, PictureBox pb)
            {
                this.cb = cb;
                this.pb = pb;
            }

            /// <summary>
            /// Returns the entries whose check box is checked and whose picture exists. The result
            /// starts as null and stays null when the input is empty or nothing qualifies, which
            /// redraw treats as an empty selection.
            /// </summary>
            public static List<NORMETOPicPanel_PictureBox> getSelected(List<NORMETOPicPanel_PictureBox> list)
            {
                if (!ValneVo.NotNullOrEmpty<NORMETOPicPanel_PictureBox>(list))
                    return (List<NORMETOPicPanel_PictureBox>) null;
                List<NORMETOPicPanel_PictureBox> pictureBoxList = (List<NORMETOPicPanel_PictureBox>) null;
                foreach (NORMETOPicPanel_PictureBox normetoPicPanelPictureBox in list)
                {
                    if (normetoPicPanelPictureBox.cb != null && normetoPicPanelPictureBox.pb != null && normetoPicPanelPictureBox.cb.Checked)
                        ValneVo.Add<NORMETOPicPanel_PictureBox>(ref pictureBoxList, normetoPicPanelPictureBox);
                }
                return pictureBoxList;
            }

            /// <summary>
            /// Sets every present check box to value and skips entries without one. A null or empty
            /// list does nothing.
            /// </summary>
            public static void setChecked(List<NORMETOPicPanel_PictureBox> list, bool value)
            {
                if (!ValneVo.NotNullOrEmpty<NORMETOPicPanel_PictureBox>(list))
                    return;
                foreach (NORMETOPicPanel_PictureBox pictureBox in list)
                {
                    if (pictureBox.cb != null)
                        pictureBox.cb.Checked = value;
                }
            }
        }
    }

    /// <summary>
    /// The temporary window that hosts a popped-out PicturePanel.
    /// </summary>
    public class PicForm : Form
    {
        /// <summary>
        /// Called on closing to move the hosted panel back to its previous parent.
        /// </summary>
        public EventHandler eh;

        public PicForm(EventHandler _eh)
        {
            this.eh = _eh;
        }

        /// <summary>
        /// Calls the callback only while the form still hosts the panel. This stops the pop-in
        /// path, which empties the form and then closes it, from running twice.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.Controls.Count > 0)
                this.eh((object) null, (EventArgs) null);
        }
    }
}
