/*
 * Supplies a fixed table of vaccine codes with display texts, plus lazily built, cached lists of
 * vaccine items for selection menus. The cvx property builds a new array of SelectableItem entries
 * on every read; each entry pairs a code string and a description with a code-system identifier
 * that is the same for every entry. getVaccineNdcList converts the vaccineNdc array into a list
 * once and caches it behind a double-checked lock. getVaccineNdcCodeSortedList starts from that
 * cached list, takes a list from ValneVo.getNewList, sorts it with CompareCode and caches the
 * result under its own lock and flag. After the first build, each of the two methods hands the
 * same stored list to every caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;


namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {
        #region vaccineNdc_menu

        /// <summary>
        /// Because the property is expression-bodied, each read runs the whole initializer and
        /// returns a new array of new items, so changes to a returned array or item are gone on the
        /// next read, and reading it inside a loop allocates the full table each time. Codes are
        /// strings, so leading zeros are kept: "01" (DTP) and "1" would be different keys. Entries
        /// are listed roughly by description, not by code. The table also holds entries that are
        /// not products, such as "998" no vaccine administered, "999" unknown and "99" reserved,
        /// which any consumer that filters for real vaccines must handle.
        /// </summary>
        public static SelectableItem[] cvx => new SelectableItem[]
              {
new SelectableItem("143","Adenovirus types 4 and 7","2.16.840.1.113883.12.292"),
new SelectableItem("54","adenovirus, type 4","2.16.840.1.113883.12.292"),
new SelectableItem("55","adenovirus, type 7","2.16.840.1.113883.12.292"),
new SelectableItem("82","adenovirus, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("24","anthrax","2.16.840.1.113883.12.292"),
new SelectableItem("19","BCG","2.16.840.1.113883.12.292"),
new SelectableItem("27","botulinum antitoxin","2.16.840.1.113883.12.292"),
new SelectableItem("26","cholera","2.16.840.1.113883.12.292"),
new SelectableItem("29","CMVIG","2.16.840.1.113883.12.292"),
new SelectableItem("56","dengue fever","2.16.840.1.113883.12.292"),
new SelectableItem("12","diphtheria antitoxin","2.16.840.1.113883.12.292"),
new SelectableItem("28","DT (pediatric)","2.16.840.1.113883.12.292"),
new SelectableItem("20","DTaP","2.16.840.1.113883.12.292"),
new SelectableItem("106","DTaP, 5 pertussis antigens","2.16.840.1.113883.12.292"),
new SelectableItem("107","DTaP, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("146","DTaP,IPV,Hib,HepB","2.16.840.1.113883.12.292"),
new SelectableItem("110","DTaP-Hep B-IPV","2.16.840.1.113883.12.292"),
new SelectableItem("50","DTaP-Hib","2.16.840.1.113883.12.292"),
new SelectableItem("120","DTaP-Hib-IPV","2.16.840.1.113883.12.292"),
new SelectableItem("130","DTaP-IPV","2.16.840.1.113883.12.292"),
new SelectableItem("132","DTaP-IPV-HIB-HEP B, historical","2.16.840.1.113883.12.292"),
new SelectableItem("01","DTP","2.16.840.1.113883.12.292"),
new SelectableItem("22","DTP-Hib","2.16.840.1.113883.12.292"),
new SelectableItem("102","DTP-Hib-Hep B","2.16.840.1.113883.12.292"),
new SelectableItem("57","hantavirus","2.16.840.1.113883.12.292"),
new SelectableItem("30","HBIG","2.16.840.1.113883.12.292"),
new SelectableItem("52","Hep A, adult","2.16.840.1.113883.12.292"),
new SelectableItem("154","Hep A, IG","2.16.840.1.113883.12.292"),
new SelectableItem("83","Hep A, ped/adol, 2 dose","2.16.840.1.113883.12.292"),
new SelectableItem("84","Hep A, ped/adol, 3 dose","2.16.840.1.113883.12.292"),
new SelectableItem("31","Hep A, pediatric, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("85","Hep A, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("104","Hep A-Hep B","2.16.840.1.113883.12.292"),
new SelectableItem("08","Hep B, adolescent or pediatric","2.16.840.1.113883.12.292"),
new SelectableItem("42","Hep B, adolescent/high risk infant","2.16.840.1.113883.12.292"),
new SelectableItem("43","Hep B, adult","2.16.840.1.113883.12.292"),
new SelectableItem("44","Hep B, dialysis","2.16.840.1.113883.12.292"),
new SelectableItem("45","Hep B, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("58","Hep C","2.16.840.1.113883.12.292"),
new SelectableItem("59","Hep E","2.16.840.1.113883.12.292"),
new SelectableItem("60","herpes simplex 2","2.16.840.1.113883.12.292"),
new SelectableItem("47","Hib (HbOC)","2.16.840.1.113883.12.292"),
new SelectableItem("46","Hib (PRP-D)","2.16.840.1.113883.12.292"),
new SelectableItem("49","Hib (PRP-OMP)","2.16.840.1.113883.12.292"),
new SelectableItem("48","Hib (PRP-T)","2.16.840.1.113883.12.292"),
new SelectableItem("17","Hib, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("51","Hib-Hep B","2.16.840.1.113883.12.292"),
new SelectableItem("61","HIV","2.16.840.1.113883.12.292"),
new SelectableItem("118","HPV, bivalent","2.16.840.1.113883.12.292"),
new SelectableItem("62","HPV, quadrivalent","2.16.840.1.113883.12.292"),
new SelectableItem("137","HPV, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("86","IG","2.16.840.1.113883.12.292"),
new SelectableItem("14","IG, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("87","IGIV","2.16.840.1.113883.12.292"),
new SelectableItem("151","influenza nasal, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("123","influenza, H5N1-1203","2.16.840.1.113883.12.292"),
new SelectableItem("135","Influenza, high dose seasonal","2.16.840.1.113883.12.292"),
new SelectableItem("153","Influenza, injectable, MDCK, preservative free","2.16.840.1.113883.12.292"),
new SelectableItem("158","influenza, injectable, quadrivalent","2.16.840.1.113883.12.292"),
new SelectableItem("150","influenza, injectable, quadrivalent, preservative free","2.16.840.1.113883.12.292"),
new SelectableItem("166","influenza, intradermal, quadrivalent, preservative free","2.16.840.1.113883.12.292"),
new SelectableItem("111","influenza, live, intranasal","2.16.840.1.113883.12.292"),
new SelectableItem("149","influenza, live, intranasal, quadrivalent","2.16.840.1.113883.12.292"),
new SelectableItem("155","influenza, recombinant, injectable, preservative free","2.16.840.1.113883.12.292"),
new SelectableItem("141","Influenza, seasonal, injectable","2.16.840.1.113883.12.292"),
new SelectableItem("140","Influenza, seasonal, injectable, preservative free","2.16.840.1.113883.12.292"),
new SelectableItem("144","influenza, seasonal, intradermal, preservative free","2.16.840.1.113883.12.292"),
new SelectableItem("15","influenza, split (incl. purified surface antigen)","2.16.840.1.113883.12.292"),
new SelectableItem("88","influenza, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("16","influenza, whole","2.16.840.1.113883.12.292"),
new SelectableItem("10","IPV","2.16.840.1.113883.12.292"),
new SelectableItem("134","Japanese Encephalitis IM","2.16.840.1.113883.12.292"),
new SelectableItem("39","Japanese encephalitis SC","2.16.840.1.113883.12.292"),
new SelectableItem("129","Japanese Encephalitis, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("63","Junin virus","2.16.840.1.113883.12.292"),
new SelectableItem("64","leishmaniasis","2.16.840.1.113883.12.292"),
new SelectableItem("65","leprosy","2.16.840.1.113883.12.292"),
new SelectableItem("66","Lyme disease","2.16.840.1.113883.12.292"),
new SelectableItem("04","M/R","2.16.840.1.113883.12.292"),
new SelectableItem("67","malaria","2.16.840.1.113883.12.292"),
new SelectableItem("05","measles","2.16.840.1.113883.12.292"),
new SelectableItem("68","melanoma","2.16.840.1.113883.12.292"),
new SelectableItem("103","meningococcal C conjugate","2.16.840.1.113883.12.292"),
new SelectableItem("148","Meningococcal C/Y-HIB PRP","2.16.840.1.113883.12.292"),
new SelectableItem("147","meningococcal MCV4, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("136","Meningococcal MCV4O","2.16.840.1.113883.12.292"),
new SelectableItem("114","meningococcal MCV4P","2.16.840.1.113883.12.292"),
new SelectableItem("32","meningococcal MPSV4","2.16.840.1.113883.12.292"),
new SelectableItem("108","meningococcal, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("03","MMR","2.16.840.1.113883.12.292"),
new SelectableItem("94","MMRV","2.16.840.1.113883.12.292"),
new SelectableItem("07","mumps","2.16.840.1.113883.12.292"),
new SelectableItem("998","no vaccine administered","2.16.840.1.113883.12.292"),
new SelectableItem("127","Novel influenza-H1N1-09","2.16.840.1.113883.12.292"),
new SelectableItem("128","Novel Influenza-H1N1-09, all formulations","2.16.840.1.113883.12.292"),
new SelectableItem("125","Novel Influenza-H1N1-09, nasal","2.16.840.1.113883.12.292"),
new SelectableItem("126","Novel influenza-H1N1-09, preservative-free","2.16.840.1.113883.12.292"),
new SelectableItem("02","OPV","2.16.840.1.113883.12.292"),
new SelectableItem("69","parainfluenza-3","2.16.840.1.113883.12.292"),
new SelectableItem("11","pertussis","2.16.840.1.113883.12.292"),
new SelectableItem("23","plague","2.16.840.1.113883.12.292"),
new SelectableItem("133","Pneumococcal conjugate PCV 13","2.16.840.1.113883.12.292"),
new SelectableItem("100","pneumococcal conjugate PCV 7","2.16.840.1.113883.12.292"),
new SelectableItem("152","Pneumococcal Conjugate, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("33","pneumococcal polysaccharide PPV23","2.16.840.1.113883.12.292"),
new SelectableItem("109","pneumococcal, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("89","polio, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("70","Q fever","2.16.840.1.113883.12.292"),
new SelectableItem("40","rabies, intradermal injection","2.16.840.1.113883.12.292"),
new SelectableItem("18","rabies, intramuscular injection","2.16.840.1.113883.12.292"),
new SelectableItem("90","rabies, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("99","RESERVED - do not use","2.16.840.1.113883.12.292"),
new SelectableItem("72","rheumatic fever","2.16.840.1.113883.12.292"),
new SelectableItem("159","Rho(D) - Unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("157","Rho(D) -IG IM","2.16.840.1.113883.12.292"),
new SelectableItem("156","Rho(D)-IG","2.16.840.1.113883.12.292"),
new SelectableItem("73","Rift Valley fever","2.16.840.1.113883.12.292"),
new SelectableItem("34","RIG","2.16.840.1.113883.12.292"),
new SelectableItem("119","rotavirus, monovalent","2.16.840.1.113883.12.292"),
new SelectableItem("116","rotavirus, pentavalent","2.16.840.1.113883.12.292"),
new SelectableItem("74","rotavirus, tetravalent","2.16.840.1.113883.12.292"),
new SelectableItem("122","rotavirus, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("71","RSV-IGIV","2.16.840.1.113883.12.292"),
new SelectableItem("93","RSV-MAb","2.16.840.1.113883.12.292"),
new SelectableItem("145","RSV-MAb (new)","2.16.840.1.113883.12.292"),
new SelectableItem("06","rubella","2.16.840.1.113883.12.292"),
new SelectableItem("38","rubella/mumps","2.16.840.1.113883.12.292"),
new SelectableItem("76","Staphylococcus bacterio lysate","2.16.840.1.113883.12.292"),
new SelectableItem("138","Td (adult)","2.16.840.1.113883.12.292"),
new SelectableItem("113","Td (adult) preservative free","2.16.840.1.113883.12.292"),
new SelectableItem("09","Td (adult), adsorbed","2.16.840.1.113883.12.292"),
new SelectableItem("139","Td(adult) unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("115","Tdap","2.16.840.1.113883.12.292"),
new SelectableItem("35","tetanus toxoid, adsorbed","2.16.840.1.113883.12.292"),
new SelectableItem("142","tetanus toxoid, not adsorbed","2.16.840.1.113883.12.292"),
new SelectableItem("112","tetanus toxoid, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("77","tick-borne encephalitis","2.16.840.1.113883.12.292"),
new SelectableItem("13","TIG","2.16.840.1.113883.12.292"),
new SelectableItem("98","TST, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("95","TST-OT tine test","2.16.840.1.113883.12.292"),
new SelectableItem("96","TST-PPD intradermal","2.16.840.1.113883.12.292"),
new SelectableItem("97","TST-PPD tine test","2.16.840.1.113883.12.292"),
new SelectableItem("78","tularemia vaccine","2.16.840.1.113883.12.292"),
new SelectableItem("25","typhoid, oral","2.16.840.1.113883.12.292"),
new SelectableItem("41","typhoid, parenteral","2.16.840.1.113883.12.292"),
new SelectableItem("53","typhoid, parenteral, AKD (U.S. military)","2.16.840.1.113883.12.292"),
new SelectableItem("91","typhoid, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("101","typhoid, ViCPs","2.16.840.1.113883.12.292"),
new SelectableItem("131","typhus, historical","2.16.840.1.113883.12.292"),
new SelectableItem("999","unknown","2.16.840.1.113883.12.292"),
new SelectableItem("75","vaccinia (smallpox)","2.16.840.1.113883.12.292"),
new SelectableItem("105","vaccinia (smallpox) diluted","2.16.840.1.113883.12.292"),
new SelectableItem("79","vaccinia immune globulin","2.16.840.1.113883.12.292"),
new SelectableItem("21","varicella - CVX","2.16.840.1.113883.12.292"),
new SelectableItem("81","VEE, inactivated","2.16.840.1.113883.12.292"),
new SelectableItem("80","VEE, live","2.16.840.1.113883.12.292"),
new SelectableItem("92","VEE, unspecified formulation","2.16.840.1.113883.12.292"),
new SelectableItem("36","VZIG","2.16.840.1.113883.12.292"),
new SelectableItem("117","VZIG (IND)","2.16.840.1.113883.12.292"),
new SelectableItem("37","yellow fever","2.16.840.1.113883.12.292"),
new SelectableItem("121","zoster - CVX","2.16.840.1.113883.12.292")
                }; // end all_items

        /// <summary>
        /// Builds its list from the vaccineNdc array, not from cvx. The first caller pays for the
        /// conversion. Every later caller gets the same list instance, so an item added, removed or
        /// reordered by one caller is seen by all callers and by getVaccineNdcCodeSortedList if it
        /// has not been built yet.
        /// </summary>
        public static List<SelectableItem> getVaccineNdcList()
        {
            // Fast path: once the flag is set, the cached list is returned without taking the
            // lock, so steady-state calls cost only a field read.
            if (!vaccineNdcList_isInit)
            {
                // Only one thread at a time may run the build, so concurrent first callers do not
                // each convert the array and overwrite each other's result.
                lock (vaccineNdcList_lockObj)
                {
                    // Checked again inside the lock because another thread may have finished the
                    // build while this one waited. Without this second check the list would be
                    // rebuilt and the reference already handed out would be replaced by a
                    // different instance.
                    if (!vaccineNdcList_isInit)
                    {
                        // The conversion reads vaccineNdc at this moment, so the cached list
                        // reflects that array's contents as of the first call only.
                        vaccineNdcList = NORMETOArray.ToList(vaccineNdc, false);
                        // The list is stored before the flag is set, so a thread that sees the
                        // flag on the fast path always finds the list already assigned.
                        vaccineNdcList_isInit = true;
                    }
                }
            }
            // If the conversion throws, the flag stays false and the exception reaches the caller.
            // The next call then retries the build instead of returning a missing list.
            return vaccineNdcList;
        }//end getVaccineNdcList

        /// <summary>
        /// Relies on getVaccineNdcList, so the first call here can build both caches. While holding
        /// vaccineNdcCodeSortedList_lockObj it may take vaccineNdcList_lockObj; in the code shown
        /// the two locks are taken only in that order.
        /// </summary>
        public static List<SelectableItem> getVaccineNdcCodeSortedList()
        {
            // Same double-checked pattern as the unsorted list: a set flag skips the lock
            // entirely.
            if (!vaccineNdcCodeSortedList_isInit)
            {
                // Uses its own lock object, so building the sorted list does not block callers
                // that only need the unsorted list once that one is built.
                lock (vaccineNdcCodeSortedList_lockObj)
                {
                    // Rechecked so that a thread that waited here does not sort again and replace
                    // a list other callers already hold.
                    if (!vaccineNdcCodeSortedList_isInit)
                    {
                        // The sort below runs on the list returned by ValneVo.getNewList rather
                        // than on the cached unsorted list itself.
                        vaccineNdcCodeSortedList = ValneVo.getNewList(getVaccineNdcList());
                        // The field is passed by ref, so Sort may store a different list instance
                        // in it. Order follows the comparer from CompareCode(). Because codes are
                        // strings of varying length such as "01", "09", "143" and "998", where a
                        // given code lands depends on that comparer and not on numeric value.
                        ValneVo.Sort(ref vaccineNdcCodeSortedList, CompareCode());
                        // The flag is set only after sorting finishes, so a thread on the fast
                        // path never returns a list that is unsorted or only partly built.
                        vaccineNdcCodeSortedList_isInit = true;
                    }
                }
            }
            // Every caller receives this one shared instance. Modifying it changes the order or
            // contents that later callers see, and nothing re-sorts it afterwards.
            return vaccineNdcCodeSortedList;
        }//end getVaccineNdcCodeSortedList
        #endregion
    }// end class
}//end namespace
