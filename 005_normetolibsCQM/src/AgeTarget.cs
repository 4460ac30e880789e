/*
 * Tests whether a patient's age meets a year and/or month threshold. It does this either by
 * building an artificial birthday-at-age DataWrapper and handing it to the inherited timePeriod,
 * or by a whole-year comparison against a supplied date. evaluate wraps evaluate2 and, under the
 * MeaningfulUse standard, stores the outcome in the inherited result field. When child AgeTargets
 * exist in subColl, each is evaluated and subColl.evaluate decides the returned value. print and
 * TemplateClone extend the base Logic versions with the three age fields.
 */
using System;
using System.Text;
using System.Collections.Generic;
using PrineVex;
using normeto.opti.utilities;
using normeto.libs;

namespace normeto.libs.CQM {
    using static PrineVex.EnumTypes;
	[Serializable]
	public class AgeTarget : Logic {
        /// <summary>
        /// Comparison applied to the age; when unset, evaluate2 skips the age test entirely.
        /// </summary>
        public Nullable<EqualityOperator> equalityOperator;
		/// <summary>
		/// Thresholds added to the birthday; only yearValue is read in the date-only comparison.
		/// </summary>
		public Nullable<int> yearValue;
        public Nullable<int> monthValue;

		///General Use (Template) Constructor
		public AgeTarget() : base() {
		}
		
		///Template Constructor
		public AgeTarget(bool setId, ref long lastId) : base(setId, ref lastId) {
		}

		///Non-Template Constructor
		///@param parent Parent of this instance.  Must be a reference, value will be passed.
		public AgeTarget(object parent, ref long lastId) : base(true, ref lastId) {
			// The id comes from the base constructor with setId true, advancing lastId; the parent
			// reference is stored as given.
			this.parent = parent;
		}

