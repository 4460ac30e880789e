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
			AND_NOT
		}

		public enum Occurrance {
			Any,
			First,
			MostRecent
		}
		
		public enum PivotDirection {
			At,
			During, 
			Before,
			After
		}

		public enum PivotRange {
			Starts,
			Ends, 
			Overlaps,
			Intersects
		}
		
		public enum TargetPivot {
			Start,
			End
		}
		
		public enum TimeType {
			Hours,
			Days,
			Months,
			Years
		}
		
		public enum Type {
			MeasurementPeriod,
			CodeTrigger
		}
	}
}
