/*
 * Holds fixed lookup tables for `SelectableItem`, each exposed as a static read-only property that
 * returns a code/description list. Every property getter allocates a brand-new array and new items
 * on each read, so callers never share those arrays. Two of the tables, `obsIdent` and
 * `dischargeDisposition`, also have a companion method that builds a sorted list once and caches
 * it in static state. That state is a list, a bool flag and a lock object per table, kept
 * elsewhere in the partial class. The first call per table builds and sorts the list under a lock,
 * and later calls return that same cached list instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using VelteRix;
using System.Windows.Forms;

/* CLASSES PROVIDED IN THIS LIBRARY
//
//      SelectableItem
//
*/

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {

        /// <summary>
        /// Each entry passes a code, a display description and a third string, and all three must
        /// be set for every item. The table is not in code order. The first three codes are 1162-7,
        /// 1184-1 and 1210-4, and the fourth is 1099-1. Anyone who needs the entries ordered by
        /// code must sort a copy, because nothing here does it.
        /// </summary>
        public static SelectableItem[] facilityType2
        {
            // A new array holding new `SelectableItem` objects is built on every read. Reading the
            // property inside a loop repeats that allocation each time. Changes made to a returned
            // item do not carry over to the next read. Two reads never yield the same object
            // references, so matching must be done on the code or description, not on reference
            // identity.
            get
            {
                // Every code in this table has the form of four digits, a dash and one digit, for
                // example 1162-7. Every entry carries the identical third string. A new entry
                // should follow both patterns so that it matches its neighbours.
                return (new SelectableItem[]{
				new SelectableItem("1162-7","24-Hour observation area", "2.16.840.1.113883.6.259"),
				new SelectableItem("1184-1","Administrative area", "2.16.840.1.113883.6.259"),
				new SelectableItem("1210-4","Adult Mixed Acuity Unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1099-1","Adult step down unit [post-critical care]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1110-6","Allergy clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1166-8","Ambulatory surgical setting", "2.16.840.1.113883.6.259"),
				new SelectableItem("1212-0","Any Age Mixed Acuity Unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1106-4","Assisted living area", "2.16.840.1.113883.6.259"),
				new SelectableItem("1145-2","Behavioral health clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1185-8","Blood bank", "2.16.840.1.113883.6.259"),
				new SelectableItem("1195-7","Blood collection [Blood drive campaign]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1147-8","Blood collection center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1022-3","Bone marrow transplant unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1026-4","Burn critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1005-8","Cardiac catheterization lab", "2.16.840.1.113883.6.259"),
				new SelectableItem("1112-2","Cardiac rehabilitation center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1113-0","Cardiology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1186-6","Central sterile supply", "2.16.840.1.113883.6.259"),
				new SelectableItem("1187-4","Central trash area", "2.16.840.1.113883.6.259"),
				new SelectableItem("1095-9","Cesarean section room/suite", "2.16.840.1.113883.6.259"),
				new SelectableItem("1011-6","Clinical chemistry", "2.16.840.1.113883.6.259"),
				new SelectableItem("1010-8","Clinical laboratory", "2.16.840.1.113883.6.259"),
				new SelectableItem("1148-6","Continence clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1115-5","Dermatology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1198-1","Dialysis SCA", "2.16.840.1.113883.6.259"),
				new SelectableItem("1207-0","Donor Apheresis Center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1108-0","Emergency department", "2.16.840.1.113883.6.259"),
				new SelectableItem("1116-3","Endocrinology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1007-4","Endoscopy lab", "2.16.840.1.113883.6.259"),
				new SelectableItem("1188-2","Facility grounds", "2.16.840.1.113883.6.259"),
				new SelectableItem("1117-1","Family medicine clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1206-2","Float", "2.16.840.1.113883.6.259"),
				new SelectableItem("1118-9","Gastroenterology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1120-5","General internal medicine clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1121-3","Gynecology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1012-4","Hematology", "2.16.840.1.113883.6.259"),
				new SelectableItem("1200-5","Hematology/oncology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1088-4","Hematology/Oncology SCA", "2.16.840.1.113883.6.259"),
				new SelectableItem("1013-2","Histology/Surgical pathology", "2.16.840.1.113883.6.259"),
				new SelectableItem("1161-9","Holistic medicine center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1194-0","Home-based hospice", "2.16.840.1.113883.6.259"),
				new SelectableItem("1182-5","Housekeeping/environmental services", "2.16.840.1.113883.6.259"),
				new SelectableItem("1017-3","Hyperbaric oxygen center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1018-1","Infusion center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1071-0","Inpatient acute stroke ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1075-1","Inpatient adolescent behavioral health ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1205-4","Inpatient antenatal care ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1051-2","Inpatient behavioral Health/Psych Ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1052-0","Inpatient burn ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1053-8","Inpatient ear/nose/throat ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1054-6","Inpatient gastrointestinal ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1055-3","Inpatient genitourinary ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1056-1","Inpatient gerontology ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1057-9","Inpatient gynecology ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1165-0","Inpatient hospice", "2.16.840.1.113883.6.259"),
				new SelectableItem("1171-8","Inpatient jail unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1060-3","Inpatient medical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1061-1","Inpatient medical/surgical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1062-9","Inpatient neurology ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1063-7","Inpatient neurosurgical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1096-7","Inpatient operating room/suite", "2.16.840.1.113883.6.259"),
				new SelectableItem("1064-5","Inpatient ophthalmology ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1066-0","Inpatient orthopedic trauma ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1065-2","Inpatient orthopedic ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1077-7","Inpatient pediatric behavioral health ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1078-5","Inpatient pediatric burn ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1079-3","Inpatient pediatric ear, nose, throat ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1080-1","Inpatient pediatric genitourinary ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1076-9","Inpatient pediatric medical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1081-9","Inpatient pediatric medical/surgical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1082-7","Inpatient pediatric neurology ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1083-5","Inpatient pediatric neurosurgical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1084-3","Inpatient pediatric orthopedic ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1085-0","Inpatient pediatric rehabilitation ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1086-8","Inpatient pediatric surgical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1067-8","Inpatient plastic surgery ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1068-6","Inpatient postpartum ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1069-4","Inpatient pulmonary ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1070-2","Inpatient rehabilitation ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1172-6","Inpatient school infirmary", "2.16.840.1.113883.6.259"),
				new SelectableItem("1072-8","Inpatient surgical ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1073-6","Inpatient vascular surgery ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1038-9","Inpatient well baby nursery [Level I]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1170-0","Institutional infirmary", "2.16.840.1.113883.6.259"),
				new SelectableItem("1203-9","Interventional radiology", "2.16.840.1.113883.6.259"),
				new SelectableItem("1058-7","Labor and delivery ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1059-5","Labor, Delivery, Recovery, Postpartum suite [LDRP]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1183-3","Laundry room", "2.16.840.1.113883.6.259"),
				new SelectableItem("1204-7","Location outside facility", "2.16.840.1.113883.6.259"),
				new SelectableItem("1090-0","Long-term acute care [LTAC]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1103-1","Long-Term care alzheimer's unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1104-9","Long-Term care behavioral health/psych unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1105-6","Long-Term care rehabilitation unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1102-3","Long-Term care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1028-0","Medical cardiac critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1027-2","Medical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1122-1","Medical genetics clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1029-8","Medical/Surgical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1014-0","Microbiology", "2.16.840.1.113883.6.259"),
				new SelectableItem("1176-7","Mobile blood collection center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1174-2","Mobile emergency services/EMS", "2.16.840.1.113883.6.259"),
				new SelectableItem("1175-9","Mobile MRI/CT", "2.16.840.1.113883.6.259"),
				new SelectableItem("1189-0","Morgue/Autopsy room", "2.16.840.1.113883.6.259"),
				new SelectableItem("1039-7","Neonatal critical care unit [Level II/III]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1040-5","Neonatal critical care unit [Level III]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1135-3","Nephrology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1123-9","Neurology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1035-5","Neurology critical care and stroke unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1031-4","Neurosurgical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1151-0","Occupational health clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1152-8","Occupational therapy clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1124-7","Opthalmology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1125-4","Orthopedics clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1149-4","Ostomy clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1126-2","Otorhinolaryngology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1150-2","Outpatient dental clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1153-6","Outpatient hemodialysis clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1154-4","Outpatient HIV clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1167-6","Outpatient pediatric surgery center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1168-4","Outpatient plastic surgery center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1155-1","Outpatient rehabilitation clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1169-2","Outpatient surgery recovery room/post-anesthesia care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1127-0","Pain clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1192-4","Patient's residence [Home care]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1146-0","Pediatric behavioral health clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1023-1","Pediatric bone marrow transplant unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1042-1","Pediatric burn critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1129-6","Pediatric cardiology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1128-8","Pediatric clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1130-4","Pediatric dental clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1131-2","Pediatric dermatology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1132-0","Pediatric diabetes/endocrinology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1091-8","Pediatric dialysis SCA", "2.16.840.1.113883.6.259"),
				new SelectableItem("1109-8","Pediatric emergency department", "2.16.840.1.113883.6.259"),
				new SelectableItem("1119-7","Pediatric gastroenterology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1136-1","Pediatric hematology/oncology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1089-2","Pediatric hematology/oncology SCA", "2.16.840.1.113883.6.259"),
				new SelectableItem("1213-8","Pediatric long-term acute care (LTAC)", "2.16.840.1.113883.6.259"),
				new SelectableItem("1044-7","Pediatric medical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1045-4","Pediatric medical/surgical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1211-2","Pediatric Mixed Acuity Unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1137-9","Pediatric nephrology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1046-2","Pediatric neurosurgical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1133-8","Pediatric orthopedic clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1047-0","Pediatric respiratory critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1138-7","Pediatric rheumatology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1134-6","Pediatric scoliosis clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1093-4","Pediatric solid organ transplant SCA", "2.16.840.1.113883.6.259"),
				new SelectableItem("1100-7","Pediatric step  down unit [post-critical care]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1043-9","Pediatric surgical cardiothoracic critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1048-8","Pediatric surgical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1049-6","Pediatric trauma critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1074-4","Pediatric ward", "2.16.840.1.113883.6.259"),
				new SelectableItem("1179-1","Pharmacy", "2.16.840.1.113883.6.259"),
				new SelectableItem("1181-7","Physical plant operations center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1202-1","Physical therapy clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1140-3","Podiatry clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1097-5","Post-Anesthesia care unit/recovery Room", "2.16.840.1.113883.6.259"),
				new SelectableItem("1156-9","Prenatal clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1034-8","Prenatal critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1141-1","Provider's office", "2.16.840.1.113883.6.259"),
				new SelectableItem("1180-9","Public area in healthcare facility", "2.16.840.1.113883.6.259"),
				new SelectableItem("1157-7","Pulmonary clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1009-0","Pulmonary function testing", "2.16.840.1.113883.6.259"),
				new SelectableItem("1008-2","Radiology diagnostics or therapeutics unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1033-0","Respiratory critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1142-9","Rheumatology clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1201-3","Scoliosis clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1015-7","Serology lab", "2.16.840.1.113883.6.259"),
				new SelectableItem("1020-7","Sleep disorders unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1190-8","Soiled utility area", "2.16.840.1.113883.6.259"),
				new SelectableItem("1092-6","Solid organ transplant SCA", "2.16.840.1.113883.6.259"),
				new SelectableItem("1196-5","Specimen collection area [Community]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1019-9","Specimen collection area [Healthcare]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1158-5","Speech therapy clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1041-3","Step down neonatal ICU [Level II]", "2.16.840.1.113883.6.259"),
				new SelectableItem("1143-7","Surgery clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1032-2","Surgical cardiothoracic critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1030-6","Surgical critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1208-8","Telemetry Unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1178-3","Transport services", "2.16.840.1.113883.6.259"),
				new SelectableItem("1025-6","Trauma critical care unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1209-6","Treatment Room", "2.16.840.1.113883.6.259"),
				new SelectableItem("1160-1","Urgent care center", "2.16.840.1.113883.6.259"),
				new SelectableItem("1164-3","Ventilator dependent unit", "2.16.840.1.113883.6.259"),
				new SelectableItem("1016-5","Virology lab", "2.16.840.1.113883.6.259"),
				new SelectableItem("1139-5","Well baby clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1144-5","Wound clinic", "2.16.840.1.113883.6.259"),
				new SelectableItem("1159-3","Wound ostomy continence clinic", "2.16.840.1.113883.6.259")
                });
            }
        }

        /// <summary>
        /// This table has 11 entries, and its third string is not uniform. The codes beginning with
        /// `SS` carry `PHINQUESTION`, and the remaining numeric-with-dash codes carry `LN`. Code
        /// that filters on the third argument will therefore split this table into two groups.
        /// </summary>
        public static SelectableItem[] obsIdent
        {
            // A fresh array is built on every read. `getObsIdentCodeSortedList` reads this
            // property only once, while it is initialising, and keeps the result.
            get
            {
                // The trailing comma after the last entry is legal in a C# array initializer and
                // adds no extra element. The entries are not in code order, for example 11289-6
                // comes first and 3150-0 comes last.
                return (new SelectableItem[]{
				new SelectableItem("11289-6","Body temperature:Temp:Enctrfrst:Patient:Qn:", "LN"),
				new SelectableItem("21612-7","Age Time Patient Reported", "LN"),
				new SelectableItem("8661-1","Chief complaint:Find:Pt:Patient:Nom:Reported", "LN"),
				new SelectableItem("44833-2","Diagnosis.preliminary:Imp:Pt:Patient:Nom:", "LN"),
				new SelectableItem("SS003","Facility / Visit Type", "PHINQUESTION"),
				new SelectableItem("11368-8","Illness or injury onset date and time:TmStp:Pt:Patient:Qn:", "LN"),
				new SelectableItem("59408-5","Oxygen saturation:MFr:Pt:BldA:Qn:Pulse oximetry", "LN"),
				new SelectableItem("SS001","Treating Facility Identifier", "PHINQUESTION"),
				new SelectableItem("SS002","Treating Facility Location", "PHINQUESTION"),
				new SelectableItem("54094-8","Triage note:Find:Pt:Emergency department:Doc:", "LN"),
				new SelectableItem("3150-0","Inhaled Oxygen Concentration", "LN" ),
                });

            }
        }

        /// <summary>
        /// Returns the `obsIdent` entries sorted by the comparison that `CompareCode()` supplies.
        /// The list is built only on the first call. Every later call returns the same cached
        /// `List` object, so a caller that adds, removes or reorders items changes the list that
        /// all other callers see.
        /// </summary>
        public static List<SelectableItem> getObsIdentCodeSortedList()
        {
            // This check runs without taking the lock, so once the list has been built, calls
            // return it without any locking cost.
            if (!obsIdentCodeSortedList_isInit)
            {
                // Two threads can both pass the unlocked check before either one finishes. The
                // second check inside the lock lets only the first of them build the list, and the
                // other then finds the flag already set.
                lock (obsIdentCodeSortedList_lockObj)
                {
                    // test again inside lock
                    if (!obsIdentCodeSortedList_isInit)
                    {
                        // sort using obsIdentCodeSortedList
                        obsIdentCodeSortedList = NORMETOArray.ToList(obsIdent, false);
                        // The sort order comes entirely from `CompareCode()`. These codes mix
                        // lengths and formats, for example 11289-6, 8661-1 and SS003. Under a
                        // plain textual comparison, 11289-6 would sort before 8661-1 even though
                        // it is numerically larger. The flag is set only after this sort finishes,
                        // so a thread that sees it as true never gets a half-built list.
                        obsIdentCodeSortedList.Sort(CompareCode());
                        // init
                        obsIdentCodeSortedList_isInit = true;
                    }
                }
            }
            // Returns the shared cached field. Its items come from the single `obsIdent` snapshot
            // taken during initialisation, so they are different objects from the ones any later
            // read of `obsIdent` returns.
            return obsIdentCodeSortedList;
        }

        /// <summary>
        /// These items use the two-argument constructor, so no third string is supplied. The codes
        /// run from "0" to "4", and "0" is the entry whose description marks a role as inactive.
        /// </summary>
        public static SelectableItem[] userRoles
        {
            // A new array and new items are built on every read, just as in the other tables.
            get
            {
                // The escaped `\\` in these literals becomes a single backslash in the stored
                // description. For example, code "2" displays as `Opticians\Staff Only`.
                return (new SelectableItem[]{
                    new SelectableItem("0","None - [same as inactive]"),
				    new SelectableItem("1","Doctors Only"),
				    new SelectableItem("2","Opticians\\Staff Only"),
				    new SelectableItem("3","Doctors and Opticians\\Staff"),
				    new SelectableItem("4","All Employees")
                });
            }
        }


        /// <summary>
        /// This table has 23 entries built with the two-argument constructor. Every code is a
        /// two-character, zero-padded string such as "01" or "66". The codes are not contiguous:
        /// after "09" the next code is "20", and "43" is followed by "50".
        /// </summary>
        public static SelectableItem[] dischargeDisposition
        {
            // A new array is built on every read, and `getDischargeDispositionCodeSortedList`
            // reads it only once.
            get
            {
                // As written, the entries already run in ascending code order. Because every code
                // is zero-padded to two characters, textual and numeric order agree here. For
                // example, "09" precedes "20" under either comparison.
                return (new SelectableItem[]{
				new SelectableItem("01","Discharged to home or self care (routine discharge)"),
				new SelectableItem("02","Discharged/transferred to a short-term general hospital for inpatient care"),
				new SelectableItem("03","Discharged/transferred to skilled nursing facility (SNF) with Medicare certification."),
				new SelectableItem("04","Discharged/transferred to an intermediate care facility (ICF)"),
				new SelectableItem("05","Discharged/transferred to another type of institution not defined elsewhere in this code list"),
				new SelectableItem("06","Discharged/transferred to home under care of organized home health service organization"),
				new SelectableItem("07","Left against medical advice or discontinued care"),
				new SelectableItem("08","Discharged/transferred to home under care of a Home IV provider"),
				new SelectableItem("09","Admitted as an inpatient to this hospital"),
				new SelectableItem("20","Expired"),
				new SelectableItem("30","Still Patient"),
				new SelectableItem("40","Expired at home"),
				new SelectableItem("41","Expired in a medical facility (e.g. hospital, SNF, ICF, or free standing hospice)"),
				new SelectableItem("42","Expired - place unknown"),
				new SelectableItem("43","Discharged/transferred to a federal health care facility"),
				new SelectableItem("50","Hospice - home"),
				new SelectableItem("51","Hospice - medical facility"),
				new SelectableItem("61","Discharged/transferred to hospital-based Medicare approved swing bed"),
				new SelectableItem("62","Discharged/transferred to an inpatient rehabilitation facility (IRF) including rehabilitation distinct part units of a hospital"),
				new SelectableItem("63","Discharged/transferred to a Medicare certified long term care hospital (LTCH)"),
				new SelectableItem("64","Discharged/transferred to a nursing facility certified under Medicaid but not certified under Medicare"),
				new SelectableItem("65","Discharged/transferred to a psychiatric hospital or psychiatric distinct part unit of a hospital"),
				new SelectableItem("66","Discharged/transferred to a Critical Access Hospital (CAH)")
                });
            }
        }

        /// <summary>
        /// Follows the same build-once pattern as `getObsIdentCodeSortedList`, but uses its own
        /// flag, lock object and list. Because of that, initialising one table never waits on the
        /// other table's lock. Every call after the first returns the same shared list instance.
        /// </summary>
        public static List<SelectableItem> getDischargeDispositionCodeSortedList()
        {
            // This unlocked check skips the lock entirely once the flag has been set.
            if (!dischargeDispositionCodeSortedList_isInit)
            {
                // The flag is checked again under the lock so that two threads racing past the
                // first check do not both build and replace the list.
                lock (dischargeDispositionCodeSortedList_lockObj)
                {
                    // test again inside lock
                    if (!dischargeDispositionCodeSortedList_isInit)
                    {
                        // sort using dischargeDispositionCodeSortedList
                        dischargeDispositionCodeSortedList = NORMETOArray.ToList(dischargeDisposition, false);
                        // The ordering comes from `CompareCode()`. The flag is set only after this
                        // sort completes, so the unlocked check never lets a caller see an
                        // unsorted list.
                        dischargeDispositionCodeSortedList.Sort(CompareCode());
                        // init
                        dischargeDispositionCodeSortedList_isInit = true;
                    }
                }
            }
            // Returns the cached field. Its items come from the one `dischargeDisposition` read
            // taken during initialisation.
            return dischargeDispositionCodeSortedList;
        }

        /// <summary>
        /// This table has 54 entries, with codes of two to five letters such as BE, LACF and PERIN.
        /// Its code "LN" (Left Naris) is the same text that `obsIdent` and `immzObservation` pass
        /// as their third argument. A search must therefore target the correct field, or it will
        /// match across both tables.
        /// </summary>
        public static SelectableItem[] adminSite
        {
            // A new array and new items are built on every read.
            get
            {
                // Every entry here carries the same third string. Left-side codes begin with L and
                // right-side codes begin with R, with the exception of the eye codes OD, OS and
                // OU.
                return (new SelectableItem[]{
				new SelectableItem("BE","Bilateral Ears", "2.16.840.1.113883.12.163"),
				new SelectableItem("BN","Bilateral Nares", "2.16.840.1.113883.12.163"),
				new SelectableItem("BU","Buttock", "2.16.840.1.113883.12.163"),
				new SelectableItem("CT","Chest Tube", "2.16.840.1.113883.12.163"),
				new SelectableItem("LA","Left Arm", "2.16.840.1.113883.12.163"),
				new SelectableItem("LAC","Left Anterior Chest", "2.16.840.1.113883.12.163"),
				new SelectableItem("LACF","Left Antecubital Fossa", "2.16.840.1.113883.12.163"),
				new SelectableItem("LD","Left Deltoid", "2.16.840.1.113883.12.163"),
				new SelectableItem("LE","Left Ear", "2.16.840.1.113883.12.163"),
				new SelectableItem("LEJ","Left External Jugular", "2.16.840.1.113883.12.163"),
				new SelectableItem("LF","Left Foot", "2.16.840.1.113883.12.163"),
				new SelectableItem("LG","Left Gluteus Medius", "2.16.840.1.113883.12.163"),
				new SelectableItem("LH","Left Hand", "2.16.840.1.113883.12.163"),
				new SelectableItem("LIJ","Left Internal Jugular", "2.16.840.1.113883.12.163"),
				new SelectableItem("LLAQ","Left Lower Abd Quadrant", "2.16.840.1.113883.12.163"),
				new SelectableItem("LLFA","Left Lower Forearm", "2.16.840.1.113883.12.163"),
				new SelectableItem("LMFA","Left Mid Forearm", "2.16.840.1.113883.12.163"),
				new SelectableItem("LN","Left Naris", "2.16.840.1.113883.12.163"),
				new SelectableItem("LPC","Left Posterior Chest", "2.16.840.1.113883.12.163"),
				new SelectableItem("LSC","Left Subclavian", "2.16.840.1.113883.12.163"),
				new SelectableItem("LT","Left Thigh", "2.16.840.1.113883.12.163"),
				new SelectableItem("LUA","Left Upper Arm", "2.16.840.1.113883.12.163"),
				new SelectableItem("LUAQ","Left Upper Abd Quadrant", "2.16.840.1.113883.12.163"),
				new SelectableItem("LUFA","Left Upper Forearm", "2.16.840.1.113883.12.163"),
				new SelectableItem("LVG","Left Ventragluteal", "2.16.840.1.113883.12.163"),
				new SelectableItem("LVL","Left Vastus Lateralis", "2.16.840.1.113883.12.163"),
				new SelectableItem("NB","Nebulized", "2.16.840.1.113883.12.163"),
				new SelectableItem("OD","Right Eye", "2.16.840.1.113883.12.163"),
				new SelectableItem("OS","Left Eye", "2.16.840.1.113883.12.163"),
				new SelectableItem("OU","Bilateral Eyes", "2.16.840.1.113883.12.163"),
				new SelectableItem("PA","Perianal", "2.16.840.1.113883.12.163"),
				new SelectableItem("PERIN","Perineal", "2.16.840.1.113883.12.163"),
				new SelectableItem("RA","Right Arm", "2.16.840.1.113883.12.163"),
				new SelectableItem("RAC","Right Anterior Chest", "2.16.840.1.113883.12.163"),
				new SelectableItem("RACF","Right Antecubital Fossa", "2.16.840.1.113883.12.163"),
				new SelectableItem("RD","Right Deltoid", "2.16.840.1.113883.12.163"),
				new SelectableItem("RE","Right Ear", "2.16.840.1.113883.12.163"),
				new SelectableItem("REJ","Right External Jugular", "2.16.840.1.113883.12.163"),
				new SelectableItem("RF","Right Foot", "2.16.840.1.113883.12.163"),
				new SelectableItem("RG","Right Gluteus Medius", "2.16.840.1.113883.12.163"),
				new SelectableItem("RH","Right Hand", "2.16.840.1.113883.12.163"),
				new SelectableItem("RIJ","Right Internal Jugular", "2.16.840.1.113883.12.163"),
				new SelectableItem("RLAQ","Rt Lower Abd Quadrant", "2.16.840.1.113883.12.163"),
				new SelectableItem("RLFA","Right Lower Forearm", "2.16.840.1.113883.12.163"),
				new SelectableItem("RMFA","Right Mid Forearm", "2.16.840.1.113883.12.163"),
				new SelectableItem("RN","Right Naris", "2.16.840.1.113883.12.163"),
				new SelectableItem("RPC","Right Posterior Chest", "2.16.840.1.113883.12.163"),
				new SelectableItem("RSC","Right Subclavian", "2.16.840.1.113883.12.163"),
				new SelectableItem("RT","Right Thigh", "2.16.840.1.113883.12.163"),
				new SelectableItem("RUA","Right Upper Arm", "2.16.840.1.113883.12.163"),
				new SelectableItem("RUAQ","Right Upper Abd Quadrant", "2.16.840.1.113883.12.163"),
				new SelectableItem("RUFA","Right Upper Forearm", "2.16.840.1.113883.12.163"),
				new SelectableItem("RVG","Right Ventragluteal", "2.16.840.1.113883.12.163"),
				new SelectableItem("RVL","Right Vastus Lateralis", "2.16.840.1.113883.12.163")
                });
            }
        }

        /// <summary>
        /// This table has 28 entries, and every one of them passes `LN` as the third string.
        /// </summary>
        public static SelectableItem[] immzObservation
        {
            // A fresh array is built on every read, and there is no cached sorted list for this
            // table.
            get
            {
                // The descriptions are stored verbatim. Several end with a trailing space, such as
                // "Reaction" is not but "Vaccines due next" is not either, while "Disease with
                // presumed immunity " and "30980-7 Date vaccine due " do. Some also repeat their
                // own code inside the text. Any exact text match must include those characters.
                // The trailing comma after the final entry adds no element.
                return (new SelectableItem[]{
				new SelectableItem("64994-7","Vaccine funding program eligibility category", "LN"),
				new SelectableItem("30963-3","Vaccine funding source", "LN"),
				new SelectableItem("30956-7","Vaccine Type (Vaccine group or family)", "LN"),
				new SelectableItem("38890-0","Component Vaccine Type", "LN"),
				new SelectableItem("30946-8","Vaccination contraindication/precaution effective date", "LN"),
				new SelectableItem("30944-3","Vaccination temporary contraindication/precaution expiration date", "LN"),
				new SelectableItem("30945-0","Vaccination contraindication/precaution", "LN"),
				new SelectableItem("31044-1","Reaction", "LN"),
				new SelectableItem("59784-9","Disease with presumed immunity ", "LN"),
				new SelectableItem("75505-8","Serological Evidence of Immunity", "LN"),
				new SelectableItem("59785-6","Indications to immunize", "LN"),
				new SelectableItem("69764-9","Document type", "LN"),
				new SelectableItem("29768-9","Date Vaccine Information Statement Published", "LN"),
				new SelectableItem("29769-7","Date Vaccine Information Statement Presented", "LN"),
				new SelectableItem("30973-2","30973-2 -- Dose number in series", "LN"),
				new SelectableItem("30979-9","Vaccines due next", "LN"),
				new SelectableItem("30980-7","30980-7 Date vaccine due ", "LN"),
				new SelectableItem("30981-5","30981-5 Earliest date to give ", "LN"),
				new SelectableItem("30982-3","30982-3 Reason applied by forecast logic to project this vaccine", "LN"),
				new SelectableItem("59779-9","Immunization Schedule used", "LN"),
				new SelectableItem("59777-3","Latest date next dose may be given", "LN"),
				new SelectableItem("59778-1","Reason Code", "LN"),
				new SelectableItem("59780-7","Immunization Series name", "LN"),
				new SelectableItem("59782-3","Number of doses in primary series", "LN"),
				new SelectableItem("59781-5","Dose validity", "LN"),
				new SelectableItem("59783-1","Status in immunization series", "LN"),
				new SelectableItem("46249-9","VACCINATION TAKE-RESPONSE TYPE ", "LN"),
				new SelectableItem("46250-7","VACCINATION TAKE-RESPONSE DATE ", "LN"),
                });
            }
        }
    }
}
