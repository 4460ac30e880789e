/*
 * Wraps one care plan entry as a type tag plus an untyped payload, with one subclass per payload
 * kind exposing that payload through a typed property. Because data is ignored by XmlSerializer,
 * the payload reaches the XML only through each subclass's public typed property. The XmlInclude
 * list lets those subclasses be written and read where a CarePlanData is declared. A shared
 * comparer orders entries by the integer value of type.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs {

	/// <summary>
	/// Each subclass must be listed here, or XmlSerializer throws when it meets an unlisted
	/// subclass through this base type.
	/// </summary>
	[XmlInclude(typeof(CarePlanReason))]
	[XmlInclude(typeof(CarePlanHealthConcern))]
	[XmlInclude(typeof(CarePlanReferral))]
	[XmlInclude(typeof(CarePlanInstruction))]
	[XmlInclude(typeof(CarePlanProcedure))]
	[XmlInclude(typeof(CarePlanMedication))]
	public class CarePlanData	{
		public Utilities.CarePlanType type;

		/// <summary>
		/// Data should never be in the XML
		/// </summary>
		[XmlIgnore]
		public Object data;

		[NonSerialized]
		[XmlIgnore]
		private static IComparer<CarePlanData> TypeComparer;
		/// <summary>
		/// Creates the comparer on the first call and returns that same instance on later calls.
		/// </summary>
		public static IComparer<CarePlanData> CompareType() {
			if (TypeComparer == null) TypeComparer = new CarePlanData.ComparerClasses.CompareType();
			return TypeComparer;
		}

		public class ComparerClasses {
			public class CompareType : IComparer<CarePlanData> {
				public int Compare(CarePlanData a, CarePlanData b) {
					return CompareStatic(a, b);
				}				
				/// <summary>
				/// Both tags are read before comparing, so a null entry throws
				/// NullReferenceException.
				/// </summary>
				public static int CompareStatic(CarePlanData a, CarePlanData b) {
					return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare((int)a.type, (int)b.type);
				}
			}
		}


	}

	public class CarePlanReason : CarePlanData {
		public MedRecPlanReason Reason {
			// The cast throws InvalidCastException if data holds another type, while a null data
			// simply returns null.
			get {return (MedRecPlanReason)data; }
			set {data = value; }
		}
	}
	public class CarePlanHealthConcern : CarePlanData {
		public MedRecPlanHealthConcern HealthConcern {
			get { return (MedRecPlanHealthConcern)data; }
			set { data = value; }
		}
	}
	public class CarePlanReferral : CarePlanData {
		public MedRecPlanReferral Referral {
			get { return (MedRecPlanReferral)data; }
			set { data = value; }
		}
	}
	public class CarePlanInstruction : CarePlanData {
		public MedRecClinicalInstruction Instruction {
			get { return (MedRecClinicalInstruction)data; }
			set { data = value; }
		}
	}
	public class CarePlanProcedure : CarePlanData {
		public MedRecPlanProcedure Procedure {
			get { return (MedRecPlanProcedure)data; }
			set { data = value; }
		}
	}
	public class CarePlanMedication : CarePlanData {
		public MedRecPlanMedication Medication {
			get { return (MedRecPlanMedication)data; }
			set { data = value; }
		}
	}
}
