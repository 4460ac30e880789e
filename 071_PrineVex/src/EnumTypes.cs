namespace PrineVex {
	public class EnumTypes{
		public EnumTypes(){}

		public enum EqualityOperator {
			GreaterThan,
			GreaterThanOrEqualTo,
			LessThan,
			LessThanOrEqualTo,
			EqualTo,
			NotEqualTo
		}
		
		/// <summary>
		/// Each value joins an item to the one before it; the NOT forms negate that item's result.
		/// </summary>
		public enum LogicalOperator {
			OR,
			OR_NOT,
			AND,
			AND_NOT,
			None,
			TRUE,
			FALSE,
			UnionOR,
			UnionAND,
			AndNotEqual
		}

		public enum Occurrance {
			Any,
			First,
			MostRecent,
			AFTER
		}
		
		public enum PivotDirection {
			At,
			During, 
			Before,
			After,
			Backward,
			Near
		}

		public enum PivotRange {
			Starts,
			Ends, 
			Overlaps,
			Intersects,
			Date,
			TargetStartToTargetEnd,
			TargetStartToWholeTargetRange,
			TargetEndToWholeTargetRange,
			WholeDataRangeToWholeTargetRange
		}
		
		public enum TargetPivot {
			Start,
			End,
			PivotStart,
			PivotEnd,
			LeftEdge
		}
		
		public enum TimeType {
			Hours,
			Days,
			Months,
			Years
		}
		
		public enum Type {
			MeasurementPeriod,
			CodeTrigger,
			Time,
			MultiplePatientEncounters,
			OneDataCondition
		}
	}
}
