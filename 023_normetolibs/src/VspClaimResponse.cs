/*
 * Serializable, cloneable result of one claim transaction: an order type and status, a message and
 * report texts, plus an authorization number and a patient id. The constructor copies its nine
 * arguments unchanged.
 */
using System;

namespace normeto.libs
{
	[Serializable]
	public class VspClaimResponse : ICloneable
	{

		/// <summary>
		/// id is nullable but patid is not, so a response can lack an id, while patid reads as zero
		/// when it is not set.
		/// </summary>
		public int? id;

		public string authNumber;

		public string orderType; // -> have to add to database as well as refreshed in stand-alone database) *Needed for VSP automated voids

		public string orderStatus;

		public string message;

		public string doctorServiceReport;

		public string packingSlipReport;

		public DateTime? transactionDate;

		public int patid;

		public VspClaimResponse() { }
		public VspClaimResponse(int? id, string authNumber, string orderType, string orderStatus, string message, string doctorServiceReport, 
			string packingSlipReport, DateTime? transactionDate, int patid) : this()
		{
			this.id = id;
			this.authNumber = authNumber;
			this.orderType = orderType;
			this.orderStatus = orderStatus;
			this.message = message;
			this.doctorServiceReport = doctorServiceReport;
			this.packingSlipReport = packingSlipReport;
			this.transactionDate = transactionDate;
			this.patid = patid;
		}

		/// <summary>
		/// All fields are values, nullable values or immutable strings, so the memberwise copy and
		/// the original change independently.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