		/// <summary>
		/// Appends each set age field on its own line, indented by tabCount tabs and prefixed with
		/// a comma, between the base output and print_bottom.
		/// </summary>
		public override void print(StringBuilder sb, int tabCount) {
			if (sb == null) sb = new StringBuilder();
			base.print(sb, tabCount);
			if (equalityOperator.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
				.Append(", Equality Operator: ").Append(MeldeVo.GetEnumDescription(equalityOperator.Value))
					.Append(Environment.NewLine);
			if (yearValue.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
				.Append(", Year Value: ").Append(yearValue.Value).Append(Environment.NewLine);
            if (monthValue.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                .Append(", Month Value: ").Append(monthValue.Value).Append(Environment.NewLine);
            print_bottom(sb, tabCount);
		}

		public override LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId) {
			// A supplied clone must already be an AgeTarget, otherwise a plain Exception is
			// thrown.
			if (clone != null && !((clone is AgeTarget))) throw new Exception();
			// With no clone supplied, a new template instance is created, taking the next id from
			// lastId.
			if (clone == null) clone = new AgeTarget(true, ref lastId);
			AgeTarget _clone = (AgeTarget)clone;
			_clone.equalityOperator = this.equalityOperator;
			_clone.yearValue = this.yearValue;
			_clone.monthValue = monthValue;

            // The base overload then handles the inherited state on the same clone.
            TemplateClone(_clone, parent, ref lastId);
            return _clone;
		}

        ///@date On aggregate, sometimes the date is not tied to a DataType, but a DataType is, when a patient is injected.
        public bool evaluate(CqmStandard cqmStandard, PatientDataContainer patientDataContainer, ReportingPeriod reportingPeriod, 
                             Nullable<DateTime> date, bool refresh, ref long lastId) {
            bool r = evaluate2(cqmStandard, patientDataContainer, reportingPeriod, date, refresh, ref lastId);
            // Only under the MeaningfulUse standard is the outcome kept in result; other standards
            // get the return value alone.
            if(cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse)) this.result = r;
            return r;
        }

        ///@date On aggregate, sometimes the date is not tied to a DataType, but a DataType is, when a patient is injected.
        private bool evaluate2(CqmStandard cqmStandard, PatientDataContainer patientDataContainer, ReportingPeriod reportingPeriod, 
                                Nullable<DateTime> date, bool refresh, ref long lastId) {

            // A missing container throws, while a patient record without a birthday simply fails
            // the age test.
            if (patientDataContainer == null) throw new Exception();
            if (patientDataContainer.patient == null || !patientDataContainer.birthday.HasValue) return false;

            bool satifiesConjunction = false;
            // The age test runs only when an operator, at least one threshold and either a time
            // period or a date are present; otherwise satifiesConjunction stays false and control
            // falls through to the children.
            if (equalityOperator.HasValue && (yearValue.HasValue || monthValue.HasValue) && (timePeriod != null || date.HasValue)) {
				//time period needs to start before the age attained time point, so, when the age is attained before the time period starts... skip
                if (timePeriod != null) {
                    DateTime ageDate = patientDataContainer.birthday.Value;
                    // Years are added before months: for a birthday in March with yearValue 18 and
                    // monthValue 6, ageDate lands 18 years and 6 months later, in September.
                    if (yearValue.HasValue) ageDate = ageDate.AddYears(yearValue.Value);
                    if (monthValue.HasValue) ageDate = ageDate.AddMonths(monthValue.Value);
                    //Build Artificial DataWrapper:
                    DataWrapper ageAt = patientDataContainer.initDataWrapper(patientDataContainer, patientDataContainer.patient, null, null, 
                                                               patientDataContainer.birthday, null, null, null, EnumTypes_CQM.DataType.BirthdayAtAge, null, ageDate, null, ref lastId);
                    List<DataWrapper> compareList = new List<DataWrapper>() {ageAt};
					List<DataWrapper> exceptionList = null;
                    // The single artificial wrapper is the whole compare list, so timePeriod's
                    // verdict is the answer in this branch and equalityOperator itself is not
                    // applied.
                    satifiesConjunction = timePeriod.evaluate(cqmStandard, compareList, ref exceptionList, reportingPeriod, patientDataContainer, true, refresh, ref lastId);

                } else {
					if (date < patientDataContainer.birthday) satifiesConjunction = false;
                    // Only whole years are compared here and monthValue plays no part; for example
                    // diff 17 with GreaterThanOrEqualTo and yearValue 18 gives false.
                    int diff = DateTimeHelpers.GetDifferenceInYears(patientDataContainer.birthday.Value, date.Value);
                    // Any operator not matched below, including Equal, falls to the final
                    // exact-equality branch.
                    if (equalityOperator.Equals(EqualityOperator.GreaterThanOrEqualTo)) 
						satifiesConjunction = (diff >= yearValue.Value);
                    else if (equalityOperator.Equals(EqualityOperator.GreaterThan)) 
						satifiesConjunction = (diff > yearValue.Value);
                    else if (equalityOperator.Equals(EqualityOperator.LessThanOrEqualTo)) 
						satifiesConjunction = (diff <= yearValue.Value);
                    else if (equalityOperator.Equals(EqualityOperator.LessThan)) 
						satifiesConjunction = (diff < yearValue.Value);
                    else if (equalityOperator.Equals(EqualityOperator.NotEqualTo)) 
						satifiesConjunction = (diff != yearValue.Value);
                    else 
						satifiesConjunction = (diff == yearValue.Value); //EqualityOperator.Equal
                }
				// A failed age test returns false at once, without evaluating any children.
				if (!satifiesConjunction) return false;
            }
            if (ValneVo.NotNullOrEmpty(subColl.list)) {
                // Each child must be an AgeTarget or the foreach cast throws; children are
                // evaluated for their own stored results, then subColl.evaluate combines them, and
                // this instance's own age outcome is not returned.
                foreach (AgeTarget ageTarget in subColl.list) ageTarget.evaluate(cqmStandard, patientDataContainer, reportingPeriod, date, refresh, ref lastId);
                return subColl.evaluate();
            }
            return satifiesConjunction;
        }
    }
}
