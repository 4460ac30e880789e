/*
 * Pairs a Field with the control showing it, its entered string value and an optional date, and
 * extracts code strings from that value. Comparers order wrappers by the wrapped field's fid or
 * type, by date, or by fid then date, and each is cached after first use. The code getters all run
 * through getCodeStrList, which rewrites value in place before splitting it.
 */
namespace normeto.libs
{
	using System.Collections.Generic;
	using libs;
    using System;
	using System.Text;
	using System.Windows.Forms;
	using normeto.opti.utilities;

	using Control = System.Windows.Forms.Control;

public class FieldWrapper
{
	public Field field; public Control ctrl; public string value; public DateTime? date;
	public FieldWrapper(){}
	public FieldWrapper(Field field){
		this.field = field;
	}

	public class Comparers 
	{ 		
		/// <summary>
		/// Delegates to Field's fid comparer on the wrapped fields, so a wrapper with a null field
		/// sorts first.
		/// </summary>
		public class FidComparer: IComparer<FieldWrapper>
		{ public int Compare(FieldWrapper ctrlA, FieldWrapper ctrlB){ return CompareStatic(ctrlA, ctrlB); } 
		  public static int CompareStatic(FieldWrapper ctrlA, FieldWrapper ctrlB){ return Field.CompareFid().Compare(ctrlA.field, ctrlB.field); }
		}
		public class DateComparer: IComparer<FieldWrapper>
		{ public int Compare(FieldWrapper ctrlA, FieldWrapper ctrlB){ return CompareStatic(ctrlA, ctrlB); } 
		  public static int CompareStatic(FieldWrapper ctrlA, FieldWrapper ctrlB)
			{
				// A missing date sorts before any set date; two missing dates compare equal.
				if(ctrlA.date == null) 
					return ctrlB.date == null ? 0 : -1;
				if(ctrlB.date == null) 
					return 1;
				return DateTime.Compare(((DateTime)ctrlA.date), ((DateTime)ctrlB.date) );
			}
		}
		public class FidAndDateComparer: IComparer<FieldWrapper>
		{ public int Compare(FieldWrapper ctrlA, FieldWrapper ctrlB){ return CompareStatic(ctrlA, ctrlB); } 
		  public static int CompareStatic(FieldWrapper ctrlA, FieldWrapper ctrlB)
			{
				// fid decides first; among wrappers of the same field the earlier date sorts
				// first.
				int result = Comparers.FidComparer.CompareStatic(ctrlA, ctrlB);
				if(result != 0) return result;
				return Comparers.DateComparer.CompareStatic(ctrlA, ctrlB);
			}
		}

		public class TypeComparer: IComparer<FieldWrapper>
		{ public int Compare(FieldWrapper ctrlA, FieldWrapper ctrlB){ return Field.CompareType().Compare(ctrlA.field, ctrlB.field); } }
	}
	private static IComparer<FieldWrapper> FidComparer; 
	private static IComparer<FieldWrapper> DateComparer; 
	private static IComparer<FieldWrapper> FidAndDateComparer; 
	private static IComparer<FieldWrapper> TypeComparer;
	public static IComparer<FieldWrapper> GetFidComparer()
	{ if(FidComparer == null) FidComparer = new Comparers.FidComparer(); return FidComparer; }
	public static IComparer<FieldWrapper> GetDateComparer()
	{ if(DateComparer == null) DateComparer = new Comparers.DateComparer(); return DateComparer; }
	public static IComparer<FieldWrapper> GetFidAndDateComparer()
	{ if(FidAndDateComparer == null) FidAndDateComparer = new Comparers.FidAndDateComparer(); return FidAndDateComparer; }

	public static IComparer<FieldWrapper> GetTypeComparer()
	{ if(TypeComparer == null) TypeComparer = new Comparers.TypeComparer(); return TypeComparer; }
	/// <summary>
	/// Gives "73 : Chart Tabs", or just "73" when text is empty, and an empty string when there is
	/// no field.
	/// </summary>
	public override string ToString() {
		StringBuilder sb = new StringBuilder();
		if (field != null) {
			sb.Append(field.fid);
			if (!String.IsNullOrEmpty(field.text)) {
				sb.Append(" : ");
				sb.Append(field.text);
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Returns null for a null or empty value.
	/// </summary>
	public List<string> getCodeStrList()
	{
		if (string.IsNullOrEmpty(this.value)) 
			return null;
		
		// Square brackets are removed from value itself, so "[A1, B2]" is stored back as "A1, B2"
		// and then split on ", " into "A1" and "B2", dropping empty entries.
		this.value = this.value.Replace("[", string.Empty);
		this.value = this.value.Replace("]", string.Empty);
		
		return NORMETOString.Split(this.value, new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
	}

	public string getCodeStr()
	{    return ValneVo.getValueAtIndex(getCodeStrList(), 0);    }



	/// <summary>
	/// Each code string becomes a SelectableItem with the code as key and no label; the result
	/// stays null when there are no codes.
	/// </summary>
	public List<SelectableItem> getCodeSelectableItemList()
	{
        List<SelectableItem> items = null;
        List<string> codeList = getCodeStrList();
        if (ValneVo.NotNullOrEmpty(codeList))
        {
            foreach (string code in codeList)
            {
                SelectableItem item = new SelectableItem(code, null);
                ValneVo.Add(ref items, item);
            }
        }
        return items;
	}

	public SelectableItem getCodeSelectableItem()
	{    return ValneVo.getValueAtIndex(getCodeSelectableItemList(), 0);    }




	/// <summary>
	/// Same build as the selectable item list, but producing Code objects with a null second
	/// argument.
	/// </summary>
	public List<Code> getCodeList()
	{
		List<Code> items = null;
		List<string> codeList = getCodeStrList();
		if (ValneVo.NotNullOrEmpty(codeList))
		{
			foreach (string code in codeList)
			{
				Code item = new Code(code, null);
				ValneVo.Add(ref items, item);
			}
		}
		return items;
	}

	public Code getCode()
	{    return ValneVo.getValueAtIndex(getCodeList(), 0);    }
}

}
