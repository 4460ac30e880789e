/*
 * A numeric spinner for record pages that uses static controls shared with NORMETOListTextBox. On
 * focus it highlights itself, may scroll its TabPage to keep itself in view, places the shared F9
 * button beside it, and opens the shared list box under it filled with old_data. Losing focus
 * restores its color and detaches that list box. Past values can be written back by date
 * (setToDatePreviousVal) or from the first entry (f10click); both strip the date with
 * NORMETOListTextBox.removeDate.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.libs {
	public class NORMETONumericUpDown : NumericUpDown {
		public int status;
		/// <summary>
		/// Background color saved on focus and restored on losing focus.
		/// </summary>
		public Color c;
		public MedComp_FieldInfo mcFi;
		/// <summary>
		/// Earlier values listed under the control; each entry carries a date that getDate reads
		/// and removeDate strips.
		/// </summary>
		public List<string> old_data = new List<string>();
		private bool parentReadOnly = false;

		public NORMETONumericUpDown() {
		}

		/// <summary>
		/// The F9 handler is attached only when the parent is editable; the parameterless
		/// constructor attaches none.
		/// </summary>
		public NORMETONumericUpDown(bool parentReadOnly) {
			this.parentReadOnly = parentReadOnly;
			if (!this.parentReadOnly) this.KeyDown += new KeyEventHandler(field_kp);
		}

		public void setMcFi(MedComp_FieldInfo mcFi) {
			this.mcFi = mcFi;
		}

		/// <summary>
		/// Uses the parameterless constructor, so the copy gets no key handler, and old_data, mcFi
		/// and status are not copied.
		/// </summary>
		public NORMETONumericUpDown Clone() {
			NORMETONumericUpDown n = new NORMETONumericUpDown();
			n.Name = Name;
			n.Width = Width;
			n.Location = Location;
			n.TextAlign = TextAlign;
			n.DecimalPlaces = DecimalPlaces;
			n.Minimum = Minimum;
			n.Maximum = Maximum;
			n.Tag = Tag;
			n.Increment = Increment;
			n.TabIndex = TabIndex;
			return n;
		}

		public static void field_kp(object sender, KeyEventArgs e) {
			NORMETONumericUpDown mcc = (NORMETONumericUpDown)sender;
			if (!mcc.ReadOnly) {
				if (e.KeyCode.Equals(Keys.F9)) showMenu(mcc);
			}
		}

		// Text set in code (a stored record's value) is the value, as on Windows; Mono took a
		// new value only from a key typed, and the record then saved the old one.
		protected override void OnTextChanged(EventArgs e) {
			UserEdit = true;
			base.OnTextChanged(e);
		}

		protected override void OnGotFocus(EventArgs e) {
			// Saved before the highlight so OnLostFocus can put it back.
			c = BackColor;
			BackColor = Color.LightSteelBlue;
			CrystalGUI.updateGUIcolors(this);
			base.OnGotFocus(e);
			NORMETOTextBox.current_focus = this;
			if (!Utilities.recPage_edit_mode) {
				try {
					if (Parent is TabPage) {
						TabPage Parent_tp = (TabPage)Parent;
						if (Utilities.recPage_autoCenter) {
							// AutoScrollPosition reads negative and is set with positive offsets:
							// with Y=60 and a scroll of -300, positionPoint = 60-100+300 = 260.
							if (Location.Y < 100 && Parent_tp.AutoScrollPosition.Y != 0) {
								int positionPoint = Location.Y - 100 - Parent_tp.AutoScrollPosition.Y;
								if (positionPoint < 0) {
									positionPoint = 0;
								}
								Parent_tp.AutoScrollPosition = new Point(Parent_tp.AutoScrollPosition.X, positionPoint);
							} else if (Location.Y > 250) {
								// For Y=400 and a scroll of -100, the new offset is 400-216+100 =
								// 284.
								Parent_tp.AutoScrollPosition = new Point(Parent_tp.AutoScrollPosition.X, Location.Y - 216 - Parent_tp.AutoScrollPosition.Y);
							}
						}
					}
					if (Utilities.recPage_f9ButtDisplay) {
						// The single shared F9 button moves to this control's right edge and is
						// tagged with it, so its click knows the target.
						NORMETOListTextBox.f9Butt.Location = new System.Drawing.Point(Location.X + Width, Location.Y);
						NORMETOListTextBox.f9Butt.Tag = this;
						NORMETOListTextBox.f9Butt.Visible = true;
						if (!Utilities.recPage_edit_mode) {
							Parent.Controls.Add(NORMETOListTextBox.f9Butt);
						}
						NORMETOListTextBox.f9Butt.BringToFront();
					}
				} catch (Exception ex) {
					Logger.WriteError(ex);
				}
			}
			// Runs even in edit mode, where the scrolling and F9 button are skipped.
			showOld();
		}

		private void showOld() {
			if (NORMETOListTextBox.lb != null) {
				ListBox tmpLB = NORMETOListTextBox.lb;
				tmpLB.Visible = false;
				tmpLB.DrawMode = DrawMode.Normal;

				tmpLB.DrawItem -= new DrawItemEventHandler(NORMETOListTextBox.DrawCurrentItem);
				tmpLB.MeasureItem -= new MeasureItemEventHandler(NORMETOTextBox.OnMeasureItem);
				tmpLB.Items.Clear();
				if (old_data != null) {
					for (int i = 0; i < old_data.Count; i++) {
						tmpLB.Items.Add(old_data[i]);
					}
				}
				int d = Location.Y + Height;
				int h = Location.X, w = (Width + 90);
				// The list is shifted 80 px left when there is room. Otherwise it starts at the
				// control's left and keeps the extra 90 px only if that still fits inside the
				// parent; if not, it matches the control's width.
				if ((h - 80) >= 0) {
					h -= 80;
				} else {
					if ((h + Width + 90) < Parent.Width) {
						tmpLB.Width = (Width + 90);
					} else {
						w = Width;
					}
				}
				tmpLB.Width = w;
				tmpLB.TabIndex = TabIndex + 1;
				tmpLB.Font = this.Font;
				tmpLB.SelectedIndex = -1;
				Parent.Controls.Add(tmpLB);
				tmpLB.BringToFront();
				int itemCount = tmpLB.Items.Count;
				int itemHeight = Height;
				// Row height follows the control height, capped at 255 (the ListBox limit); zero
				// or negative falls back to 20.
				if (itemHeight > 255) {
					itemHeight = 255;
				}
				if (itemHeight <= 0) {
					itemHeight = 20;
				}
				tmpLB.ItemHeight = itemHeight;
				// At most three rows plus 4 px show: five entries at height 20 give 64.
				if (itemCount < 3) {
					tmpLB.Height = (tmpLB.ItemHeight * itemCount) + 4;
				} else {
					tmpLB.Height = (tmpLB.ItemHeight * 3) + 4;
				}
				int l = d + tmpLB.Height;
				// If the list would pass the parent's bottom, it moves above the control when that
				// fits. Otherwise, if the overflow above is smaller than the overflow below, it
				// shrinks to the space above the control (at least one row) and d is set to 0.
				if (l > Parent.Height) {
					int newY = d - Height - tmpLB.Height;
					if (newY >= 0) {
						d = d - Height - tmpLB.Height;
					} else if (-newY < (l - Parent.Height)) {
						int currentPanelHeight = Location.Y;
						if (currentPanelHeight < tmpLB.ItemHeight) {
							currentPanelHeight = tmpLB.ItemHeight;
						}
						tmpLB.Height = currentPanelHeight;
						d = 0;
					}
				}

				if (d == 0) {
					int listY = tmpLB.Height;
					if ((listY != Location.Y)) {
						tmpLB.Location = new Point(h, Location.Y - listY);
					}
				} else {
					tmpLB.Location = new Point(h, d);
				}
				// An empty list stays hidden; otherwise hide_lb can still suppress it.
				if (itemCount == 0) {
					tmpLB.Visible = false;
				} else {
					tmpLB.Visible = !NORMETOListTextBox.hide_lb;
				}
			}
		}

		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
		}

		public void OnLeave() {
			base.OnLeave(null);
		}

		/// <summary>
		/// Read-only fields get the Control color in edit mode or Gainsboro, not the saved color.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) {
			BackColor = c;
			if (ReadOnly) {
				if (Utilities.recPage_edit_mode) {
					this.BackColor = Color.FromKnownColor(KnownColor.Control);
				} else {
					this.BackColor = Color.Gainsboro;
				}
			} else {
				BackColor = c;
			} try {
				// The shared list box stays attached when focus has moved into it.
				if (!NORMETOListTextBox.lb.Focused && NORMETOListTextBox.lb.Parent != null)
					NORMETOListTextBox.lb.Parent.Controls.Remove(NORMETOListTextBox.lb);
			} catch (Exception ex) {
				Logger.WriteError(ex);
			}
		}

		public virtual void addOldData(string temp) {
			this.old_data.Add(temp);
		}

		protected override void OnEnabledChanged(EventArgs e) {
			if (!this.Enabled) {
				BackColor = Color.Gainsboro;
			} else {
				BackColor = Color.White;
			} base.OnEnabledChanged(e);
		}
		/// <summary>
		/// Without a date, this falls back to f10click. Otherwise it takes the first entry whose
		/// date matches on the calendar day (time ignored), strips the date and writes the rest; if
		/// none match, the text becomes empty.
		/// </summary>
		public static void setToDatePreviousVal(NORMETONumericUpDown tb, DateTime? date) {
			if (date == null) f10click(tb);
			else {
				string str = "";
				if (tb.old_data != null) {
					for (int i = 0; i < tb.old_data.Count; i++) {
						if (!string.IsNullOrEmpty(tb.old_data[i])) {
							DateTime? d = NORMETOListTextBox.getDate(tb.old_data[i]);
							if (d != null) {
								if (DateTime.Compare(((DateTime)d).Date, ((DateTime)date).Date) == 0) {
									str = NORMETOListTextBox.removeDate(tb.old_data[i]);
									break;
								}
							}
						}
					}
				}
				tb.Focus();
				tb.Text = str;
				tb.OnLeave();
			}
		}
		/// <summary>
		/// Only the first entry is used, and only when it is non-empty; otherwise the text is left
		/// unchanged.
		/// </summary>
		public static void f10click(NORMETONumericUpDown tb) {
			if (tb.old_data != null && tb.old_data.Count != 0 && !string.IsNullOrEmpty(tb.old_data[0])) {
				tb.Text = NORMETOListTextBox.removeDate(tb.old_data[0]);
			}
		}

		/// <summary>
		/// Unhooks MedComp.check and clears the shared menu before rebuilding it. The menu shows
		/// only if items were added, which needs recPage_display_edit_field and mcFi; the cursor is
		/// first moved to 30,80 from the control's screen position.
		/// </summary>
		public static void showMenu(NORMETONumericUpDown nud) {
			NORMETOListTextBox.cm.ItemClicked -= MedComp.check;
			NORMETOListTextBox.cm.AutoClose = true;
			int numLine = getNumLine(nud);
			List<ToolStripItem> displayList = new List<ToolStripItem>();
			NORMETOListTextBox.cm.Items.Clear();
			NORMETOListTextBox.cm.Tag = numLine.ToString();
			if (Utilities.recPage_display_edit_field && nud.mcFi != null) {
				ToolStripMenuItem tsmiEditFieldInfo = new ToolStripMenuItem("Edit Field Info", null, NORMETOListTextBox.editFieldInfo);
				tsmiEditFieldInfo.Tag = new NORMETOListTextBox.ToolStripMenuItem_Tag(true, nud.mcFi, nud);
				displayList.Insert(0, tsmiEditFieldInfo);
				displayList.Insert(1, new ToolStripSeparator());
			}
			if (ValneVo.NotNullOrEmpty(displayList)) {
				NORMETOListTextBox.cm.Items.AddRange(displayList.ToArray());
				Point p = MedComp.findScreenPos(nud);
				Cursor.Position = new Point(p.X + 30, p.Y + 80);
				NORMETOListTextBox.cm.Show(nud, new Point(0, 20));
			}
		}

		/// <summary>
		/// The result is stored as the menu's Tag string.
		/// </summary>
		private static int getNumLine(NORMETONumericUpDown nud) {
			return NORMETOAdmin.SendMessage(nud.Handle.ToInt32(), 201, -1, null);
		}
	}
}
