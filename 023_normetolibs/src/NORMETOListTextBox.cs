/*
 * A text box that offers several ways to pick a value. A per-line table of choices (f9s) is shown
 * in a shared context menu by F9, by a shared F9 button or on focus, and fills the box on F8.
 * Earlier values (old_data) appear in a shared list box placed under the box. Typed text is
 * completed against the first row of choices. One list box, one context menu and one F9 button are
 * created statically and moved between instances: OnGotFocus attaches the button and the list to
 * the focused box's parent, and OnLostFocus or lb_lf detach the list again. Keys go through
 * field_kp for the box and lb_ke for the list, and lb_ke, lb_dc and hidelb act on current_focus
 * from the base class. A menu click reaches setMI, which writes to the line number that showMenu
 * stored as a string in the menu's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
  /// <summary>
  /// Single-line boxes use row 0 of f9s, and multiline boxes use the row matching the caret's line.
  /// Old values are stored with a leading date that removeDate strips and getDate reads.
  /// </summary>
  public class NORMETOListTextBox : NORMETOTextBox, IDisposable
  {
    /// <summary>
    /// Shared by all instances. field_kp sets it when the last key was Back or Delete, and
    /// OnTextChanged then skips completion so deleted text is not put straight back.
    /// </summary>
    private static bool back;
    protected static readonly object cm_lockObj = new object();
    protected static ContextMenuStrip _cm;

    /// <summary>
    /// Off the main thread the getter returns null and the setter does nothing, so showMenu, which
    /// dereferences the result directly, must run on the UI thread.
    /// </summary>
    public static ContextMenuStrip cm
    {
      get
      {
        if (!BasicUtilities.IsMainThread)
          return null;
        else
        {
          lock (cm_lockObj)
          {
            return _cm;
          }
        }
      }
      set
      {
        if (!BasicUtilities.IsMainThread)
          return;
        lock (cm_lockObj)
        {
          _cm = value;
        }
      }
    }

    public int count = 0;
    /// <summary>
    /// Jagged table of choices: the outer index is the line number from getNumLine (0 for
    /// single-line boxes) and each inner array lists that line's choices. Entries may be strings or
    /// other objects, which are displayed through ToString and kept as Tag values.
    /// </summary>
    public object[][] f9s;
    /// <summary>
    /// Passed to the "Edit Field Info" menu entry that showMenu adds, which editFieldInfo opens.
    /// </summary>
    public MedComp_FieldInfo mcFi;
    /// <summary>
    /// When true, showOLDBox keeps the old-values list hidden and Return inside the list does not
    /// copy the selection.
    /// </summary>
    public static bool hide_lb = false;
    public static MouseEventHandler hidelbEH;
    /// <summary>
    /// Lets a read-only box still handle keys in field_kp and still open the menu on focus in
    /// OnGotFocus.
    /// </summary>
    public bool isDrugField = false;
    public EventHandler<EventArgs> oldValSelEH = null;

    /// <summary>
    /// Created once by the static constructor, so every instance subscribes the same delegate
    /// instances.
    /// </summary>
    public static KeyEventHandler keh;
    public static KeyPressEventHandler kpeh;

    protected static readonly object lb_lockObj = new object();
    protected static ListBox _lb;

    /// <summary>
    /// Same main-thread rule as cm: other threads get null and cannot replace the shared list.
    /// </summary>
    public static ListBox lb
    {
      get
      {
        if (!BasicUtilities.IsMainThread)
          return null;
        else
        {
          lock (lb_lockObj)
          {
            return _lb;
          }
        }
      }
      set
      {
        if (!BasicUtilities.IsMainThread)
          return;
        lock (lb_lockObj)
        {
          _lb = value;
        }
      }
    }
    /// <summary>
    /// Created lazily by OnMouseHover and released in Dispose.
    /// </summary>
    public ToolTip tt;

    // to suggest if user want to choose one of old texts
    public List<string> old_data;

    /// <summary>
    /// Holds the inverse of the constructor's show_new flag. When true, focusing the box shows the
    /// old-values list and Down or Return work on that list.
    /// </summary>
    protected bool show_old = false;
    /// <summary>
    /// With recPage_selectAll on, this makes the select-all happen once per visit, either on focus
    /// without a mouse button or on the first mouse-up. OnLeave resets it.
    /// </summary>
    protected bool alreadyFocused;
    protected bool selectMulti;

    /// <summary>
    /// The constructor sets this to true. It decides whether showMenu offers the select-multiple
    /// entry, and whether OnTextChanged skips completion for text joined with " | ".
    /// </summary>
    public bool MultiSelect
    {
      get
      {
        return this.selectMulti;
      }
      set
      {
        this.selectMulti = value;
      }
    }

    /// <summary>
    /// When true, the F9 button is always placed over the right end of the box instead of beside
    /// it.
    /// </summary>
    public static bool alwaysInside = false;
    protected static readonly object f9butt_lockObj = new object();
    protected static Button _f9Butt;

    /// <summary>
    /// A single button that is moved to whichever box has focus. Its Tag names that box for
    /// f9click.
    /// </summary>
    public static Button f9Butt
    {
      get
      {
        if (!BasicUtilities.IsMainThread)
          return null;
        else
        {
          lock (f9butt_lockObj)
          {
            return _f9Butt;
          }
        }
      }
      set
      {
        if (!BasicUtilities.IsMainThread)
          return;
        lock (f9butt_lockObj)
        {
          _f9Butt = value;
        }
      }
    }

    /// <summary>
    /// Exceptions while creating the handlers or the shared controls are swallowed.
    /// </summary>
    static NORMETOListTextBox()
    {
      try
      {
        keh = new KeyEventHandler(field_kp);
        hidelbEH = new MouseEventHandler(hidelb);
        kpeh = new KeyPressEventHandler(remove_Beep);
        initializeStatic();
      }
      catch (System.Exception)
      {
      }
    }

    /// <summary>
    /// Attaches none of the key or mouse handlers and leaves f9s and old_data null.
    /// </summary>
    public NORMETOListTextBox()
    {
      count = 0;
    } // end constructor

    public NORMETOListTextBox(bool show_new, int width, int height, Control parent, object[][] cm_data, BorderStyle bs)
      : this(show_new, width, height, parent, cm_data, bs, null)
    {
    }

    /// <summary>
    /// Heights above 23 make the box multiline. Otherwise kpeh is attached so that Enter and Escape
    /// do not produce a character in the single-line box.
    /// </summary>
    public NORMETOListTextBox(bool show_new, int width, int height, Control parent, object[][] cm_data, BorderStyle bs, EventHandler<EventArgs> oldValSelEH)
    {
      count = 0;
      this.BorderStyle = bs;
      show_old = !show_new;

      this.Width = width;
      this.Height = height;

      if (height > 23)
      {
        this.Multiline = true;
      }
      else
      {
        this.KeyPress += kpeh;
      }

      old_data = new List<string>();
      f9s = cm_data;

      this.KeyDown += keh;

      this.MouseDown += hidelbEH;
      this.selectMulti = true;
      this.oldValSelEH = oldValSelEH;
    }

    /// <summary>
    /// True only when the Tag holds an array of SelectableItem.
    /// </summary>
    public bool isSelectableItem()
    {
      if (this.Tag != null && this.Tag is normeto.opti.utilities.SelectableItem[])
        return true;
      else
        return false;
    }
    public void setMcFi(MedComp_FieldInfo mcFi)
    {
      this.mcFi = mcFi;
    }

    /// <summary>
    /// Routes to Dispose(true) so the tooltip is released and f9s cleared before the base disposal.
    /// </summary>
    public new void Dispose()
    {
      this.Dispose(true);
    }
    protected override void Dispose(bool disposing)
    {
      normeto.opti.utilities.NORMETOToolTip.Dispose(tt, null);
      f9s = null;
      base.Dispose(disposing);
    }

    /// <summary>
    /// Entries are read back by getDate, which parses the first 10 characters, and by removeDate,
    /// which drops the first 11.
    /// </summary>
    public virtual void addOldData(string temp)
    {
      old_data.Add(temp);
    }


    /// <summary>
    /// Owner-draw handler that showOLDBox attaches for multiline boxes. It reads the item text from
    /// the shared list, not from sender, and draws it into the whole item rectangle so long text
    /// wraps inside the taller items. Text is white on the highlight colour and black otherwise.
    /// </summary>
    public static void DrawCurrentItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
    {
      if (e.Index >= 0)
      {
        string text = lb.Items[e.Index].ToString();
        e.DrawFocusRectangle();
        e.DrawBackground();

        Brush brush = Brushes.Black;

        if (e.BackColor.ToKnownColor().Equals(KnownColor.Highlight))
        {
          brush = Brushes.White;
        }

        e.Graphics.DrawString(text, lb.Font, brush,
             new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));

      }
    }

    /// <summary>
    /// Copies the first old value, without its date prefix, into the box. Nothing happens when the
    /// list is null or empty or the first entry is empty.
    /// </summary>
    public static void f10click(NORMETOListTextBox tb)
    {
      if (tb.old_data != null && tb.old_data.Count != 0 && !string.IsNullOrEmpty(tb.old_data[0]))
      {
        tb.Text = removeDate(tb.old_data[0]);
      }
    }
    /// <summary>
    /// With no date this acts like F10. Otherwise it takes the first old value whose prefix parses
    /// to the same calendar day, compared by Date only so the time of day is ignored. Without a
    /// match the text becomes empty.
    /// </summary>
    public static void setToDatePreviousVal(NORMETOListTextBox tb, DateTime? date)
    {
      if (!date.HasValue)
        f10click(tb);
      else
      {
        string newText = "";
        if (tb.old_data != null)
        {
          for (int i = 0; i < tb.old_data.Count; i++)
          {
            if (!string.IsNullOrEmpty(tb.old_data[i]))
            {
              DateTime? compDate = getDate(tb.old_data[i]);
              if (compDate.HasValue)
                if (DateTime.Compare(compDate.Value.Date, date.Value.Date) == 0)
                {
                  newText = removeDate(tb.old_data[i]);
                  break;
                }
            }
          }
        }
        // The box is focused first and OnLeave is run afterwards, so leave processing sees the new
        // text as if the user had typed it.
        tb.Focus();
        tb.Text = newText;
        tb.OnLeave();
      }
    }

    /// <summary>
    /// Single-line boxes take the first choice of row 0, and a non-string choice is also stored in
    /// Tag. Multiline boxes get one line per row, built from each row's first choice.
    /// </summary>
    public static void f8click(Control c)
    {
      if (c == null || !(c is NORMETOListTextBox))
        return;

      NORMETOListTextBox tb = (NORMETOListTextBox)c;
      if (!tb.Multiline)
      {
        if (tb.f9s != null && tb.f9s.Length > 0 && tb.f9s[0] != null &&
            tb.f9s[0].Length > 0 && tb.f9s[0][0] != null &&
            !tb.f9s[0][0].ToString().Trim().Equals(""))
        {
          if (!(tb.f9s[0][0] is string))
          {
            // assume other SelectableItem as tag object max
            tb.Tag = tb.f9s[0][0];
          }
          tb.Text = tb.f9s[0][0].ToString();
        }
      }
      else
      {
        string old = "";
        if (tb.f9s != null)
        {
          for (int i = 0; i < tb.f9s.Length; i++)
          {
            // A row that is empty, or whose first choice already appears as a substring of the
            // text built so far, gives a blank line, so the line count still matches the row
            // count. Example: rows whose first choices are "a", "b" and "a" give "a\r\nb\r\n\r\n".
            if (tb.f9s[i].Length > 0 && tb.f9s[i][0] != null && !old.Contains(tb.f9s[i][0].ToString()))
            {
              old = old + tb.f9s[i][0] + "\r\n";
            }
            else
            {
              old = old + "\r\n";
            }
          }
        }
        tb.Text = old;
      }
    }

    /// <summary>
    /// Shared KeyDown handler for every instance. A read-only box is ignored unless it is a drug
    /// field.
    /// </summary>
    public static void field_kp(object sender, KeyEventArgs e)
    {
      NORMETOListTextBox tb = (NORMETOListTextBox)sender;
      if (tb.ReadOnly && !tb.isDrugField) return;
      Keys key = e.KeyCode;

      // Only this flag changes for Back and Delete, so the key still edits the text normally.
      if (key.Equals(Keys.Back) || key.Equals(Keys.Delete))
      {
        back = true;
      }
      else
      {
        back = false;
        if (key.Equals(Keys.Escape))
        {
          if (lb != null)
          {
            lb.Visible = false;
          }
          e.Handled = true;
        }
        else if (key.Equals(Keys.F9))
        { // do this before the F8 code				
          // When part of the text is selected but not from the start, as after completion, only
          // the text before the selection is searched. Example: "Aspirin" with "irin" selected
          // from position 3 searches "Asp".
          string searchText = null;
          if (!normeto.opti.utilities.Utilities.recPage_ignore_searchText)
          {
            try
            {
              if (tb != null && !tb.Disposing &&
                    tb.SelectionLength != 0 &&
                    tb.SelectionStart != 0)
              {//there is text selected and it is not all the text
                searchText = tb.Text.Substring(0, tb.SelectionStart);
              }
            }
            catch (Exception)
            {
            }
          }
          showMenu(tb, searchText);
        }
        else if ((e.Shift && key.Equals(Keys.F8)))
        {
          // let it go
        }
        else if (key.Equals(Keys.F8))
        {
          // Fills the box from the first choice and then sends Tab to move to the next control.
          f8click(tb);
          SendKeys.Send("\t");
          SendKeys.Flush();
        }
        else if (key.Equals(Keys.F10))
        {
          // Marked handled before the Tab is sent, so F10 does nothing else in the box.
          f10click(tb);
          e.Handled = true;
          SendKeys.Send("\t");
          SendKeys.Flush();
        }
        else if (key.Equals(Keys.Down))
        {
          // Moves the list selection down one step, from -1 to 0 when nothing is selected, stops
          // at the last item, and hands focus to the list so lb_ke takes further keys.
          if (!e.Handled)
            if (tb.show_old && lb.Visible)
            {
              if (lb.SelectedIndex < lb.Items.Count - 1)
              {
                lb.SelectedIndex = lb.SelectedIndex + 1;
              }
              e.Handled = true;
              lb.Focus();
            }
        }
        else if (key.Equals(Keys.Return))
        {
          // Return only acts in single-line boxes, so a multiline box still gets a new line.
          if (!tb.Multiline)
          {
            // Without a visible old-values list, or in a read-only box, Return behaves like Tab.
            if (!tb.show_old || !lb.Visible || tb.ReadOnly)
            {
              e.Handled = true;
              SendKeys.Send("{TAB}");
              SendKeys.Flush();
            }
            else
            {
              // A null selection gives "" from removeDate, so the text is left as it is.
              string old = removeDate((string)lb.SelectedItem);
              if (!old.Equals(""))
              {
                tb.Focus();
                tb.Text = old;
                tb.OnLeave();
              }
              // else stay put

              e.Handled = true;
              if (!tb.Multiline)
              {
                SendKeys.Send("{TAB}");
                SendKeys.Flush();
              }
            }
          } // if not multi-line enter makes you go to the next field	
        }

        else if (key.Equals(Keys.Next))
        {
          try
          {
            // Page Down scrolls a scrollable tab page by one page height. The AutoScrollPosition
            // getter returns negative offsets, hence the negation. Example: Y -300 and height 400
            // set the position to 700.
            if (tb.Parent is System.Windows.Forms.TabPage)
            {
              System.Windows.Forms.TabPage tabPage = (System.Windows.Forms.TabPage)tb.Parent;
              if (tabPage.AutoScroll)
              {
                int currentY = -(tabPage.AutoScrollPosition.Y) + tabPage.Height;
                tabPage.AutoScrollPosition = new Point(0, currentY);
              }
            }
          }
          catch (Exception exp)
          {
            opti.utilities.Logger.WriteError(exp);
          }
        }
        else if (key.Equals(Keys.Prior))
        {
          try
          {
            System.Windows.Forms.TabPage tabPage = (System.Windows.Forms.TabPage)tb.Parent;
            if (tabPage.AutoScroll)
            {
              // Page Up scrolls back one page height and clamps at the top. Example: Y -300 and
              // height 400 give -100, which becomes 0.
              int currentY = -(tabPage.AutoScrollPosition.Y) - tabPage.Height;
              if (currentY < 0)
              {
                currentY = 0;
              }
              tabPage.AutoScrollPosition = new Point(0, currentY);
            }
          }
          catch (Exception exp)
          {
            opti.utilities.Logger.WriteError(exp);
          }
        }
      }
    }
    // could be multiline
    private static int getNumLine(NORMETOListTextBox tb)
    {
      if (!(tb != null && !tb.IsDisposed) || tb.Disposing)
        return 0;
      return NORMETOAdmin.SendMessage(tb.Handle.ToInt32(), (int)0xC9/*WMessages.EM_LINEFROMCHAR*/, -1, null);
    }

    /// <summary>
    /// Sets the list's visibility directly and remembers the choice, so later showOLDBox calls keep
    /// the list hidden.
    /// </summary>
    public static void hide_old_data(bool @bool)
    {
      lb.Visible = !@bool;
      hide_lb = @bool;
    }
    /// <summary>
    /// Attached to every box and to the list. Outside edit mode a right click returns focus to the
    /// current field and hides the list.
    /// </summary>
    public static void hidelb(object sender, MouseEventArgs e)
    {
      if (!opti.utilities.Utilities.recPage_edit_mode)
      {
        if (e.Button.Equals(MouseButtons.Right))
        {
          if (current_focus != null && !current_focus.IsDisposed &&
              !current_focus.Disposing)
            current_focus.Focus();
          if (lb != null)
            lb.Visible = false;
        }
      }
    }

    /// <summary>
    /// Runs when the F9 button is disposed, for example together with a form that held it. All
    /// three shared controls are then rebuilt, not only the button.
    /// </summary>
    public static void dontdestroy(object sender, System.EventArgs e)
    {
      initializeStatic();
    }

    /// <summary>
    /// Each shared control is built under its own lock. The button's large TabIndex places it after
    /// the other controls in tab order, and the list starts hidden and out of the tab order.
    /// </summary>
    public static void initializeStatic()
    {
      lock (f9butt_lockObj)
      {
        _f9Butt = new Button();
        _f9Butt.Text = "F9";
        _f9Butt.BackColor = Color.Navy;
        _f9Butt.ForeColor = Color.White;
        _f9Butt.Size = new Size(20, 24);
        _f9Butt.Click += new System.EventHandler(f9click);
        _f9Butt.Font = new Font("Arial", 5);
        _f9Butt.TabIndex = 100000;
        _f9Butt.Disposed += new System.EventHandler(dontdestroy);
        normeto.opti.utilities.CrystalGUI.updateGUIcolors(_f9Butt);
      }
      lock (cm_lockObj)
      {
        _cm = new ContextMenuStrip();
        _cm.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(Cm_ItemClicked);
        _cm.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Cm_PreviewKeyDown);
      }
      lock (lb_lockObj)
      {
        _lb = new ListBox();
        _lb.MouseDown += new MouseEventHandler(hidelb);
        _lb.BackColor = Color.LightGray;
        _lb.SelectionMode = SelectionMode.One;
        _lb.KeyDown += new KeyEventHandler(lb_ke);
        _lb.GotFocus += new EventHandler(lb_gf);
        _lb.DoubleClick += new EventHandler(lb_dc);
        _lb.LostFocus += new EventHandler(lb_lf);
        _lb.Visible = false;
        _lb.TabStop = false;
      }
    }
    /// <summary>
    /// Lets the user filter the open menu by typing. Tab moves focus to the next or, with Shift,
    /// the previous control.
    /// </summary>
    private static void Cm_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
    {
      ContextMenuStrip cm = (ContextMenuStrip)sender;
      if (cm.IsDisposed || cm.Disposing)
        return;
      String text = e.KeyData.ToString();
      if (e.KeyData == Keys.Tab)
      {
        Control control = cm.GetNextControl(cm, !e.Shift);
        if (control != null)
          control.Focus();
        return;
      }
      // Only key names of one character take part, such as "A". Names like "D1", "Space" or "A,
      // Shift" are longer and ignored. The match is a case-sensitive StartsWith, so "A" keeps
      // items starting with an upper-case A.
      if (text == null || text.Length > 1)
        return;
      cm.SuspendLayout();
      bool itemVisibleTemp = false;
      for (int i = 0; i < cm.Items.Count; i++)
      {
        cm.Items[i].Visible = cm.Items[i].ToString().StartsWith(text);
        if (!itemVisibleTemp && cm.Items[i].Visible)
          itemVisibleTemp = true;
      }

      // The select-multiple or send-to-field entry at the top stays visible whatever was typed.
      if (cm.Items.Count > 0 && cm.Items[0].Text != null && (cm.Items[0].Text.Equals(MedComp.selectmultipleStr) || cm.Items[0].Text.Equals(MedComp.sendF9sToFieldStr)))
        cm.Items[0].Visible = true;

      // When no item matches, every item is shown again instead of leaving an empty menu.
      if (!itemVisibleTemp)
      {
        for (int i = 0; i < cm.Items.Count; i++)
        {
          cm.Items[i].Visible = true;
        }
      }
      cm.ResumeLayout();
    }
    private static void Cm_SizeChanged(object sender, EventArgs e)
    {
    }
    private static void Cm_GotFocus(object sender, EventArgs e)
    {
    }
    private static void Cm_VisibleChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Tag for menu entries that are commands rather than values. With Ignore set, Cm_ItemClicked
    /// does not write the entry's text into the field.
    /// </summary>
    public class ToolStripMenuItem_Tag
    {
      private bool ignore;
      private MedComp_FieldInfo mcFi;
      private Control referencedCtrl;


      public ToolStripMenuItem_Tag(bool ignore, MedComp_FieldInfo mcFi, Control referencedCtrl)
      {
        this.ignore = ignore;
        this.mcFi = mcFi;
        this.referencedCtrl = referencedCtrl;
      }
      /**********************
       * properties
       **********************/
      public bool Ignore { get { return this.ignore; } }
      public MedComp_FieldInfo McFi { get { return this.mcFi; } }
      public Control ReferencedCtrl { get { return this.referencedCtrl; } }
    }

    /// <summary>
    /// Command entries and the select-multiple and send-to-field entries are left to their own
    /// handlers. Any other click is passed to setMI as a value.
    /// </summary>
    public static void Cm_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      if (e.ClickedItem.Tag != null && e.ClickedItem.Tag is ToolStripMenuItem_Tag)
      {
        ToolStripMenuItem_Tag tsmi_tag = (ToolStripMenuItem_Tag)e.ClickedItem.Tag;
        if (tsmi_tag.Ignore)
          return;
      }
      if (string.Equals(e.ClickedItem.Text, MedComp.selectmultipleStr) || string.Equals(e.ClickedItem.Text, MedComp.sendF9sToFieldStr))
        return;
      setMI(e.ClickedItem, null);
    }

    /// <summary>
    /// Double-clicking a list entry copies it without its date into the focused box, runs leave
    /// processing and moves on with Tab.
    /// </summary>
    protected static void lb_dc(object sender, System.EventArgs e)
    {
      if (current_focus != null && !current_focus.IsDisposed &&
            !current_focus.Disposing &&
            !getcurrent_focusReadOnly())
      {
        current_focus.Text = removeDate((string)lb.SelectedItem);
        current_focusOnLeave();
        SendKeys.Send("{TAB}");
        SendKeys.Flush();
      }
    }
    /// <summary>
    /// If the list gets focus while it is not attached to any parent, it is hidden.
    /// </summary>
    public static void lb_gf(object sender, System.EventArgs e)
    {
      if (lb.Parent == null)
      {
        lb.Visible = false;
      }
    }
    /// <summary>
    /// Keys pressed in the list act on current_focus. Nothing happens without a usable, writable
    /// focused field or once the list itself is being disposed.
    /// </summary>
    protected static void lb_ke(object sender, KeyEventArgs e)
    {
      try
      {
        if (!(current_focus != null && !current_focus.IsDisposed &&
            !current_focus.Disposing &&
            !getcurrent_focusReadOnly()) ||
        (sender != null && sender is Control && (((Control)sender).IsDisposed || ((Control)sender).Disposing)))
          return;

        if (!lb.Visible)
          current_focus.Focus();

        Keys key = e.KeyCode;
        if (key.Equals(Keys.Escape))
        {
          current_focus.Focus();
          lb.Visible = false;
          e.Handled = true;
        }
        else if ((e.Shift && key.Equals(Keys.F8)))
        {
          // let it go
        }
        else if (key.Equals(Keys.F8))
        {
          current_focus.Focus();
          e.Handled = true;
          f8click(current_focus);
          SendKeys.Send("{TAB}");
          SendKeys.Flush();
        }
        else if (key.Equals(Keys.Return) && !hide_lb)
        {
          if (!getcurrent_focusReadOnly())
          {
            current_focus.Text = removeDate((string)lb.SelectedItem);
            current_focusOnLeave();
          }
          SendKeys.Send("{TAB}");
          SendKeys.Flush();
          e.Handled = true;
        }
        else if (key.Equals(Keys.F9))
        {
          current_focus.Focus();
          e.Handled = true;
          // The cast succeeds only when the focused control is an instance of this class.
          // Otherwise the exception is handled by the general handlers outside this method.
          if (!getcurrent_focusReadOnly() ||
              current_focus is NORMETOListTextBox)
            showMenu((NORMETOListTextBox)current_focus);
        }
        else if (!key.Equals(Keys.Up) && !key.Equals(Keys.Down) && !key.Equals(Keys.Shift) &&
            !key.Equals(Keys.ShiftKey))
        {
          // Letters and digits typed in the list are sent on to the field so typing continues
          // there. KeyValue is the key code, so the A key appends "A" whether or not Shift is
          // held. The caret is then moved to the end and focus returns to the field.
          char key_char = (char)(e.KeyValue);
          if (Char.IsLetterOrDigit(key_char))
          {
            System.Text.StringBuilder temp = new System.Text.StringBuilder();
            temp.Append(current_focus.Text);
            temp.Append(key_char);
            current_focus.Text = temp.ToString();
          }
          current_focusSelect(current_focus.Text.Length, 0);
          current_focus.Focus();
          e.Handled = false;
        }
      }
      catch (NullReferenceException ex)
      {
        // A NullReferenceException is only logged when current_focus has become null. Any other
        // case is thrown again.
        if (current_focus == null)
          opti.utilities.NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Ignoring NullReferenceException because NORMETOTextBox.current_focus is null, Exception: " + NORMETO_System_Exception.printMessage(ex, false));
        else
          throw ex;
      }
    }
    /// <summary>
    /// When the list loses focus it is removed from its parent. showOLDBox adds it again on the
    /// next focus.
    /// </summary>
    protected static void lb_lf(object sender, System.EventArgs e)
    {
      if (lb.Parent != null)
      {
        lb.Parent.Controls.Remove(lb);
      }
    }

    /// <summary>
    /// Outside edit mode, this scrolls the tab page and places the F9 button. It then shows the
    /// old-values list, sets the selection and may open the menu.
    /// </summary>
    protected override void OnGotFocus(System.EventArgs e)
    {
      base.OnGotFocus(e);
      if (!opti.utilities.Utilities.recPage_edit_mode)

      {
        try
        {
          int differ = 38;
          if (!this.Multiline)
          {
            differ = 20;
          }
          if (this.Parent is System.Windows.Forms.TabPage)
          {
            System.Windows.Forms.TabPage tabPage = (System.Windows.Forms.TabPage)this.Parent;
            if (normeto.opti.utilities.Utilities.recPage_autoCenter)
            {
              // Near the top of a scrolled page, the page scrolls back by 100 but not past 0.
              // Below 250, it scrolls so the box sits 216 from the visible top. Example: box Y 400
              // and position Y -100 give 400 - 216 + 100 = 284.
              if (this.Location.Y < 100 &&
                tabPage.AutoScrollPosition.Y != 0)
              {
                int toLocY = this.Location.Y - 100 - tabPage.AutoScrollPosition.Y;
                if (toLocY < 0)
                {
                  toLocY = 0;
                }
                tabPage.AutoScrollPosition =
                    new Point(tabPage.AutoScrollPosition.X, toLocY);
              }
              else if (this.Location.Y > 250)
              {
                tabPage.AutoScrollPosition =
                    new Point(tabPage.AutoScrollPosition.X, this.Location.Y - 216 - tabPage.AutoScrollPosition.Y);
              }
            }
          }

          if (!this.ReadOnly && normeto.opti.utilities.Utilities.recPage_f9ButtDisplay)
          {
            // The button goes just right of the box when it fits inside the parent. Otherwise it
            // overlaps the box's right end by differ. Example: box X 10, width 100, button 20,
            // parent 300 give temp 130, so the button sits at X 110.
            int temp = this.Location.X + this.Width + f9Butt.Width;
            if (temp < this.Parent.Width && !alwaysInside)
              f9Butt.Location =
                  new Point(temp - f9Butt.Width, this.Location.Y);
            else
              f9Butt.Location =
                  new Point(this.Location.X + this.Width - differ, this.Location.Y);
            f9Butt.Tag = this;
            // Hidden when f9s is null, empty, or a single empty row.
            f9Butt.Visible = f9s != null && f9s.Length > 0 && (f9s.Length != 1 || f9s[0].Length > 0);

            if (!normeto.opti.utilities.Utilities.recPage_edit_mode)
            {
              this.Parent.Controls.Add(f9Butt);
            }
            f9Butt.BringToFront();
          }
        }
        catch (System.Exception exp)
        {
          opti.utilities.Logger.WriteError(exp);
        }
      }
      if (show_old)
      {
        showOLDBox();
      }
      if (opti.utilities.Utilities.recPage_selectAll)
      {
        // Selects all only when no mouse button is down. After a click, OnMouseUp does the
        // select-all so the click does not undo it. With the setting off, the caret goes to the
        // end.
        if (System.Windows.Forms.MouseButtons.None.Equals(System.Windows.Forms.Control.MouseButtons))
        {
          this.SelectAll();
          alreadyFocused = true;
        }
      }
      else
      {
        this.SelectionStart = this.Text.Length;
      }
      if (normeto.opti.utilities.Utilities.recPage_displayFocusF9 && (this.isDrugField || !this.ReadOnly))
      {
        showMenu(this);
      }
    }

    /// <summary>
    /// Refills the shared list with this box's old values and places it below the box, or above
    /// when there is no room below.
    /// </summary>
    protected void showOLDBox()
    {
      lb.Visible = false;
      // Multiline boxes switch the list to owner-draw so entries wrap like the box. Single-line
      // boxes go back to normal drawing and drop those handlers.
      if (this.Multiline)
      {
        lb.DrawMode = DrawMode.OwnerDrawFixed;
        lb.DrawItem += new DrawItemEventHandler(DrawCurrentItem);
        lb.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
      }
      else
      {
        lb.DrawMode = DrawMode.Normal;
        lb.DrawItem -= new DrawItemEventHandler(DrawCurrentItem);
        lb.MeasureItem -= new MeasureItemEventHandler(OnMeasureItem);
      }
      lb.Items.Clear();

      if (old_data != null)
      {
        for (int i = 0; i < old_data.Count; i++)
        {
          lb.Items.Add(old_data[i]);
        }
      }

      // When there is room, the list starts 80 to the left of the box and is 90 wider than it.
      // Without room on the left it keeps the box's X: the width stays box width + 90 if that
      // still fits in the parent, else it equals the box width.
      int LocationY = this.Location.Y + this.Height;
      int LocationX = this.Location.X;
      int Width = this.Width + 90;

      if (LocationX - 80 >= 0)
      {
        LocationX = LocationX - 80;
      }
      else if (LocationX + this.Width + 90 < this.Parent.Width)
      {
        lb.Width = this.Width + 90;
      }
      else
      {
        Width = this.Width;
      }
      lb.Width = Width;
      lb.TabIndex = this.TabIndex + 1;
      lb.Font = this.Font;
      lb.SelectedIndex = -1;
      this.Parent.Controls.Add(lb);
      lb.BringToFront();
      int oldsize = lb.Items.Count;
      // Items are as tall as the box, capped at 255 (the largest ListBox.ItemHeight accepts), and
      // 20 when the height is not positive.
      int newItemHeight = this.Height; // just like the text box
      if (newItemHeight > 255)
      {
        newItemHeight = 255;
      }
      if (newItemHeight <= 0)
      {
        newItemHeight = 20;
      }
      lb.ItemHeight = newItemHeight;

      // By default at most 3 rows show. With expandMedHistory, as many rows as fit in the parent,
      // less one and at least 3. The tab header height is taken off when the parent sits in a
      // TabControl. Example: 500 high, box 20, gives 24.
      int maxNumOldTem = 3;

      if (NORMETOAdmin.expandMedHistory)
      {
        int pHeight = this.Parent.Height;

        if (this.Parent.Parent is TabControl)
          pHeight = this.Parent.Parent.Height - ((TabControl)this.Parent.Parent).ItemSize.Height;

        maxNumOldTem = (pHeight / this.Height) - 1;
        if (maxNumOldTem < 3)
          maxNumOldTem = 3;
      }

      // the 4 is a "magic number" that handles the border or something
      if (oldsize < maxNumOldTem)
      {
        // Example: 5 old values, item height 20 and a limit of 3 give 3 × 20 + 4 = 64.
        lb.Height = (lb.ItemHeight * oldsize) + 4;
      }
      else
      {
        lb.Height = (lb.ItemHeight * maxNumOldTem) + 4;
      }
      // If the list would pass the parent's bottom, it moves above the box when that fits.
      // Example: parent 300, box Y 250 and height 20, list 64: bottom 334, so the list starts at
      // 270 - 20 - 64 = 186 and ends at the box's top.
      int bottom = LocationY + (lb.Height);
      if (bottom > this.Parent.Height)
      {
        int withinBound = LocationY - this.Height - lb.Height;
        if (withinBound >= 0)
        {
          LocationY = LocationY - this.Height - lb.Height;
        }
        else if (-withinBound < bottom - this.Parent.Height)
        {
          // If it fits neither way and overflows less above than below, the list shrinks to the
          // space above the box, at least one item high. LocationY 0 then marks it for placing so
          // it ends at the box's top edge.
          int diffAmount = this.Location.Y;
          if (diffAmount < lb.ItemHeight)
          {
            diffAmount = lb.ItemHeight;
          }
          lb.Height = diffAmount;
          LocationY = 0;
        }
      }
      if (LocationY == 0)
      {
        int lbHeight = lb.Height;
        if (lbHeight != this.Location.Y)
        {
          lb.Location = new Point(LocationX, this.Location.Y - lbHeight);
        }
      }
      else
      {
        lb.Location = new Point(LocationX, LocationY);  // under this tb
      }

      // With no old values the list stays hidden. Otherwise hide_lb decides.
      if (oldsize == 0)
      {
        lb.Visible = false;
      }
      else
      {
        lb.Visible = !hide_lb;
      }
    }

    /// <summary>
    /// Public entry point so static code such as setToDatePreviousVal and the Return handling can
    /// run leave processing on demand.
    /// </summary>
    public override void OnLeave()
    {
      this.OnLeave(new EventArgs());
    }

    protected override void OnLeave(System.EventArgs e)
    {
      // Clears alreadyFocused so the next visit selects all again.
      if (normeto.opti.utilities.Utilities.recPage_selectAll)
      {
        alreadyFocused = false;
      }
      base.OnLeave(e);
    }
    protected override void OnLostFocus(System.EventArgs e)
    {
      // While the context menu has focus, nothing runs here, so the box keeps its colour and the
      // list stays attached.
      if (cm != null && cm.Focused)
        return;

      base.OnLostFocus(e);
      if (this.ReadOnly)
      {
        if (normeto.opti.utilities.Utilities.recPage_edit_mode)
        {
          this.BackColor = Color.FromKnownColor(KnownColor.Control);
        }
        else
        {
          this.BackColor = Color.Gainsboro;
        }
      }
      else
      {
        // Writable boxes return to the colour held in c. Read-only ones get a grey that depends on
        // edit mode.
        this.BackColor = c;
      }

      try
      {
        // The list is detached unless it is the control that just got focus, as when Down moved
        // into it.
        if (show_old && lb != null && !lb.Focused && lb.Parent != null)
        {
          lb.Parent.Controls.Remove(lb);
        }
      }
      catch (Exception ex)
      {
        opti.utilities.Logger.WriteError(ex);
      }
    }
    /// <summary>
    /// Shows the full text as a tooltip for 5 seconds when the text, measured wrapped to the client
    /// width, would not fit with 30 pixels to spare.
    /// </summary>
    protected override void OnMouseHover(System.EventArgs e)
    {
      if (!opti.utilities.Utilities.recPage_displaytt)
        return;
      SizeF strSize = this.CreateGraphics().MeasureString(this.Text,
                          this.Font, this.ClientRectangle.Width);
      if (!this.ClientRectangle.Contains(new Point(
              (int)strSize.Width + 30, (int)strSize.Height)))
      {
        if (tt == null)
        {
          tt = new ToolTip();
        }
        if (!tt.IsBalloon)
        {
          tt.Show(this.Text, this, 5000);
        }
      }
    }
    /// <summary>
    /// When enabled, the mouse wheel cycles the caret line's text through that line's choices. Each
    /// notch of 120 moves one entry, upwards towards the start of the list.
    /// </summary>
    public override void OnMouseScroll(HandledMouseEventArgs e)
    {
      if (!this.ReadOnly && f9s != null && normeto.opti.utilities.Utilities.recPage_scrollF9)
      {
        try
        {
          int index = 0;
          int numLine = getNumLine(this);

          if (f9s.Length > numLine && f9s[numLine].Length > 0)
          {
            string text = this.Text.ToLower();
            if (!text.Equals("") && f9s.Length > numLine)
            {
              for (int i = 0; i < f9s[numLine].Length; i++)
              {
                // The current position is the first choice equal to the text, ignoring case.
                // Unmatched or empty text starts from 0. Example: text matching entry 3 with one
                // notch down (Delta -120) gives 4, and the result is clamped to the row.
                if (f9s[numLine][i].ToString().ToLower().Equals(text))
                {
                  index = i;
                  break;
                }
              }
            }

            index = index - e.Delta / 120;
            if (index >= f9s[numLine].Length)
            {
              index = f9s[numLine].Length - 1;
            }
          }
          if (index < 0)
          {
            index = 0;
          }
          if (this.Multiline)
          {
            string[] allLines = this.Lines;

            allLines[numLine] = f9s[numLine][index].ToString();

            this.Lines = allLines;

            int totalLen = 0;

            for (int i = 0; i < numLine; i++)
            {
              totalLen += allLines[i].Length + Environment.NewLine.Length;
            }

            this.SelectionStart = totalLen;
          }
          else
          {
            this.Text = f9s[numLine][index].ToString();
            this.SelectAll();
          }
          e.Handled = true;
        }
        catch (Exception ex)
        {
          opti.utilities.Logger.WriteError(ex);
        }
      }
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
      try
      {
        // The first mouse-up after entering the box selects all text, unless the user already
        // dragged a selection.
        if (normeto.opti.utilities.Utilities.recPage_selectAll &&
            !normeto.opti.utilities.Utilities.recPage_edit_mode &&
            !alreadyFocused && SelectionLength == 0)
        {
          alreadyFocused = true;
          this.SelectAll();
        }
        // A middle click acts like Tab.
        if (MouseButtons.Middle.Equals(e.Button))
        {
          SendKeys.Send("{TAB}");
          SendKeys.Flush();
        }
        // base.OnMouseUp(e) if included in the try-catch can foul up the remove from the current control when on leave is called
        // this would occur when dragging the mouse off to the other control
        try
        {
          base.OnMouseUp(e);
        }
        catch (Exception)
        {
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Type-ahead completion against row 0. It needs a single-line, focused box whose f9s is really
    /// a string array, which the is-check tests at runtime because an object[][] variable can hold
    /// a string[][].
    /// </summary>
    protected override void OnTextChanged(EventArgs e)
    {
      try
      {
        if (!back && this == current_focus && !current_focus.IsDisposed && !current_focus.Disposing && f9s != null && f9s.Length > 0)
        {
          if ((f9s is string[][] && !this.Multiline))
          {
            string text = this.Text;
            if (!string.IsNullOrEmpty(text))
            {
              bool foundPartial = false;
              string newText = null;

              if ((f9s != null) && (f9s.Length > 0))
              {
                if ((selectMulti) && (text.IndexOf(" | ") != -1))
                {
                  // do nothing ... it doesn't work with multi F9 selections anyways
                }
                else
                {
                  // In the comparison loop an exact match ends the search. A case-insensitive full
                  // match replaces any prefix match, and otherwise the first choice starting with
                  // the text is kept.
                  text = text.Replace("|", " ");
                  for (int i = 0; i < f9s[0].Length; i++)
                  {
                    if (f9s[0][i].ToString().Equals(text))
                    {//the text is already in the list
                      newText = f9s[0][i].ToString();
                      break;
                    }
                    if (string.Equals(f9s[0][i].ToString().ToLower(), text.ToLower()))
                    {
                      newText = f9s[0][i].ToString();
                      foundPartial = true;
                    }
                    else if (!foundPartial &&
                        !f9s[0][i].ToString().Equals("") &&
                        f9s[0][i].ToString().ToLower().StartsWith(text.ToLower()))
                    {
                      try
                      {
                        foundPartial = true;
                        newText = f9s[0][i].ToString();
                      }
                      catch (Exception exc)
                      {
                        opti.utilities.Logger.WriteError(exc);
                      }
                    }
                  }
                }
              }
              // An instance whose runtime type is named NORMETOListBox has its text cleared when
              // nothing matches.
              if (newText == null && this.GetType().Name.Equals("NORMETOListBox"))
                this.Text = "";
              if (newText != null && !newText.Equals(text))
              {
                // The added tail is selected so the next keystroke replaces it. Example: choices
                // "Aspirin" and "Aspen" and typed "asp" give "Aspirin" with "irin" selected.
                // Setting Text raises this event again, the match is then exact and nothing more
                // changes.
                this.Text = (string)newText;
                int old = text.Length;
                this.Select(old, ((string)newText).Length - old);
              }
            }
          } // end check if f9s[0] is String
        } // end text changed trigger autofill
      }
      catch (Exception exc)
      {
        opti.utilities.Logger.WriteError(exc);
      }
      base.OnTextChanged(e);
    }

    /// <summary>
    /// Marks Enter (13) and Escape as handled in single-line boxes, where they would otherwise
    /// cause a system beep.
    /// </summary>
    public static void remove_Beep(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      if (e.KeyChar == 13 || e.KeyChar == 27/*ESC*/)
      {
        e.Handled = true;
      }
    }
    /// <summary>
    /// Old values carry a date prefix plus one separator character. Strings shorter than 11 are
    /// returned whole and null gives "". Example: a 15-character string returns its last 4
    /// characters.
    /// </summary>
    public static string removeDate(string text)
    {
      if (text == null)
      {
        return "";
      }
      else if (text.Length < 11)
      {
        return text;
      }
      return text.Substring(11);
    }

    /// <summary>
    /// Parses the first 10 characters with the current culture's DateTime.TryParse. Null, strings
    /// shorter than 10 and unparsable prefixes all give null.
    /// </summary>
    public static DateTime? getDate(string text)
    {
      if (text == null)
      {
        return null;
      }
      else if (text.Length < 10)
      {
        return null;
      }
      DateTime temp = DateTime.Today;//min value throw an error when converting to date
      if (DateTime.TryParse(text.Substring(0, 10), out temp))
        return temp;
      return null;
    }

    /// <summary>
    /// Puts a new instance with the same position, text, tab index and read-only state into the
    /// plain box's parent and hides the original. The new box shows no old-values list, and it is
    /// 20 high unless the original is multiline.
    /// </summary>
    public static NORMETOListTextBox replaceTB(TextBox tb, string[][] f9s, BorderStyle bs)
    {
      int height = 20;
      if (tb.Multiline)
        height = tb.Height;
      bool show_new = true;
      int wid = tb.Width;
      int hei = height;
      Control par = tb.Parent;
      object[][] data = f9s;
      NORMETOListTextBox tempTB = new NORMETOListTextBox(show_new, wid, hei, par, data, bs);
      tempTB.Location = tb.Location;
      tempTB.Text = tb.Text;
      tb.Visible = false;
      tempTB.TabIndex = tb.TabIndex;
      tempTB.ReadOnly = tb.ReadOnly;
      tb.Parent.Controls.Add(tempTB);
      return tempTB;
    }

    public static void setMI(object sender, EventArgs e)
    {
      try
      {
        ToolStripItem tsi = (ToolStripItem)sender;
        ContextMenuStrip cm = NORMETOListTextBox.cm;
        if (tsi.GetCurrentParent() is ContextMenuStrip)
          cm = (ContextMenuStrip)tsi.GetCurrentParent();
        // Mono's Show(control, point) leaves SourceControl unset; showMenu keeps the field it
        // opened the menu for in MedComp.checkControl.
        Control source = cm.SourceControl ?? MedComp.checkControl;

        int numLine = 0;
        if (cm.Tag is string)
        {
          try
          {
            numLine = int.Parse((string)cm.Tag);
          }
          catch (Exception exc)
          {
            opti.utilities.Logger.WriteError(exc);
          }
        }

        if (source is NORMETOTextBox)
        {
          NORMETOTextBox tb = (NORMETOTextBox)source;
          // A MedicationOrder becomes the field's data object and its Drug is shown. A DiagCode
          // writes its code or its diagnosis depending on whether the field's Tag is "diagc" or
          // "diag". Any other entry writes its own text.
          if (tsi.Tag != null && tsi.Tag is MedicationOrder)
          {
            tb.setDataObject(tsi.Tag);
            MedicationOrder drugTemp = (MedicationOrder)tsi.Tag;
            tb.Text = drugTemp.Drug.ToString();
          }
          else
            if (tsi.Tag != null && tsi.Tag is DiagCode)
          {
            DiagCode tmp = (DiagCode)tsi.Tag;
            if ("diagc".Equals(tb.Tag))
              MedComp.setText(tb, tmp.code, numLine);
            else if ("diag".Equals(tb.Tag))
              MedComp.setText(tb, tmp.diag, numLine);
          }
          else
          {
            string strTemp = ((System.Windows.Forms.ToolStripItem)sender).Text;
            MedComp.setText(tb, strTemp, numLine);
          }
        }
        else if (source is TextBox)//for RxMacro
        {
          TextBox tb = (TextBox)source;
          string strTemp = ((System.Windows.Forms.ToolStripItem)sender).Text;
          MedComp.setText(tb, strTemp, numLine);
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// Click handler for the shared F9 button. Its Tag is the box that OnGotFocus attached it to.
    /// </summary>
    public static void f9click(object sender, EventArgs e)
    {
      System.Windows.Forms.Button b = (System.Windows.Forms.Button)sender;
      Control c = (Control)b.Tag;
      string text = c.Text;

      if (c is TextBox)
      {
        TextBox t = (TextBox)c;

        if (normeto.opti.utilities.Utilities.recPage_ignore_searchText)
          text = "";
        else
        {
          // A selection not at the start, such as a completed tail, is cut off the box and the
          // rest becomes the search text. A selection from the start, or text that parses as a
          // number, gives no search text.
          if (t.SelectionLength != 0 && t.SelectionStart != 0)
          { //there is text selected and it is not all the text
            text = t.Text.Substring(0, t.SelectionStart);
            t.Text = text;
          }
          else if (t.SelectionLength != 0 && t.SelectionStart == 0)
            text = "";

          decimal tryVal;
          if (decimal.TryParse(text, out tryVal))
            text = "";
        }
      }

      c.Focus();
      if (c is NORMETOListTextBox)
        showMenu((NORMETOListTextBox)c, text);
      else
      {
        // A control other than this class gets an F9 key press instead of the menu.
        SendKeys.Send("{F9}");
        SendKeys.Flush();
      }
    }

    public static void showMenu(NORMETOListTextBox tb, string searchText = null)
    {
      // Removing before adding leaves exactly one Cm_ItemClicked subscription and no
      // MedComp.check, however often the menu opens.
      cm.ItemClicked -= MedComp.check;
      cm.ItemClicked -= Cm_ItemClicked;
      cm.ItemClicked += Cm_ItemClicked;
      cm.AutoClose = true;

      int numLine = getNumLine(tb);
      List<ToolStripItem> tsmiArr = new List<ToolStripItem>();
      cm.Items.Clear();
      cm.Tag = numLine.ToString();
      bool useSearchText = false;
      string searchTextTemp = null;
      bool allSelCTypes = true;
      // An explicit search text always filters. Otherwise the box text up to the selection start
      // is used, but it only filters for "bill" and "filter" fields and as the query for diagnosis
      // fields.
      if (!String.IsNullOrEmpty(searchText))
      {
        searchTextTemp = searchText.ToLower();
        useSearchText = true;
      }
      else
      {
        searchTextTemp = tb.Text.ToLower();
        if (tb.SelectionLength > 0)
        {
          int selStart = tb.SelectionStart;
          searchTextTemp = searchTextTemp.Substring(0, selStart);
        }
      }
      if ("diagc".Equals(tb.Tag) || "diag".Equals(tb.Tag))
      {
        DiagCode[] dcArr = NORMETOAdmin.Admin.getDiagCodesSearchText(searchTextTemp, NORMETOAdmin.diagsearchtype.both);
        int diagCounter = 0;
        // Diagnosis fields get their entries from the admin search, with the DiagCode in each Tag,
        // and only the first 500 are added.
        foreach (DiagCode dc in dcArr)
        {
          diagCounter++;
          System.Text.StringBuilder sb = new System.Text.StringBuilder();
          for (int i = 12 - dcArr.Length; i > 0; i--)
            sb.Append(' ');
          if (diagCounter > 500)  // dropdown slows appreciably if a user types in a single char T and selects F9
            break;
          tsmiArr.Add(new ToolStripMenuItem(dc.Code + " :" + sb.ToString() + dc.Diag));
          tsmiArr[tsmiArr.Count - 1].Tag = dc;
        }
      }
      else
      {
        if ("bill".Equals(tb.Tag) || "filter".Equals(tb.Tag))
        {
          useSearchText = true;
        }
        if (tb.f9s != null && numLine < tb.f9s.Length)
        {
          for (int j = 0; j < tb.f9s[numLine].Length; j++)
          {
            // Every space-separated word must occur in the choice, ignoring case. Example: "asp
            // 100" matches "Aspirin 100 mg" but not "Aspirin 81 mg".
            if (useSearchText && searchTextTemp != null)
            {
              string[] keywords = searchTextTemp.Split(' ');
              bool found = true;
              for (int k = 0; k < keywords.Length; k++)
                if (tb.f9s[numLine][j] == null || tb.f9s[numLine][j].ToString().ToLower().IndexOf(keywords[k]) == -1)
                {
                  found = false;
                  break;
                }
              if (!found)
                continue;
            }
            tsmiArr.Add(new ToolStripMenuItem(tb.f9s[numLine][j]?.ToString()));
            // The F8 label is only shown when the first choice passed the filter, since F8 fills
            // that same first choice.
            if (j == 0)
            {
              ((ToolStripMenuItem)tsmiArr[0]).ShortcutKeys = Keys.F8;
              ((ToolStripMenuItem)tsmiArr[0]).ShowShortcutKeys = true;
            }
            // Non-string choices are kept as the entry's Tag for setMI, and they turn off the
            // select-multiple entry.
            if (!(tb.f9s[numLine][j] is string))
            {
              allSelCTypes = false;
              tsmiArr[tsmiArr.Count - 1].Tag = tb.f9s[numLine][j];
            }
          }
        }
      }
      if (opti.utilities.ValneVo.NotNullOrEmpty(tsmiArr) && tb.MultiSelect && allSelCTypes)
      {
        // Lists longer than 9 entries get the select-multiple entry at the top, shorter ones at
        // the bottom.
        if (tsmiArr.Count > 9)
        {
          tsmiArr.Insert(0, new ToolStripMenuItem(MedComp.selectmultipleStr, null, MedComp.addMulti));
          tsmiArr.Insert(1, new ToolStripSeparator());
        }
        else
        {
          tsmiArr.Add(new ToolStripSeparator());
          tsmiArr.Add(new ToolStripMenuItem(MedComp.selectmultipleStr, null, MedComp.addMulti));
        }
      }
      if (opti.utilities.Utilities.recPage_display_edit_field && tb.mcFi != null)
      {
        ToolStripMenuItem tlMI = new ToolStripMenuItem("Edit Field Info", null, editFieldInfo);
        // Marked Ignore so clicking it opens the editor instead of writing its caption into the
        // field.
        tlMI.Tag = new ToolStripMenuItem_Tag(true, tb.mcFi, tb);
        tsmiArr.Add(new ToolStripSeparator());
        tsmiArr.Add(tlMI);
      }

      if (opti.utilities.ValneVo.NotNullOrEmpty(tsmiArr))
      {
        cm.Items.AddRange(tsmiArr.ToArray());
        if (tsmiArr.Exists((ToolStripItem tsitemp) => tsitemp.Text == MedComp.selectmultipleStr))
        {
          // If the box already holds several values joined by " | ", multi-select mode is opened
          // and each value that has a matching entry is checked again.
          if (!string.IsNullOrWhiteSpace(tb.Text) && tb.Text.Contains("|"))
          {
            string[] f9sSelected = tb.Text.Split(new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
            if (f9sSelected.Length > 1)
            {
              MedComp.addMulti(tsmiArr.First((tsitemp) => tsitemp.Text == MedComp.selectmultipleStr), null);
              for (int f9sSelectedI = 0; f9sSelectedI < f9sSelected.Length; f9sSelectedI++)
              {
                if (tsmiArr.Exists((tsitemp) => tsitemp.Text.Equals(f9sSelected[f9sSelectedI])))
                  MedComp.check(null, new ToolStripItemClickedEventArgs(tsmiArr.First((tsitemp) => tsitemp.Text.Equals(f9sSelected[f9sSelectedI]))));
              }
            }
          }
        }
        // The mouse cursor is moved next to the box, and the menu opens 20 pixels below the box's
        // top-left corner. checkControl records the box for setMI.
        System.Drawing.Point tsPt = MedComp.findScreenPos(tb);
        System.Windows.Forms.Cursor.Position = new System.Drawing.Point(tsPt.X + 30, tsPt.Y + 80);
        cm.Show(tb, new Point(0, 20));
        MedComp.checkControl = tb;
      }
    }

    /// <summary>
    /// Opens the field-info editor for the entry's stored field info and control. The editor's
    /// constructor decides through canShow whether the dialog appears.
    /// </summary>
    public static void editFieldInfo(object sender, EventArgs e)
    {
      if (sender == null || !(sender is ToolStripMenuItem))
        return;
      ToolStripMenuItem tlMI = (ToolStripMenuItem)sender;
      if (tlMI.Tag == null || !(tlMI.Tag is ToolStripMenuItem_Tag))
        return;
      ToolStripMenuItem_Tag tag = (ToolStripMenuItem_Tag)tlMI.Tag;
      bool canShow = false;
      MedComp_FieldInfo_edit mcfied = new MedComp_FieldInfo_edit(tag.McFi, tag.ReferencedCtrl, out canShow);
      if (!canShow)
        return;
      mcfied.ShowDialog();
    }
  }
}
