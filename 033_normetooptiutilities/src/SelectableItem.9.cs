/*
 * Supplies fixed code lists for selection controls, each as a static property that builds a new
 * array of SelectableItem values on every read: medication routes that all carry the same third
 * identifier string, a generic active/inactive status, medication statuses, medication types and
 * RxNorm-style dose units. Two of the lists also have a getter that turns the array into a list
 * once, sorts it with a SelectableItem comparer, stores it in a static field and returns that same
 * list on later calls. Each of these getters checks an init flag before and inside a lock on its
 * own lock object, so that concurrent first callers build the list only once. Because the cached
 * lists are shared, a caller that changes one changes what every later caller receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using normeto;
 


namespace normeto.opti.utilities
{
  public partial class SelectableItem : SelectableObject, ICloneable
  {
    #region ROUTES-CCD
        /// <summary>
        /// Every get allocates the whole array of route entries again, so code that reads it in a
        /// loop should keep the result in a local variable. Edits to a returned array are lost on
        /// the next read, and each entry uses the three-argument constructor with a code, a display
        /// text and an identifier that is the same for every route.
        /// </summary>
        public static SelectableItem[] medroutesccd
        {
            get
            {
                return new SelectableItem[] {new SelectableItem("C38192", "AURICULAR (OTIC)", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38193", "BUCCAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38194", "CONJUNCTIVAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38675", "CUTANEOUS", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38197", "DENTAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38633", "ELECTRO-OSMOSIS", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38205", "ENDOCERVICAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38206", "ENDOSINUSIAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38208", "ENDOTRACHEAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38209", "ENTERAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38210", "EPIDURAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38211", "EXTRA-AMNIOTIC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38212", "EXTRACORPOREAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38200", "HEMODIALYSIS", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38215", "INFILTRATION", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38219", "INTERSTITIAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38220", "INTRA-ABDOMINAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38221", "INTRA-AMNIOTIC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38222", "INTRA-ARTERIAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38223", "INTRA-ARTICULAR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38224", "INTRABILIARY", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38225", "INTRABRONCHIAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38226", "INTRABURSAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38227", "INTRACARDIAC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38228", "INTRACARTILAGINOUS", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38229", "INTRACAUDAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38230", "INTRACAVERNOUS", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38231", "INTRACAVITARY", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38232", "INTRACEREBRAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38233", "INTRACISTERNAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38234", "INTRACORNEAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38217", "INTRACORONAL, DENTAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38218", "INTRACORONARY", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38235", "INTRACORPORUS CAVERNOSUM", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38238", "INTRADERMAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38239", "INTRADISCAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38240", "INTRADUCTAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38241", "INTRADUODENAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38242", "INTRADURAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38243", "INTRAEPIDERMAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38245", "INTRAESOPHAGEAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38246", "INTRAGASTRIC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38247", "INTRAGINGIVAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38249", "INTRAILEAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38250", "INTRALESIONAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38251", "INTRALUMINAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38252", "INTRALYMPHATIC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38253", "INTRAMEDULLARY", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38254", "INTRAMENINGEAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C28161", "INTRAMUSCULAR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38255", "INTRAOCULAR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38256", "INTRAOVARIAN", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38257", "INTRAPERICARDIAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38258", "INTRAPERITONEAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38259", "INTRAPLEURAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38260", "INTRAPROSTATIC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38261", "INTRAPULMONARY", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38262", "INTRASINAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38263", "INTRASPINAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38264", "INTRASYNOVIAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38265", "INTRATENDINOUS", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38266", "INTRATESTICULAR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38267", "INTRATHECAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38207", "INTRATHORACIC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38268", "INTRATUBULAR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38269", "INTRATUMOR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38270", "INTRATYMPANIC", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38272", "INTRAUTERINE", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38273", "INTRAVASCULAR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38276", "INTRAVENOUS", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38277", "INTRAVENTRICULAR", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38278", "INTRAVESICAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38280", "INTRAVITREAL", "2.16.840.1.113883.3.26.1.1"),
					new SelectableItem("C38203", "IONTOPHORESIS", "2.16.840.1.113883.3.26.1.1"),
                    new SelectableItem("C38281", "IRRIGATION", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38282", "LARYNGEAL", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38284", "NASAL", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38285", "NASOGASTRIC", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C48623", "NOT APPLICABLE", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38286", "OCCLUSIVE DRESSING TECHNIQUE", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38287", "OPHTHALMIC", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38288", "ORAL", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38289", "OROPHARYNGEAL", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38291", "PARENTERAL", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38676", "PERCUTANEOUS", "2.16.840.1.113883.3.26.1.1"),
		            new SelectableItem("C38292", "PERIARTICULAR", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38677", "PERIDURAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38293", "PERINEURAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38294", "PERIODONTAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38295", "RECTAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38216", "RESPIRATORY (INHALATION)", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38296", "RETROBULBAR", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38198", "SOFT TISSUE", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38297", "SUBARACHNOID", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38298", "SUBCONJUNCTIVAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38299", "SUBCUTANEOUS", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38300", "SUBLINGUAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38301", "SUBMUCOSAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38304", "TOPICAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38305", "TRANSDERMAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38283", "TRANSMUCOSAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38307", "TRANSPLACENTAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38308", "TRANSTRACHEAL", "2.16.840.1.113883.3.26.1.1"),
        	        new SelectableItem("C38309", "TRANSTYMPANIC", "2.16.840.1.113883.3.26.1.1"),
                    new SelectableItem("C38312", "URETERAL", "2.16.840.1.113883.3.26.1.1"),
                    new SelectableItem("C38271", "URETHRAL", "2.16.840.1.113883.3.26.1.1")
             };
            }
        }
 
        /// <summary>
        /// Returns the routes ordered by display text. The list is built on the first call from a
        /// single read of medroutesccd and reused after that. The order comes from
        /// SelectableItem.CompareText, not from the order in which the entries are written above.
        /// </summary>
        public static List<SelectableItem> getMedroutesccdTextSortedList()
        {
            // Fast path: once the flag is set, the method returns the cached list without taking
            // the lock.
            if (!medroutesccdTextSortedList_isInit)
            {
                lock (medroutesccdTextSortedList_lockObj)
                {
                    // Checked again inside the lock because another thread may have finished
                    // building the list between the first check and getting the lock. Without this
                    // second test the list would be built again and the field replaced under
                    // callers that already hold the first instance.
                    if (!medroutesccdTextSortedList_isInit)
                    {
                         // The false argument is passed to NORMETOArray.ToList as it stands. The
                         // source is a fresh array from the property getter, so the cached list
                         // shares no array with other readers of medroutesccd.
                         medroutesccdTextSortedList = NORMETOArray.ToList<SelectableItem>(medroutesccd, false);
                         // The list is passed by ref, so after this call the field may hold a
                         // different list instance from the one ToList produced.
                         ValneVo.Sort<SelectableItem>(ref medroutesccdTextSortedList, SelectableItem.CompareText());
                        
                        // Set only after the list is built and sorted, so that a thread passing
                        // the outer check is meant to find a complete, ordered list.
                        medroutesccdTextSortedList_isInit = true;
                    }
                }
            }

            // Every caller gets the same instance. Sorting it, adding to it or removing from it
            // changes the list for the rest of the process, because once the flag is set it is
            // never built again.
            return medroutesccdTextSortedList;
        }

         

		#endregion
 

        /// <summary>
        /// A generic two-state list with codes "0" and "1" that uses the two-argument constructor.
        /// It has no cached sorted view, so each read gives a new two-element array.
        /// </summary>
        public static SelectableItem[] status
        {
            get
            {
                return new SelectableItem[] {new SelectableItem("0", "Active"),
					new SelectableItem("1", "Inactive")
					
				};
            }
        }
		




		#region MED-STATUS

        /// <summary>
        /// Medication statuses keyed by numeric-looking string codes. The three entries are built
        /// fresh on each read, and the sorted getter below is the cached view of them.
        /// </summary>
        public static SelectableItem[] medstatus
        {
            get
            {
                return new SelectableItem[] {new SelectableItem("55561003", "Active"),
					new SelectableItem("392521001", "Prior History"),
					new SelectableItem("73425007", "No Longer Active")
					
				};
            }
        }

        /// <summary>
        /// Uses the same double-checked lazy build as the routes getter but orders by
        /// SelectableItem.CompareCode. The resulting order depends on that comparer: compared as
        /// strings, "392521001" comes before "55561003" because '3' sorts before '5', while
        /// compared as numbers it would come last, after 73425007.
        /// </summary>
        public static List<SelectableItem> getMedstatusCodeSortedList()
        {
            if (!medstatusCodeSortedList_isInit)
            {
                lock (medstatusCodeSortedList_lockObj)
                {
                    if (!medstatusCodeSortedList_isInit)
                    {
                        // Built from one fresh read of medstatus, so all three status entries go
                        // into the cached list.
                        medstatusCodeSortedList = NORMETOArray.ToList<SelectableItem>(medstatus, false);
                        ValneVo.Sort<SelectableItem>(ref medstatusCodeSortedList, SelectableItem.CompareCode());
                        // Set last for the same reason as in the routes getter: the flag must not
                        // become true before the field holds the sorted list.
                        medstatusCodeSortedList_isInit = true;
                    }
                }
            }

            // Like the routes getter, this returns the single shared instance, so callers must not
            // change it.
            return medstatusCodeSortedList;
        }

		#endregion

		
        /// <summary>
        /// Code and text are identical in every entry, so a lookup by either value gives back the
        /// same string. Renaming one without the other would break that match.
        /// </summary>
        public static SelectableItem[] medtype
        {
            get
            {
                return new SelectableItem[] {new SelectableItem("Medication", "Medication"),
					new SelectableItem("IV Fluid", "IV Fluid"),
					new SelectableItem("Parenteral Nutrition", "Parenteral Nutrition"),
					new SelectableItem("Supplemental Nutrition", "Supplemental Nutrition"),
					new SelectableItem("Immunization", "Immunization"),
					new SelectableItem("Disposable", "Disposable"),
					new SelectableItem("Supplies", "Supplies"),
					new SelectableItem("Device", "Device"),
					new SelectableItem("Implantable Device", "Implantable Device"),
					new SelectableItem("Durable Medical Equipment", "Durable Medical Equipment")
					
				};
            }
        }        

        /// <summary>
        /// Codes are upper-case forms and texts are display forms. For most units they differ only
        /// in letter case, for example "MG/ML" shows as "mg/mL". "GTT" shows as "drop(s)" and "UNT"
        /// as "unit", so those pairs differ in more than case, while "%" and "MEQ" are the same in
        /// both. A case-sensitive match against the codes needs the upper-case form.
        /// </summary>
        public static SelectableItem[] unitsRxNorm
        {
            get
            {
                return new SelectableItem[] {new SelectableItem("G", "g"),
					new SelectableItem("GTT", "drop(s)"),
					new SelectableItem("%", "%"),
					new SelectableItem("MG/ML", "mg/mL"),
					new SelectableItem("MG/HR", "mg/hr"),
					new SelectableItem("ML/ML", "mL/mL"),
					new SelectableItem("MEQ", "MEQ"),
					new SelectableItem("MG", "mg"),
					new SelectableItem("ML", "mL"),
					new SelectableItem("UNT", "unit"),
					new SelectableItem("CELLS", "cells"),
					new SelectableItem("CELLS/ML", "cells/mL"),
					new SelectableItem("MEQ/MG", "MEQ/mg"),
					new SelectableItem("MEQ/ML", "MEQ/mL"),
					new SelectableItem("MG/ACTUAT", "mg/ACTUAT"),
					new SelectableItem("MG/MG", "mg/mg"),
					new SelectableItem("PNU/ML", "PNU/mL"),
					new SelectableItem("UNT/MG", "unit/mg"),
					new SelectableItem("UNT/ML", "unit/mL")
					
				};
            }
        }

    }
}
