/*
 * Holds a medical record template as three XML strings; setting FieldXML, PageXML or F9sXML parses
 * that string through CompShared into the matching lists. FieldArray's setter converts the fields
 * to XML and routes them through FieldXML, so both forms stay in step, while the other array
 * setters replace only the lists. MedRecTemplateDate pairs a template id with a DateTime.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace normeto.libs
{
	public class MedRecTemplate	
	{
		public string templateid;
		private string field,page,f9x;
		protected List<Field> fields;
		public List<FieldPage> pages;
		public List<RecTabPage> names;
		public List<F9s>	f9s;
		public MedRecTemplate() { }
		public string FieldXML {
			get { return field; }
			set { 
				field = value;
				fields = new List<Field>(CompShared.readFieldsFile(field));
			}
		}
		public string PageXML {
			get { return page; }
			set { 
				page = value;
				pages = new List<FieldPage>(CompShared.readFieldPagesFile(page));
				// One page XML string feeds both pages and names.
				names = new List<RecTabPage>(CompShared.getTabsRTP(page));
			}
		}
		public string F9sXML {
			get { return f9x; }
			set { 
				f9x = value;
				f9s = new List<F9s>(CompShared.readF9sFile(f9x));
			}
		}
		/// <summary>
		/// Returns a fresh empty list when no fields exist, without storing it.
		/// </summary>
		public List<Field> getFields() { return fields == null ? new List<Field>() : fields; }
		public Field[] FieldArray {
			get { return fields == null ? new Field[0] : fields.ToArray(); }
			set { FieldXML = NORMETOAdmin.convert2XML(value); } 
		}
		public FieldPage[] FieldPageArray {
			// Requires PageXML or FieldPageArray to be set first, since pages starts out null.
			get { return pages.ToArray(); }
			set { pages = new List<FieldPage>(value); }
		}
		public RecTabPage[] RecTabPageArray {
			get {return names.ToArray(); }
			set { names = new List<RecTabPage>(value); }
		}
		public F9s[] F9sArray {
			get {return f9s.ToArray(); }
			set { f9s = new List<F9s>(value); }
		}
	}
	public class MedRecTemplateDate {
		public string templateid;
		public DateTime datet;
		public MedRecTemplateDate() {}
	}
}
