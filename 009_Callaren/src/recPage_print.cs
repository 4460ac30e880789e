/*
 * Prints the contents of a Windows Forms control tree as paginated pages. getArrayListPH walks the
 * controls through generateMulti, turns each printable one into a printHelp entry with an absolute
 * position, scales the entries by ratio, then splits them into pages no taller than
 * getMaxPixelsPerPage, moving overflowing text into continuation entries. PrintSinglePage builds
 * that page list in the all field when page is 0 and draws the header and the entries of
 * all[page]. postPrint and postSubPrintShouldBreak use page and PageCount to decide whether more
 * pages follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using normeto.libs;
using System.Text;
using normeto.opti.utilities;


namespace Callaren
{


	public class recPage_print : normeto.libs.PagePrint
	{

		/// <summary>
		/// Pages built by getArrayListPH. Each inner list holds the entries drawn on one page,
		/// rebuilt whenever page is 0.
		/// </summary>
		public List<List<printHelp>> all;
		public string date;
		public DateTime? dob;
		public string dr;
		public Control form;
		private int marginleft;
		private int marginopt;
		public string patient;
		public float ratio;
		public string tabPage;
		/// <summary>
		/// When not null, PrintSinglePage draws an invoice header with logo and shifts all other
		/// output down by 110.
		/// </summary>
		public Invoice_View iv;
		public Byte [] logo; 


		/// <summary>
		/// Returns 0 whenever more than one page is printed per sheet, whatever value was stored.
		/// </summary>
		public int Marginleftt
		{
			get
			{
				if (pagesPerSheet > 1) return 0;
				return marginleft;
			}
			set
			{
				marginleft = value;
			}
		}

		public int Margintopt
		{
			get
			{
				if (pagesPerSheet > 1) return 0;
				return marginopt;
			}
			set
			{
				marginopt = value;
			}
		}



		public recPage_print(Control _form, string _tabPage, string _patient, string _dr, string _date, float _ratio, DateTime? _dob, Invoice_View _iv, byte[] _logo)
			: this(_form, _tabPage, _patient, _dr, _date, _ratio, _dob, int.MinValue, int.MinValue, _iv, _logo)
		{
		}


		/// <summary>
		/// int.MinValue for either margin keeps the defaults of 25 left and 75 top, which is how
		/// the shorter constructor gets them.
		/// </summary>
		public recPage_print(Control _form, string _tabPage, string _patient, string _dr, string _date, float _ratio, DateTime? _dob, int _marginleft, int _margintop, Invoice_View _iv, byte[] _logo)
			: base(null)
		{
			allowMorePps = true;
			allowMoreCps = false;
			page = 0;
			Marginleftt = 25;
			Margintopt = 75;

			iv = _iv;
			logo = _logo; 
			if (_marginleft != int.MinValue)
			{
				Marginleftt = _marginleft;
			}

			if (_margintop != int.MinValue)
			{
				Margintopt = _margintop;
			}

			form = _form;
			tabPage = _tabPage;
			patient = _patient;
			dr = _dr;
			date = _date;
			// Removes a midnight time suffix so a date-only value prints without a time, e.g.
			// "1/5/2020 12:00 AM" becomes "1/5/2020".
			if(date!=null)date = date.Replace(" 12:00 AM", string.Empty);
			ratio = _ratio;
			dob = _dob;
		}


		/// <summary>
		/// Collects the entries, then with hideblanks drops unchecked check boxes and empty text
		/// boxes together with their labels, and closes the vertical gaps they leave.
		/// </summary>
		private static void generateMulti(Control item, Graphics g, List<printHelp> allfields, bool edit_mode, bool hideblanks, bool ignoreVisible)
		{
			// Scrolls a tab page back to the origin so child locations are measured from its
			// unscrolled top.
			if (item is TabPage) ((TabPage)item).AutoScrollPosition = new Point(0, 0);
			generateMulti(item, g, allfields, 0, 0, edit_mode, ignoreVisible);
			if (hideblanks)
			{
				for (int i = 0; i < allfields.Count; i++)
				{
					if (allfields[i].tag is CheckBox)
					{
						if (!((CheckBox)allfields[i].tag).Checked)
						{
							allfields.Remove(allfields[i]);
							i--;
						}
					}
					else if (string.IsNullOrEmpty(allfields[i].text))
					{
						if (allfields[i].tag is TextBox || allfields[i].tag is RichTextBox)
						{
							// For a name like "txNotes", this removes every entry named "lbNotes".
							// The index is moved back by the number of removals before it, so it
							// still points at the current entry.
							if (allfields[i].tag.Name == null || allfields[i].tag.Name.Length > 2)
								i -= removeItems("lb" + allfields[i].tag.Name.Substring(2), allfields, i);
							allfields.Remove(allfields[i]);
							i--;
						}
					}
				}
				removeBlankSpace(allfields);
			}
		}

		/// <summary>
		/// Closes vertical gaps. The first entry moves up to y 0, and any later entry that starts
		/// more than 20 below the lowest bottom seen so far moves up, along with all entries after
		/// it, so the gap becomes exactly 20. For example, with a bottom at 100 and an entry at
		/// 150, remove is -30 and the entry lands at 120.
		/// </summary>
		private static void removeBlankSpace(List<printHelp> allfields)
		{
			float height = 0;
			Label l = new Label();
			Graphics g = l.CreateGraphics();
			for (int i = 0; i < allfields.Count; i++)
			{
				float remove = 0; ;
				if (i == 0)
				{
					if (allfields[0].getY() > 0)
					{
						remove = -allfields[0].getY();
						height = allfields[0].getBottomLoc(g);
					}
				}
				else
				{
					float thisy = allfields[i].getY();
					if (thisy > height + 20) remove = height + 20 - thisy;
				}
				if (remove != 0)
				{
					for (int j = i; j < allfields.Count; j++)
					{
						allfields[j].setY(allfields[j].getY() + remove);
					}
				}
				if (allfields[i].getBottomLoc(g) > height) height = allfields[i].getBottomLoc(g);
			}
		}

		/// <summary>
		/// Removes every entry whose control has the given name and returns how many of them sat
		/// before index num, so the caller can correct its own loop index.
		/// </summary>
		private static int removeItems(string name, List<printHelp> allfields, int num)
		{
			int removed = 0;
			for (int i = 0; i < allfields.Count; i++)
			{
				if (allfields[i].tag != null)
					if (string.Equals(allfields[i].tag.Name, name))
					{
						allfields.Remove(allfields[i]);
						if (i < num) removed++;
						i--;
					}
			}
			return removed;
		}
		/// <summary>
		/// Recursive walk. x and y add up the parent locations so each entry gets a position
		/// relative to the top-level control, and children are visited in reOrder order.
		/// </summary>
		private static void generateMulti(Control item, Graphics g, List<printHelp> allfields, float marginx, float marginy, bool edit_mode, bool ignoreVisible)
		{
			if (item != null && item.Visible | ignoreVisible)
			{
				float x = item.Location.X + marginx;
				float y = item.Location.Y + marginy;
				Font f = item.Font;
				if (item.Controls.Count > 0 && !(item is DataGrid) && !(item is DataGridView))
				{
					// A CarePlan contributes only its carePlanGF child.
					if (item is CarePlan)
					{
						generateMulti(((CarePlan)item).carePlanGF, g, allfields, x, y, edit_mode, ignoreVisible);
						return;
					}
					if (item is Form)
					{
						x = 0;
						y = 0;
					}
					// Subtracts the tab strip height so tab page contents do not print below an
					// empty band.
					if (item is TabControl)
					{
						TabControl tb = (TabControl)item;
						y -= tb.ItemSize.Height;
					}
					System.Collections.ArrayList cc = reOrder(item.Controls);
					for (int i = 0; i < cc.Count; i++)
					{
						generateMulti((Control)cc[i], g, allfields, x, y, edit_mode, ignoreVisible);
					}
				}
				else if (item is Button)
				{
				}
				else if (item is CheckBox)
				{
					string text;
					CheckBox checkb = (CheckBox)item;
					if (!checkb.Checked)
					{
						// Unchecked boxes print as a blank line and checked ones as X, which keeps
						// the checkbox state visible on paper.
						text = "___ " + item.Text;
					}
					else
					{
						text = " X  " + item.Text;
					}
					allfields.Add(new printHelp(x, y, text, f, checkb));
				}
				else if (item is DataGridView)
				{
					allfields.Add(new printHelp(x, y, item));
				}
				else if (item is PictureBox)
				{
					printHelp add = new printHelp(x, y, (object)resizeImageCompress(((PictureBox)item).Image, item.Size), item);
					allfields.Add(add);
				}
				else if (item is RadioButton)
				{
					// Only the selected radio button of a group is printed.
					if (((RadioButton)item).Checked)
					{
						allfields.Add(new printHelp(x, y, "X " + item.Text, f, item));
					}
				}
				else if (item is TextBox)
				{
					allfields.Add(new printHelp(x, y, item));
				}
				else if (item is Label || item is LinkLabel)
				{ //if label get text align.
					string text = item.Text;
					if (edit_mode)
					{
						// In edit mode the label is cut at its last space, e.g. "Name: abc" prints
						// as "Name:".
						int index = text.LastIndexOf(' ');
						if (index != -1)
						{
							text = text.Substring(0, index);
						}
					}
					ContentAlignment a = ContentAlignment.TopRight;
					if (item is Label)
					{
						a = ((Label)item).TextAlign;
					}
					else
					{
						a = ((LinkLabel)item).TextAlign;
					}

					// Right-aligned labels are shifted so the measured text ends at the label's
					// right edge, and the result is clamped at 0.
					if (a.Equals(ContentAlignment.MiddleRight) || a.Equals(ContentAlignment.BottomRight) || a.Equals(ContentAlignment.TopRight))
					{
						int width = (int)(item.CreateGraphics().MeasureString(text, f).Width) + 1;
						x = x + item.Width - width;
						if (x < 0)
						{
							x = 0;
						}
					}
					allfields.Add(new printHelp(x, y, text, f, item));
				}
				else if (item is ListView)
				{
					allfields.Add(new printHelp(x, y, item));
				}
				else if (item is RichTextBox)
				{
					allfields.Add(new printHelp(x, y, item));
				}
				else
				{
					string text = item.Text;
					allfields.Add(new printHelp(x, y, text, f, item));
				}
			}
		}

		/// <summary>
		/// Scales the image to fit s, keeping its aspect ratio and anchoring it at the top left.
		/// Sizes below 1 become 10. For example, a 200x100 image into 100x100 gives wratio 2 and
		/// hratio 1, so it is drawn 100x50. Returns null for a null image or after showing a
		/// conversion error.
		/// </summary>
		public static Image resizeImageCompress(Image im, Size s)
		{
			if (im != null)
			{
				try
				{
					if (s.Height < 1)
					{
						s.Height = 10;
					}
					if (s.Width < 1)
					{
						s.Width = 10;
					}
					float wratio = (float)im.Width / (float)s.Width;
					float hratio = (float)im.Height / (float)s.Height;

					Bitmap bm = new Bitmap(s.Width, s.Height);
					using (Graphics gr = Graphics.FromImage(bm))
					{
						gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
						if (wratio == hratio)
						{
							gr.DrawImage(im, new Rectangle(0, 0, s.Width, s.Height), 0, 0, im.Width, im.Height, GraphicsUnit.Pixel);
						}
						else if (wratio > hratio)
						{
							gr.DrawImage(im, new Rectangle(0, 0, s.Width, (int)(im.Height / wratio)), 0, 0, im.Width, im.Height, GraphicsUnit.Pixel);
						}
						else
						{
							gr.DrawImage(im, new Rectangle(0, 0, (int)(im.Width / hratio), s.Height), 0, 0, im.Width, im.Height, GraphicsUnit.Pixel);
						}

					}

					return bm;
				}
				catch (SystemException ex)
				{
					MessageBox.Show("Error converting image." + Environment.NewLine + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			return null;
		}

		/// <summary>
		/// Page height in the same units as the entries, taken from the landscape setting.
		/// </summary>
		public static int getMaxPixelsPerPage() {
			if (IniSettings.GetIniValue<bool>(IniSettings.Settings.LandscapeMode, null, null)) return printHelp.maxPagePixelLandscape;
			return printHelp.maxPagePixel;
		}



		public static List<List<printHelp>> getArrayListPH(Graphics g, Control form, float ratio, bool edit_mode, bool hideblanks, bool ignoreVisible, PrintPageEventArgs e = null, int marginLeft = 0, int marginTop = 0)
		{
			List<printHelp> fieldsToPrint = new List<printHelp>();

			generateMulti(form, g, fieldsToPrint, edit_mode, hideblanks, ignoreVisible);

			for (int i = 0; i < fieldsToPrint.Count; i++)
			{
				printHelp p = fieldsToPrint[i];
				if (p.f != null)
				{
					// Fonts are recreated at the scaled size before applyRatio, so text
					// measurement later uses the scaled size.
					p.f = new Font(p.f.FontFamily, p.f.Size * ratio, p.f.Style);
				}
				p.applyRatio(ratio);
			}

			// A single entry is returned as one page without any fitting.
			if (fieldsToPrint.Count == 1)
			{
				List<List<printHelp>> arrayListPH2 = new List<List<printHelp>>();

				arrayListPH2.Add(fieldsToPrint);
				return arrayListPH2;
			}

			// Grows each entry by the extra height its content needs, and pushes every later entry
			// not on the same row down by that amount plus 3.
			for (int j = 0; j < fieldsToPrint.Count; j++)
			{ //fit to page
				printHelp ph2 = (printHelp)fieldsToPrint[j];
				float oldheight = ph2.getAddedSpace(g);
				if (oldheight != 0)
				{
					ph2.addHeight(oldheight);
					for (int k = j + 1; k < fieldsToPrint.Count; k++)
					{
						printHelp ph3 = (printHelp)fieldsToPrint[k];
						if (ph3.getY() != ph2.getY())
						{
							ph3.addY(oldheight + 3);
						}
					}
				}
			}

			List<List<printHelp>> arrayListPH = new List<List<printHelp>>();
			List<printHelp> current = new List<printHelp>();
			arrayListPH.Add(current);
			// top is the y at which the current page starts. overItemAdded marks that a
			// continuation entry has already been inserted for the current overflow.
			int myPage = 1;
			float top = 0;
			bool overItemAdded = false;
			List<printHelp> itemNewPlace = new List<printHelp>();

			for (int i = 0; i < fieldsToPrint.Count; i++)
			{
				printHelp ph = (printHelp)fieldsToPrint[i];
				float bot = ph.getBottomLoc(g);
				float y = ph.getY();
				if (y < top)
				{ //text was filled in later, leave in previous page
					y = top;
					ph.addY(y - ph.getY());
				}
				// Opens a new page once the first page holds something and this entry's bottom
				// reaches the page limit. The entry's y becomes the new page's top.
				if (bot >= top + getMaxPixelsPerPage() && arrayListPH[0].Count > 0)
				{ // if not brand new, and was added off the bottom of page, put it on the next page
					current = new List<printHelp>();
					arrayListPH.Add(current);
					myPage = arrayListPH.Count;
					top = y;
				}

				if (bot < getMaxPixelsPerPage() + top)
				{
					current.Add(ph);
					overItemAdded = false;
				}
				else
				{
					// Rich text is measured with its own Print call against the margin bottom
					// minus 50. On its first split, continuation rich text boxes holding the
					// remaining text are inserted just after this entry, positioned past the page
					// limit.
					if (ph.o is NORMETORichTextBox && e != null)
					{
						current.Add(ph);

						NORMETORichTextBox richTextBox = (NORMETORichTextBox)ph.o;
						int lastIndexPrinted = ph.richtexboxprint_num;
						Control temp = new Control();
						Graphics gr = temp.CreateGraphics();

						ph.richtexboxprint_num = richTextBox.Print(gr, marginLeft, marginTop,
						ph.richtexboxprint_num, e.MarginBounds.Bottom - 50);

						if (ph.richtexboxprint_num < richTextBox.TextLength
							&& lastIndexPrinted != ph.richtexboxprint_num)
						{
							if (lastIndexPrinted == 0)
							{
								int numPrinted = 0;
								int nextItem = 1;
								while (lastIndexPrinted < richTextBox.TextLength)
								{
									temp = new Control();
									gr = temp.CreateGraphics();
									numPrinted = richTextBox.Print(gr, marginLeft, marginTop,
									ph.richtexboxprint_num, e.MarginBounds.Bottom - 50);
									NORMETORichTextBox richtext = new NORMETORichTextBox();
									richtext.Text = richTextBox.Text;
									int ind = ph.richtexboxprint_num + lastIndexPrinted;
									if (richtext.Text.Length < ind) ind = richtext.Text.Length - lastIndexPrinted;
									if (ind > 0) richtext.Text = richtext.Text.Remove(0, ind);
									richtext.Size = new Size((int)ph.getWidth(), (int)ph.getHeight());
									printHelp php = new printHelp(ph.getX(),
										richtext.Size.Height + top + getMaxPixelsPerPage() + .1f, richtext);
									php.richtexboxprint_num = numPrinted;
									fieldsToPrint.Insert(i + nextItem, php);
									nextItem++;
									lastIndexPrinted += numPrinted;
								}
							}

						}

						continue;
					}

					// Plain text overflow keeps the characters that fit on this page. The rest
					// goes into a new entry.
					int nChars = ph.getMaxChar(top, ph.getWidth(), g);
					string remain = ph.text.Substring(nChars, ph.text.Length - nChars);
					if (nChars != 0)
					{
						overItemAdded = false;
						ph.text = ph.text.Substring(0, nChars);
						current.Add(ph);
					}
					else
					{
						ph.text = "";
					}

					if (!remain.Equals(""))
					{
						if (overItemAdded)
						{
							current.Add(ph);
						}
						else
						{
							overItemAdded = true;
							// On the first overflow, later entries on other rows are pushed down
							// by the space left on the page. The remainder is inserted as the next
							// entry at 0.1 past the page limit, so the next iteration starts a new
							// page with it.
							float space = top + getMaxPixelsPerPage() - ph.getY();

							for (int k = i + 1; k < fieldsToPrint.Count; k++)
							{
								printHelp ph3 = (printHelp)fieldsToPrint[k];
								if (ph3.getY() != ph.getY())
								{
									ph3.addY(space);

								}
							}

							float height = g.MeasureString(remain, ph.f, ((int)ph.getWidth()), ph.sf).Height;
							Control cont = null;
							if (ph.o is RichTextBox)
							{
								try
								{
									NORMETORichTextBox richt = new NORMETORichTextBox();
									cont = richt;
									richt.Text = ((RichTextBox)ph.o).Text.Substring(((RichTextBox)ph.o).Text.Length - remain.Length);
									richt.Size = new Size((int)ph.getWidth(), (int)height);
								}
								catch (Exception) { }

							}
							else
							{
								TextBox t = new TextBox();
								t.Font = ph.f;
								t.Size = new Size((int)ph.getWidth(), (int)height);
								t.Text = remain;
								t.Multiline = true;
								cont = t;

							}
							printHelp php = new printHelp(ph.getX(), top + getMaxPixelsPerPage() + .1f, cont);
							fieldsToPrint.Insert(i + 1, php);
						}
					}
				}
			}
			return arrayListPH;
		}

		protected override void PrintSinglePage(object sender, PrintPageEventArgs e, Graphics g)
		{
			if (sender == null || e == null || pagesPerSheet < 1 || pagesPerSheet > 4 ) return;
			// The page list is rebuilt with e null, so the rich text split branch of
			// getArrayListPH is not taken here.
			if (page == 0) all = getArrayListPH(g, form, ratio, false, false, false, null, 0, 0);
			if (!all.NotNullOrEmpty()) return; //none printed

				List<printHelp> toPrint = all[page];
				int titleOffset = 0;
				float y;
				// Header text is drawn only when pageIndex is 1. With 2 pages per sheet, page 0
				// and a PageCount of 5 give first 1, remaining 5, extra 2 and last 2, which reads
				// "pages 1-2 of 5". With 4 per sheet starting at page 4 of 5, extra is 0 and last
				// is 5.
				if (pageIndex == 1)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(" ").Append(page + 1);
					if (pagesPerSheet > 1 && page + 1 < all.Count)
					{
						int total = this.PageCount;
						int first = page + 1;
						int remaining = total - first + 1;
						int extra = remaining / pagesPerSheet;
						int last = 0;
						if (extra > 0) last = first + pagesPerSheet - 1;
						else last = first + remaining - 1;
						sb.Append("-").Append(last);
						sb.Insert(0, "pages");
					}
					else sb.Insert(0, "page");
					sb.Append(" of ").Append(all.Count);
					string str2 = "";
					if (iv != null)
					{
						CNIPrinter.printHeader(e.Graphics, iv, logo);
						titleOffset += 110;

					}
					if (dob.HasValue) str2 = new StringBuilder().Append("DOB:").Append(NORMETOAdmin.displayDate(dob)).ToString();

					if (dr!=null && !dr.Equals(""))
					{
						PointF signLocation = new PointF(30, 40 + titleOffset);
						e.Graphics.DrawString("Electronically signed by: " + dr + "         " + date,
							new Font(FontFamily.GenericSansSerif, 10), Brushes.Black, signLocation);
					}
					e.Graphics.DrawString(patient + "    " + str2 + "    " + tabPage + "                                                                                                    " + sb.ToString(),
						new Font(FontFamily.GenericSansSerif, 10), Brushes.Black, 30, 25 + titleOffset);
				}
				// The first entry's y is passed to every print call as the vertical origin, so
				// each page prints from its own top rather than the position in the full layout.
				y = 0;
				for (int i = 0; i < toPrint.Count; i++)
				{
					printHelp p = toPrint[i];
					if (i == 0) y = p.getY();
					p.print(g, Marginleftt, y, Margintopt + titleOffset);
				}
		}
		/// <summary>
		/// Header height reported to the base class.
		/// </summary>
		protected override float headerHeight { get { return 50; } }

		protected override int PageCount
		{
			get
			{

				// Zero before any layout exists or when nothing was collected.
				if (!all.NotNullOrEmpty()) return 0;
				return all.Count;
			}
		}

		protected override bool postSubPrintShouldBreak(PrintPageEventArgs e)
		{
			// Stops once page has reached PageCount and no further page was requested.
			return page >= PageCount && !e.HasMorePages;
		}

		protected override void postPrint(PrintPageEventArgs e)
		{
			// Resets page to 0 after the last page, so the next print job rebuilds the layout.
			if (page < PageCount)
				e.HasMorePages = true;
			else page = 0;
		}

		/// <summary>
		/// Insertion sort by ascending Y. On the same Y a control goes before those with smaller X,
		/// e.g. x 50 then x 10, so a row comes out from right to left.
		/// </summary>
		public static ArrayList reOrder(Control.ControlCollection cc)
		{
			ArrayList arraylist = new ArrayList();
			for (int i = 0; i < cc.Count; i++)
			{
				bool inserted = false;
				Control c = cc[i];
				for (int j = 0; j < arraylist.Count; j++)
				{
					Control current = (Control)arraylist[j];
					if (current.Location.Y > c.Location.Y ||
						(current.Location.Y == c.Location.Y && current.Location.X < c.Location.X))
					{
						inserted = true;
						arraylist.Insert(j, c);
						break;
					}
				}
				if (!inserted)
				{
					arraylist.Add(c);
				}
			}
			return arraylist;
		}

	}
}
