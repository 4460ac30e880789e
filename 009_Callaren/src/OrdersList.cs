/*
 * Lists the non-medication orders for an account and provider, and lets the user add, view or
 * remove them. Initialize must run first: it stores the account, admin and provider and fills the
 * list. Each row's Tag holds its orderWrapper, which the buttons and double-click read back. Add
 * and view open a modal dialog hosting an OrdersWindow, and the list is rebuilt after OK; remove
 * deletes the order's file through admin and also rebuilds.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using VelteRix;

using normeto.opti.utilities;
using normeto.libs;
using System.Linq;

namespace Callaren
{
  public class OrdersList : UserControl
  {
    protected int acctid;
    protected NORMETOAdmin admin;
    protected Employee provider;

    public OrdersList()
    {
      InitializeComponent();
      // Clicking a column header sorts through the shared utility handler.
      labOrdersListView.ColumnClick += new ColumnClickEventHandler(normeto.opti.utilities.Utilities.columnClick);
    }

    /// <summary>
    /// Until this runs with a non-null admin and provider, ShowOrderDialog does nothing.
    /// </summary>
    public void Initialize(int acctid, NORMETOAdmin admin, Employee provider)
    {
      this.acctid = acctid;
      this.admin = admin;
      this.provider = provider;
      PopulateListView();
    }

    private void buttonUpdate_Click(object sender, EventArgs e)
    {
      if (labOrdersListView.SelectedItems.Count > 0)
        ShowOrderDialog(labOrdersListView.SelectedItems[0].Tag as orderWrapper);
    }

    private void buttonAdd_Click(object sender, EventArgs e)
    {
      // Every order added here is a Radiology/Imaging order with an empty radiology item.
      var x = BasicOrder.createBasic();
      x.Type = "Radiology/Imaging";
      x.Item = new BasicOrderRadOrder();
      ShowOrderDialog(new orderWrapper(x, acctid, provider));
    }

    private void labOrdersListView_DoubleClick(object sender, EventArgs e)
    {
      if (labOrdersListView.SelectedItems == null || labOrdersListView.SelectedItems.Count < 1)
        return;
      ShowOrderDialog(labOrdersListView.SelectedItems[0].Tag as orderWrapper);
    }

    private void ShowOrderDialog(orderWrapper wrap)
    {
      // Returns silently if Initialize was not called or was given null.
      if (admin == null || provider == null)
        return;
      // AutoSize stays on while the window is added so the form grows to fit it, and that size
      // becomes the minimum; AutoSize is then turned off so the user can enlarge the form and the
      // anchored window stretches with it.
      Form ordersForm = new System.Windows.Forms.Form();
      ordersForm.Icon = this.ParentForm.Icon;
      ordersForm.StartPosition = FormStartPosition.CenterParent;
      ordersForm.AutoSize = true;
      OrdersWindow win = new OrdersWindow(wrap);
      ordersForm.Controls.Add(win);
      ordersForm.MinimumSize = ordersForm.Size;
      win.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ordersForm.AutoSize = false;
      if (ordersForm.ShowDialog(this) == DialogResult.OK)
      {
        // The selection is restored by position, not by order. For example, if row 3 was selected
        // and the rebuilt list has at least 4 rows, row 3 is selected again; with 3 rows or fewer,
        // row 0 is selected. If the row order changed, row 3 may now be a different order.
        int selectIndex = -1;
        if (labOrdersListView.SelectedIndices.Count > 0)
          selectIndex = labOrdersListView.SelectedIndices[0];

        PopulateListView();
        if (selectIndex != -1 && selectIndex < labOrdersListView.Items.Count)
        {
          labOrdersListView.Items[selectIndex].Selected = true;
        }
        else if (labOrdersListView.Items.Count > 0)
        {
          labOrdersListView.Items[0].Selected = true;
        }

      }
    }

    private void PopulateListView()
    {
      labOrdersListView.Items.Clear();

      // listOrders returns an audit wrapper through the out parameter, and it is logged as a View
      // action before any rows are built.
      AuditLog_RecordAction.AddWrapper addWrap=null;
      var list = orderWrapper.listOrders(acctid, provider,out addWrap);
      AuditLog_RecordAction.convertAndAdd2(addWrap,NORMETOAdmin.DataActionType.View,"Displaying", "in list");
      for (int i = 0; i < list.Count; i++)
      {
        var orderWrapper = list[i];
        // Medication orders are left out of this list, and radiology orders are drawn in navy.
        if (orderWrapper.Order.Type != "Medication")
        {
          // The four cells follow the designer's column order: date, number, name and status text.
          ListViewItem item =
              new ListViewItem(
                new[]
                {
                  NORMETOAdmin.displayDate(orderWrapper.Order.Date),
                  orderWrapper.Order.OrderID, 
                  orderWrapper.Order.Name,
                  SelectableItem.getText(SelectableItem.orderstatus, orderWrapper.Order.Status)
                });
          item.Tag = orderWrapper;
          
          if (orderWrapper.Order.Type == "Radiology/Imaging")
            item.ForeColor = System.Drawing.Color.Navy;
          labOrdersListView.Items.Add(item);
        }
      }
    }

    private void button1_Click(object sender, EventArgs e)
    {
      if (labOrdersListView.SelectedItems.Count > 0)
      {
        deleteOrder(labOrdersListView.SelectedItems[0].Tag as orderWrapper);
      }
    }

    private void deleteOrder(orderWrapper orderWrapper)
    {
      // Removes the order's file by its fid under the OrderGroup view type, with no confirmation,
      // and then rebuilds the list.
      admin.removeEHRFile(orderWrapper.fid, normeto.libs.NORMETOAdmin.DataViewType.OrderGroup);
      PopulateListView();
    }

    #region Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.buttonUpdate = new System.Windows.Forms.Button();
      this.buttonAdd = new System.Windows.Forms.Button();
      this.labOrdersListView = new System.Windows.Forms.ListView();
      this.labOrderDateColumn = new System.Windows.Forms.ColumnHeader();
      this.labOrderIdColumn = new System.Windows.Forms.ColumnHeader();
      this.labOrderNameColumn = new System.Windows.Forms.ColumnHeader();
      this.labOrderStatusColumn = new System.Windows.Forms.ColumnHeader();
      this.button1 = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // buttonUpdate
      // 
      this.buttonUpdate.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
      this.buttonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
      this.buttonUpdate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonUpdate.ForeColor = System.Drawing.Color.White;
      this.buttonUpdate.Location = new System.Drawing.Point(109, 134);
      this.buttonUpdate.Name = "buttonUpdate";
      this.buttonUpdate.Size = new System.Drawing.Size(103, 23);
      this.buttonUpdate.TabIndex = 2;
      this.buttonUpdate.Text = "View Details";
      this.buttonUpdate.UseVisualStyleBackColor = false;
      this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
      // 
      // buttonAdd
      // 
      this.buttonAdd.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
      this.buttonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
      this.buttonAdd.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonAdd.ForeColor = System.Drawing.Color.White;
      this.buttonAdd.Location = new System.Drawing.Point(0, 134);
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.Size = new System.Drawing.Size(103, 23);
      this.buttonAdd.TabIndex = 3;
      this.buttonAdd.Text = "Add Order";
      this.buttonAdd.UseVisualStyleBackColor = false;
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // labOrdersListView
      // 
      this.labOrdersListView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      this.labOrdersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.labOrderDateColumn,
            this.labOrderIdColumn,
            this.labOrderNameColumn,
            this.labOrderStatusColumn});
      this.labOrdersListView.FullRowSelect = true;
      this.labOrdersListView.GridLines = true;
      this.labOrdersListView.HideSelection = false;
      this.labOrdersListView.Location = new System.Drawing.Point(0, 0);
      this.labOrdersListView.MultiSelect = false;
      this.labOrdersListView.Name = "labOrdersListView";
      this.labOrdersListView.Size = new System.Drawing.Size(554, 128);
      this.labOrdersListView.TabIndex = 21;
      this.labOrdersListView.UseCompatibleStateImageBehavior = false;
      this.labOrdersListView.View = System.Windows.Forms.View.Details;
      this.labOrdersListView.DoubleClick += new System.EventHandler(this.labOrdersListView_DoubleClick);
      // 
      // labOrderDateColumn
      // 
      this.labOrderDateColumn.Text = "Date";
      this.labOrderDateColumn.Width = 88;
      // 
      // labOrderIdColumn
      // 
      this.labOrderIdColumn.Text = "Number";
      this.labOrderIdColumn.Width = 105;
      // 
      // labOrderNameColumn
      // 
      this.labOrderNameColumn.Text = "Name";
      this.labOrderNameColumn.Width = 231;
      // 
      // labOrderStatusColumn
      // 
      this.labOrderStatusColumn.Text = "Order Status";
      this.labOrderStatusColumn.Width = 175;
      // 
      // button1
      // 
      this.button1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
      this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
      this.button1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.button1.ForeColor = System.Drawing.Color.White;
      this.button1.Location = new System.Drawing.Point(426, 134);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(125, 23);
      this.button1.TabIndex = 22;
      this.button1.Text = "Remove Order";
      this.button1.UseVisualStyleBackColor = false;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // OrdersList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.button1);
      this.Controls.Add(this.labOrdersListView);
      this.Controls.Add(this.buttonAdd);
      this.Controls.Add(this.buttonUpdate);
      this.Name = "OrdersList";
      this.Size = new System.Drawing.Size(554, 157);
      this.ResumeLayout(false);

    }

    #endregion

    #region member fileds
    private Button buttonUpdate;
    private Button buttonAdd;
    private ListView labOrdersListView;
    private ColumnHeader labOrderDateColumn;
    private ColumnHeader labOrderIdColumn;
    private ColumnHeader labOrderNameColumn;
    private ColumnHeader labOrderStatusColumn;
    private System.ComponentModel.IContainer components = null;
    private Button button1;
    #endregion member fileds

  }
}
