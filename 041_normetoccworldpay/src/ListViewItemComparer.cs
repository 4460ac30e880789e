/*
 * Orders ListView rows for sorting on one column, through both the non-generic row comparer and
 * the generic string comparer. Row comparison ranks by font style first unless that is turned off,
 * then by whether the row has the column at all. It then hands the two cell texts to the text
 * comparison, which tries dates, then leading numbers, then case-insensitive text. Descending
 * order is the ascending result negated.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;

namespace normeto.cc.worldpay {
	public class ListViewItemComparer:System.Collections.IComparer,IComparer<string> {
		private int col;
		private bool ascend;
		private bool ignore_font;
		public ListViewItemComparer() {
			col=0;
			ascend=true;
		}
		public ListViewItemComparer(int column) {
			col=column;
			ascend=true;
		}
		public ListViewItemComparer(int column,bool ascend) {
			col=column;
			this.ascend=ascend;
		}
		public ListViewItemComparer(int column,bool ascend,bool ignoreFont) {
			col=column;
			this.ascend=ascend;
			ignore_font=ignoreFont;
		}
		public int Compare(object x,object y) {
			if (ascend) {
				return test(x,y);
			} else { //descend
				return -1*test(x,y);
			}
		}
		public int Compare(string x,string y) {
			if (ascend) {
				return test(x,y);
			} else { //descend
				return -1*test(x,y);
			}
		}
		private int test(object x,object y) {
			var v1=(ListViewItem)x;
			var v2=(ListViewItem)y;
			// In ascending order, bold rows sort after plain ones and struck-out rows sort before
			// the rest. Setting ignore_font skips both checks.
			if (!ignore_font) {
				if (v1.Font.Bold!=v2.Font.Bold) {
					if (v1.Font.Bold) {
						return 1;
					} else {
						return -1;
					}
				}
				if (v1.Font.Strikeout!=v2.Font.Strikeout) {
					if (v1.Font.Strikeout) {
						return -1;
					} else {
						return 1;
					}
				}
			}
			// Rows too short to have the column sort after rows that have it.
			if (v1.SubItems.Count<=col) {
				return 1;
			}
			if (v2.SubItems.Count<=col) {
				return -1;
			}
			var x1=v1.SubItems[col].Text;
			var y1=v2.SubItems[col].Text;
			return test(x1,y1);
		}
		private int test(string a,string b) {
			DateTime ad;
			DateTime bd;
			// Dates are used only when both texts parse as dates. Otherwise both texts go through
			// getNum, and equal numbers fall back to ordinal case-insensitive text; this includes
			// two non-numeric texts that both read as 0.
			if (DateTime.TryParse(a,out ad)&&DateTime.TryParse(b,out bd)) {
				return DateTime.Compare(ad,bd);
			}
			var x1=getNum(a);
			var y1=getNum(b);
			int x=0;
			if (x1>y1) {
				x=1;
			} else if (x1<y1) {
				x=-1;
			} else if (x1==y1) {
				x=string.Compare(a,b,StringComparison.OrdinalIgnoreCase);
			}
			return x;
		}
		/// <summary>
		/// Reads the leading number of a cell text and returns 0 when none can be read. Commas are
		/// dropped first, so "1,234.5" gives 1234.5. Reading stops at the first other character, so
		/// "12kg" gives 12 and "1.2.3" gives 1.2. Any exception also gives 0.
		/// </summary>
		private static float getNum(string temp) {
			if ((temp==null)||(temp.Length==0)||string.IsNullOrEmpty(temp)) {
				return 0;
			}
			try {
				temp=temp.Replace(",","").Trim();
				var ts=temp.ToCharArray();
				if (ts.Length==1) {
					if ((ts[0]=='-')||(ts[0]=='.')) {
						return 0;
					}
				}
				var dot=false;
				var bracket=false;
				for (var i=0;i<ts.Length;i++) {
					if ((i==0)&&(ts[i]=='-')) {
						continue;
					}
					if ((i==0)&&(ts[i]=='(')) {
						bracket=true;
						continue;
					} else if (bracket&&(i==ts.Length-1)&&(ts[i]==')')) {
						return float.Parse("-"+temp.Substring(1,temp.Length-2));
					}
					if (!char.IsDigit(ts[i])) {
						if (ts[i]=='.') {
							if (!dot) {
								dot=true;
								continue;
							} else if (i==1) {
								return 0;
							} else if ((i==1)&&(ts[0]=='-')) {
								return 0;
							} else {
								return float.Parse(temp.Substring(0,i));
							}
						} else if ((i==0)||((i==1)&&(ts[0]=='-'))) {
							return 0;
						} else if (bracket) {
							return 0;
						} else {
							var num2=temp.Substring(0,i);
							if (num2.Equals("(")||num2.Equals(".")) {
								return 0;
							} else {
								return float.Parse(num2);
							}
						}
					}
				}
				if (bracket) {
					return 0;
				}
				float y=0;
				float.TryParse(temp,out y);
				return y;
			} catch (Exception) {
			}
			return 0;
		}
	}
}
