/*
 * Builds a provider record (first, last and middle name, suffix, NPI) from either an Employee or
 * an XML string, and shapes lists of these records for display and sorting. Each constructor
 * stores its input, runs the matching init method and reports through its out parameter whether a
 * usable name was found. convertEmployeeList feeds employees through the Employee constructor.
 * getDT turns records into DataTable rows keyed by source and id. The nested comparers sort
 * records by name, and each comparer is created on first request and then reused from a static
 * field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs {
    public class ProfRefrlProvider {

        /// <summary>
        /// Where a record came from. getDT passes the Description text to
        /// MeldeVo.GetEnumDescription when includeSourceInDesc is set. None has no description; its
        /// value 0 is the source part of the key for getDT's optional none row.
        /// </summary>
        public enum Source {
            None,
            [Description("Employees")]
            Employees,
            [Description("Patient Page Defaults - Professional Referral")]
            PatPageDef_ProRefrl,
            [Description("Patient Page Defaults - Primary Care Provider")]
            PatPageDef_PrimCareProv,
        }

        /// <summary>
        /// Public, mutable state filled by the init methods; any part with no matching input stays
        /// null.
        /// </summary>
        public Source source;
        public string firstName, lastName, middleName, suffix, npi;
        /// <summary>
        /// Set only by the Employee constructor. getDT uses its empid as the id part of the row key
        /// when that id is above zero.
        /// </summary>
        public Employee emp;
        /// <summary>
        /// Set only by the XML constructor and read by initFromXml_PatPageDef.
        /// </summary>
        public string xml;

        /// <summary>
        /// success is false only when emp is null.
        /// </summary>
        public ProfRefrlProvider(Source source, Employee emp, out bool success) {
            this.source = source;
            this.emp = emp;
            success = initFromEmployee();
        }

        /// <summary>
        /// success is false when the XML is null or empty, or when no first or last name could be
        /// taken from it.
        /// </summary>
        public ProfRefrlProvider(Source source, string xml, out bool success) {
            this.source = source;
            this.xml = xml;
            success = initFromXml_PatPageDef();
        }

        /// <summary>
        /// Copies the name parts and NPI straight from the employee; suffix is not touched here.
        /// </summary>
        public bool initFromEmployee() {
            if (emp == null) return false;
            firstName = emp.first;
            lastName = emp.last;
            middleName = emp.middle;
            npi = emp.npi;
            return true;
        }

        /// <summary>
        /// Tries three name sources in turn and stops at the first that yields a name. First is the
        /// combined value under tag o. Next are the separate values under tags v and x, and both
        /// must be non-empty. Last is the value under tag a, parsed like tag o. NPI, middle name
        /// and suffix are applied only after a name was found, so those fields stay unchanged when
        /// parsing fails.
        /// </summary>
        public bool initFromXml_PatPageDef() {
            if (string.IsNullOrEmpty(xml)) return false;
            string tag = 'a'.ToString();
            string a = CNIcomponent.getStrFromXML(xml, tag);
            tag = 'c'.ToString();
            // The locals npi and suffix shadow the fields of the same name; the fields are
            // assigned through this. at the end.
            string npi = CNIcomponent.getStrFromXML(xml, tag);
            tag = 'o'.ToString();
            string partProvName = CNIcomponent.getStrFromXML(xml, tag);
            tag = 'v'.ToString();
            string firstNameOnly = CNIcomponent.getStrFromXML(xml, tag);
            tag = 'w'.ToString();
            string middNameOnly = CNIcomponent.getStrFromXML(xml, tag);
            tag = 'x'.ToString();
            string lastNameOnly = CNIcomponent.getStrFromXML(xml, tag);
            tag = 'y'.ToString();
            string suffix = CNIcomponent.getStrFromXML(xml, tag);
            bool gotValues = false;
            if (!string.IsNullOrEmpty(partProvName)) {
                List<string> splitList = null;
                string[] delimiters = null;
                // A comma takes precedence: if one is present the value is split only on commas,
                // otherwise it is split on spaces.
                if (partProvName.Contains(","))
                    delimiters = new string[] { "," };
                else delimiters = new string[] { " " };
                splitList = NORMETOString.Split(partProvName, delimiters, StringSplitOptions.RemoveEmptyEntries);
                if (ValneVo.getCount(splitList) < 1) {
                } else {
                    // Spaces are stripped inside every piece. For example, 'Doe, Mary Ann' splits
                    // on the comma into 'Doe' and ' Mary Ann', which become last name 'Doe' and
                    // first name 'MaryAnn'.
                    for (int splitIdx = 0; splitIdx < splitList.Count; splitIdx++)
                        splitList[splitIdx] = splitList[splitIdx].Replace(" ", "");
                    // The first piece is always the last name, and any further pieces are joined
                    // with single spaces into the first name. For example, 'Doe Mary Ann' (no
                    // comma) gives last 'Doe' and first 'Mary Ann'.
                    lastName = splitList[0];
                    if (ValneVo.getCount(splitList) < 2) {
                    } else {
                        var sb = new StringBuilder();
                        for (int splitIdx = 1; splitIdx < splitList.Count; splitIdx++) {
                            if (sb.Length > 0) sb.Append(" ");
                            sb.Append(splitList[splitIdx]);
                        }
                        if (sb.Length > 0) firstName = sb.ToString();
                    }
                }
                // A name counts as found when either part is non-empty, so a single piece giving
                // only a last name is enough.
                if (!string.IsNullOrEmpty(firstName) || !string.IsNullOrEmpty(lastName)) gotValues = true;
            }
            // Used only when the combined value gave nothing, and only when both first and last
            // name are present; a lone first or last name is ignored here.
            if (!gotValues && !string.IsNullOrEmpty(firstNameOnly) && !string.IsNullOrEmpty(lastNameOnly)) {
                firstName = firstNameOnly;
                lastName = lastNameOnly;
                gotValues = true;
            }
            // Last fallback: the value under tag a is split and assigned exactly like the combined
            // value above.
            if (!gotValues && !string.IsNullOrEmpty(a)) {
                List<string> splitList = null;
                string[] delimiters = null;
                if (a.Contains(","))
                    delimiters = new string[] { "," };
                else delimiters = new string[] { " " };
                splitList = NORMETOString.Split(a, delimiters, StringSplitOptions.RemoveEmptyEntries);
                if (ValneVo.getCount(splitList) < 1) {
                } else {
                    for (int splitIdx = 0; splitIdx < splitList.Count; splitIdx++)
                        splitList[splitIdx] = splitList[splitIdx].Replace(" ", "");
                    lastName = splitList[0];
                    if (ValneVo.getCount(splitList) < 2) {
                    } else {
                        var sb = new StringBuilder();
                        for (int splitIdx = 1; splitIdx < splitList.Count; splitIdx++) {
                            if (sb.Length > 0) sb.Append(" ");
                            sb.Append(splitList[splitIdx]);
                        }
                        if (sb.Length > 0) firstName = sb.ToString();
                    }
                }
                if (!string.IsNullOrEmpty(firstName) || !string.IsNullOrEmpty(lastName)) gotValues = true;
            }
            if (!gotValues) return false;
            // Each extra part overwrites its field only when its XML value is non-empty.
            if (!string.IsNullOrEmpty(npi)) this.npi = npi;
            if (!string.IsNullOrEmpty(middNameOnly)) middleName = middNameOnly;
            if (!string.IsNullOrEmpty(suffix)) this.suffix = suffix;
            return true;
        }

        /// <summary>
        /// Returns null rather than an empty list when ValneVo.NotNullOrEmpty rejects the input.
        /// Null employees are skipped because their constructor reports failure. convertedList
        /// starts null and is only filled through ValneVo.Add by ref.
        /// </summary>
        public static List<ProfRefrlProvider> convertEmployeeList(List<Employee> empList) {
            if (!ValneVo.NotNullOrEmpty(empList)) return null;
            List<ProfRefrlProvider> convertedList = null;
            foreach (var emp in empList) {
                bool success = false;
                var profRefrlProvider = new ProfRefrlProvider(Source.Employees, emp, out success);
                if (!success) continue;
                ValneVo.Add(ref convertedList, profRefrlProvider);
            }
            return convertedList;
        }

        /// <summary>
        /// Builds a three-column table: SourceAndId, a two-element long array used as primary key;
        /// Obj, the record itself; and Desc, the display text.
        /// </summary>
        public static DataTable getDT(List<ProfRefrlProvider> list, bool includeSourceInDesc, bool addNone, string noneName) {
            var dt = new DataTable("ProfRefrlProvider");
            var primaryKey = new DataColumn("SourceAndId", typeof(long[]));
            var objCol = new DataColumn("Obj", typeof(ProfRefrlProvider));
            var descCol = new DataColumn("Desc", typeof(string));
            dt.Columns.Add(primaryKey);
            dt.Columns.Add(objCol);
            dt.Columns.Add(descCol);
            dt.PrimaryKey = new DataColumn[] { primaryKey };
            if (ValneVo.NotNullOrEmpty(list)) {
                long noIdCount = 0;
                foreach (var prpr in list) {
                    var dr = dt.NewRow();
                    // The key is {source as number, id}. The id is the employee id when it is
                    // positive, otherwise a running counter that starts at 0 and rises only for
                    // records without such an id. So two XML-sourced records get ids 0 and 1.
                    long[] pk = { (int)prpr.source, -1 };
                    if (prpr.emp != null && prpr.emp.empid > 0) pk[1] = prpr.emp.empid;
                    else pk[1] = noIdCount++;
                    dr["SourceAndId"] = pk;
                    dr["Obj"] = prpr;
                    // Desc is 'Last, First', or only the part present, optionally followed by the
                    // source description in parentheses, e.g. 'Doe, Mary (Employees)'. With no
                    // name parts it is only '(Employees)'.
                    var sb = new StringBuilder();
                    if (!string.IsNullOrEmpty(prpr.lastName)) sb.Append(prpr.lastName);
                    if (!string.IsNullOrEmpty(prpr.firstName)) {
                        if (sb.Length > 0) sb.Append(", ");
                        sb.Append(prpr.firstName);
                    }
                    if (includeSourceInDesc) {
                        if (sb.Length > 0) sb.Append(" ");
                        sb.Append("(");
                        sb.Append(MeldeVo.GetEnumDescription(prpr.source));
                        sb.Append(")");
                    }
                    dr["Desc"] = sb.ToString();
                    dt.Rows.Add(dr);
                }
            }
            // The none row has key {0, -1}, a null Obj and the caller's noneName. It is inserted
            // at index 0 so it comes first in row order.
            if (addNone) {
                var dr = dt.NewRow();
                dr["SourceAndId"] = new long[] { 0, -1 };
                dr["Obj"] = null;
                dr["Desc"] = noneName;
                dt.Rows.InsertAt(dr, 0);
            }
            return dt;
        }

        [NonSerialized]
		private static IComparer<ProfRefrlProvider> FirstNameComparer = null;
        /// <summary>
        /// Created on first request and then reused from the static field; CompareLastAndFirstName
        /// also goes through these accessors.
        /// </summary>
        public static IComparer<ProfRefrlProvider> CompareFirstName() {
			if (ProfRefrlProvider.FirstNameComparer == null)
                ProfRefrlProvider.FirstNameComparer = new ProfRefrlProvider.ComparerClasses.CompareFirstName();
			return ProfRefrlProvider.FirstNameComparer;
		}

        [NonSerialized]
		private static IComparer<ProfRefrlProvider> LastNameComparer = null;
        public static IComparer<ProfRefrlProvider> CompareLastName() {
			if (ProfRefrlProvider.LastNameComparer == null)
                ProfRefrlProvider.LastNameComparer = new ProfRefrlProvider.ComparerClasses.CompareLastName();
			return ProfRefrlProvider.LastNameComparer;
		}

        [NonSerialized]
		private static IComparer<ProfRefrlProvider> LastAndFirstNameComparer = null;
        public static IComparer<ProfRefrlProvider> CompareLastAndFirstName() {
			if (ProfRefrlProvider.LastAndFirstNameComparer == null)
                ProfRefrlProvider.LastAndFirstNameComparer = new ProfRefrlProvider.ComparerClasses.CompareLastAndFirstName();
			return ProfRefrlProvider.LastAndFirstNameComparer;
		}

        public class ComparerClasses {
			public class CompareFirstName : IComparer<ProfRefrlProvider> {
				public int Compare(ProfRefrlProvider empA, ProfRefrlProvider empB) {
					return ProfRefrlProvider.ComparerClasses.CompareFirstName.CompareStatic(empA, empB);
				}
				public static int CompareStatic(ProfRefrlProvider empA, ProfRefrlProvider empB) {
					// string.Compare orders null before any string, so records without a first
					// name sort first; the comparison uses the current culture.
					return string.Compare(empA.firstName, empB.firstName);
				}
			}
			public class CompareLastName : IComparer<ProfRefrlProvider> {
				public int Compare(ProfRefrlProvider empA, ProfRefrlProvider empB) {
					return ProfRefrlProvider.ComparerClasses.CompareLastName.CompareStatic(empA, empB);
				}
				public static int CompareStatic(ProfRefrlProvider empA, ProfRefrlProvider empB) {
					return string.Compare(empA.lastName, empB.lastName);
				}
			}
			public class CompareLastAndFirstName : IComparer<ProfRefrlProvider> {
				public int Compare(ProfRefrlProvider empA, ProfRefrlProvider empB) {
					return ProfRefrlProvider.ComparerClasses.CompareLastAndFirstName.CompareStatic(empA, empB);
				}
				public static int CompareStatic(ProfRefrlProvider empA, ProfRefrlProvider empB) {
					// Orders by last name and uses the first name only to break a tie.
					int compare = ProfRefrlProvider.CompareLastName().Compare(empA, empB);
					if (compare != 0) return compare;
					return ProfRefrlProvider.CompareFirstName().Compare(empA, empB);
				}
			}
		}
    }
}
