/*
 * Defines version 10 of a clinical quality measure by extending the version 9 spec and overriding
 * its value set version, version number, XML resource and part of its initial population logic.
 * getMeasureSpec builds one shared instance the first time it is called, runs initLogic on it once
 * under a lock, and then gives every caller a TemplateClone of it. lastId is passed by reference
 * along the whole path, so each new DataCondition and clone draws from the same running counter.
 * The initial population override attaches two AND groups of code conditions to the parent
 * condition supplied by the base logic.
 */
using normeto.libs.CQM;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using GaldeRel;
using normeto.libs;
using EnumTypes_CQM = normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM {
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_138v10 : ClinicalQualityMeasureSpec_138v9 {
        /// <summary>
        /// Shared cache for the single built template; the flag becomes true only after initLogic
        /// has finished, so a caller that reads true skips the lock and uses a fully built
        /// instance.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new Object();
        private static ClinicalQualityMeasureSpec_138v10 measureSpec = null;
        /// <summary>
        /// The 'new' modifier hides the static method of the v9 class, so the v10 template is
        /// returned only when this method is called through this type. lastId is advanced by
        /// initLogic on the first call only, and on every call it is also passed to TemplateClone.
        /// </summary>
        public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
            if (!measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                    // Checked a second time inside the lock so that two threads that both saw
                    // false before locking do not build the template twice.
                    if (!measureSpec_isInit) {
                        // Construct, then initialise, then set the flag: setting the flag first
                        // would let another thread clone a template with no logic in it.
                        measureSpec = new ClinicalQualityMeasureSpec_138v10();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Callers get a clone rather than the cached instance.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Replaces the value set version inherited from v9 with the 2022 one.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion() {
            return ValueSet.Version.v2022;
        }

        protected override int getVersion() {
            return 10;
        }

        /// <summary>
        /// The measure's XML definition comes from the embedded CMS138v10 resource.
        /// </summary>
        protected override string getSpecXmlStr() {
            return Files1.Properties.Resources.CMS138v10;
        }
        /// <summary>
        /// Builds two sibling AND groups under parentDataCond, each holding one child condition per
        /// code or value set. lastId is advanced once for every DataCondition created here.
        /// </summary>
        protected override void initLogic_initialPopulation_sub(DataCondition parentDataCond, ref long lastId) {
            DataCondition dataCond_select_and = null;
            DataCondition dataCond        = null;
            CodeRangeCollection codeRangeColl = null;

            // First group: it holds 13 children (2 inline CPT codes and 11 value sets), with
            // requiredMatchingCount set to 2.
            dataCond_select_and = new DataCondition(parentDataCond, null, ref lastId);
            dataCond_select_and.logicalOperator = LogicalOperator.AND;
            dataCond_select_and.requiredMatchingCount = 2;
            // A condition is both created with its parent and added to that parent's subColl list;
            // both steps are done for every node in this method.
            ValneVo.Add(ref parentDataCond.subColl.list, dataCond_select_and);

            // Inline code range holding the single CPT code 96156; it is not looked up in SQLite.
            codeRangeColl = new CodeRangeCollection(new List<CodeRange>() {
                    new CodeRange(new Code("96156", "Health behavior assessment, or re-assessment (ie, health-focused clinical interview, behavioral observations, clinical decision making", null, "2.16.840.1.113883.6.12", "CPT"))
                }
            );
            // The same three steps repeat for each child below: create it under the current group,
            // mark it AND, attach its code ranges, then add it to the group's list.
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            // Second inline CPT code, 96158, added to the first group the same way.
            codeRangeColl = new CodeRangeCollection(new List<CodeRange>() {
                    new CodeRange(new Code("96158", "Health behavior intervention, individual, face-to-face; initial 30 minutes", null, "2.16.840.1.113883.6.12", "CPT"))
                }
            );
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            // From here on each child's codes come from getCodeRangeCollFromSqlite, keyed by the
            // value set OID string.
            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1011");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1022");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1492");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1496");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1141");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1530");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            // The eleventh and twelfth SQLite value sets still belong to the first group, since
            // dataCond_select_and has not been reassigned yet.
            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1089");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);


            // Reassigning dataCond_select_and starts the second group under the same parent; every
            // child added after this point belongs to it, not to the first group.
            dataCond_select_and = new DataCondition(parentDataCond, null, ref lastId);
            dataCond_select_and.logicalOperator = LogicalOperator.AND;
            // Second group: six value set children, with requiredMatchingCount set to 1.
            dataCond_select_and.requiredMatchingCount = 1;
            ValneVo.Add(ref parentDataCond.subColl.list, dataCond_select_and);

            // First of the six value set lookups in the second group, built with the same create,
            // set, attach and add steps.
            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1030");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);

            // Last child of the second group; the method ends once it is added, leaving the parent
            // with these two new groups appended to its subColl list.
            codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            dataCond = new DataCondition(dataCond_select_and, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref dataCond_select_and.subColl.list, dataCond);
        }
    }
}
