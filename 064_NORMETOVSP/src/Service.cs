/*
 * Serializable record of one service under a Benefit: its name, its status text, and when it
 * becomes available, given either as a nullable date or as free text.
 */
using System;

namespace NORMETO.VSP
{
	[Serializable]
	public class Service
	{
		#region Private variable declarations
		private string _name;
		private DateTime? _serviceAvailableDate;
		private string _serviceAvailableText;
		private string _serviceStatus;
		#endregion

		#region Ctor
		public Service()
		{

		}

		/// <summary>
		/// Stores the four arguments as given; the parameterless constructor leaves every field
		/// null.
		/// </summary>
		public Service(
			string name,
			DateTime? availableDate,
			string availableText,
			string status
			)
		{
			this.Name = name;
			this.ServiceAvailableDate = availableDate;
			this.ServiceAvailableText = availableText;
			this.ServiceStatus = status;
		}
		#endregion

		#region Properties
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public DateTime? ServiceAvailableDate
		{
			get { return _serviceAvailableDate; }
			set { _serviceAvailableDate = value; }
		}

		public string ServiceAvailableText
		{
			get { return _serviceAvailableText; }
			set { _serviceAvailableText = value; }
		}

		public string ServiceStatus
		{
			get { return _serviceStatus; }
			set { _serviceStatus = value; }
		}
		#endregion
	}
}
