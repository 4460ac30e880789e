/*
 * Keeps at most one window open with two tabs, one for order groups and one for result groups. The
 * static field and lockObj are shared by show, clear and the FormClosing handler. show and clear
 * both run their work synchronously on the UI thread through the main page control, and each logs
 * a start and an end entry. show creates the window or brings the existing one back, clear closes
 * it, and closing it by hand resets the field so the next show builds a new one.
 */
#region using

using System;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

using VelteRix;

#endregion using

namespace Callaren
{
  public class OrderResultGroupForm: Form
  {
    #region setup

    public class Settings: UISettings
    {
      public Settings(int acctid)
        : base(acctid)
      {
      }
    }

    #endregion setup

    #region static methods

    /// <summary>
    /// The single live window, or null when none is open; only show sets it, while clear and
    /// this_FormClosing reset it.
    /// </summary>
    private static OrderResultGroupForm orderResultGroupForm = null;
    /// <summary>
    /// Guards orderResultGroupForm across show, clear and the closing handler.
    /// </summary>
    private static readonly Object lockObj = new Object();

    public static void show(Settings settings)
    {
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
      UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
      {
        lock (lockObj)
        {
          // The settings argument is used only when a new window is built; if one already exists,
          // it is reused with its original settings.
          if (orderResultGroupForm == null)
          {
            orderResultGroupForm = new OrderResultGroupForm(settings);
            orderResultGroupForm.Show();
          }
          else
          {
            // A hidden window is made visible again rather than rebuilt.
            if (!orderResultGroupForm.Visible) orderResultGroupForm.Visible = true;
            orderResultGroupForm.BringToFront();
          }
        }
      }));
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
    }

    public static void clear()
    {
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
      UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(() =>
      {
        lock (lockObj)
        {
          if (orderResultGroupForm != null)
          {
            // The handler is detached before Close, and the field is cleared on the next line
            // instead.
            orderResultGroupForm.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this_FormClosing); //Clear the FormClosing event
            orderResultGroupForm.Close();
            orderResultGroupForm = null;
          }
        }
      }));
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
    }

    #endregion static methods

    #region props

    public Settings UiSettings { get { return uiSettings; } }

    #endregion props

    #region data

    private Settings uiSettings;

    #endregion data

    #region constructor/destructor

    public OrderResultGroupForm(Settings settings)
    {
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
      uiSettings = settings;

      InitializeComponent();
      // Without this handler, a window closed by the user would stay in the static field, and show
      // would try to bring a closed form to the front.
      FormClosing += new System.Windows.Forms.FormClosingEventHandler(this_FormClosing);

      // Both tabs are set up in AllPatients mode for the same account id; this is skipped when the
      // form is opened in the designer.
      if (!this.DesignMode)
      {
        orderGroupCtrl.setup(new ItemizedGroupCtrl.Settings(ItemizedGroupCtrl.Mode.AllPatients, settings.acctid));
        resultGroupCtrl.setup(new ItemizedGroupCtrl.Settings(ItemizedGroupCtrl.Mode.AllPatients, settings.acctid));
      }
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
    }


    protected override void Dispose(bool disposing)
    {
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
    }

    #endregion constructor/destructor

    #region event handlers

    /// <summary>
    /// Static, so clear can remove the same delegate it was added with; it clears the field
    /// whichever form raised the event.
    /// </summary>
    static void this_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
      lock (lockObj)
      {
        orderResultGroupForm = null;
      }
      TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
    }

    #endregion event handlers

    #region methods modified from base

    #endregion methods modified from base

    #region methods

    #endregion methods

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TabControl tabControl1;
    private TabPage orderGroupTP;
    private TabPage resultGroupTP;
    private OrderGroupCtrl orderGroupCtrl;
    private ResultGroupCtrl resultGroupCtrl;


    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderResultGroupForm));
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.orderGroupTP = new System.Windows.Forms.TabPage();
      this.orderGroupCtrl = new Callaren.OrderGroupCtrl();
      this.resultGroupTP = new System.Windows.Forms.TabPage();
      this.resultGroupCtrl = new Callaren.ResultGroupCtrl();
      this.tabControl1.SuspendLayout();
      this.orderGroupTP.SuspendLayout();
      this.resultGroupTP.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      this.tabControl1.Controls.Add(this.orderGroupTP);
      this.tabControl1.Controls.Add(this.resultGroupTP);
      this.tabControl1.Location = new System.Drawing.Point(0, 0);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(860, 355);
      this.tabControl1.TabIndex = 0;
      // 
      // orderGroupTP
      // 
      this.orderGroupTP.Controls.Add(this.orderGroupCtrl);
      this.orderGroupTP.Location = new System.Drawing.Point(4, 22);
      this.orderGroupTP.Name = "orderGroupTP";
      this.orderGroupTP.Padding = new System.Windows.Forms.Padding(3);
      this.orderGroupTP.Size = new System.Drawing.Size(852, 329);
      this.orderGroupTP.TabIndex = 0;
      this.orderGroupTP.Text = "Order Groups";
      this.orderGroupTP.UseVisualStyleBackColor = true;
      // 
      // orderGroupCtrl
      // 
      this.orderGroupCtrl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      this.orderGroupCtrl.Location = new System.Drawing.Point(0, 0);
      this.orderGroupCtrl.MinimumSize = new System.Drawing.Size(853, 323);
      this.orderGroupCtrl.Name = "orderGroupCtrl";
      this.orderGroupCtrl.Size = new System.Drawing.Size(853, 323);
      this.orderGroupCtrl.TabIndex = 1;
      // 
      // resultGroupTP
      // 
      this.resultGroupTP.Controls.Add(this.resultGroupCtrl);
      this.resultGroupTP.Location = new System.Drawing.Point(4, 22);
      this.resultGroupTP.Name = "resultGroupTP";
      this.resultGroupTP.Padding = new System.Windows.Forms.Padding(3);
      this.resultGroupTP.Size = new System.Drawing.Size(852, 329);
      this.resultGroupTP.TabIndex = 1;
      this.resultGroupTP.Text = "ResultGroups";
      this.resultGroupTP.UseVisualStyleBackColor = true;
      // 
      // resultGroupCtrl
      // 
      this.resultGroupCtrl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
      this.resultGroupCtrl.Location = new System.Drawing.Point(0, 0);
      this.resultGroupCtrl.MinimumSize = new System.Drawing.Size(853, 323);
      this.resultGroupCtrl.Name = "resultGroupCtrl";
      this.resultGroupCtrl.Size = new System.Drawing.Size(853, 323);
      this.resultGroupCtrl.TabIndex = 0;
      // 
      // OrderResultGroupForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(859, 354);
      this.Controls.Add(this.tabControl1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(875, 393);
      this.Name = "OrderResultGroupForm";
      this.Text = "Order and Result Groups";
      this.tabControl1.ResumeLayout(false);
      this.orderGroupTP.ResumeLayout(false);
      this.resultGroupTP.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion


  }
}
