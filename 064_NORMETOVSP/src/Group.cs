/*
 * Serializable record of one group a member belongs to, filled by Member's parsers from Gid, Gnm
 * and Gs pairs and, in the single-member path, from Gdti.
 */
using System;

namespace NORMETO.VSP
{
	[Serializable]
	public class Group
	{
		#region Private variable declaration
		private string _groupId;
		private string _groupName;
		private bool? _trackDependent;
		private bool? _groupStatus;
		private string _groupVisionCode;
		#endregion

		#region Properties
		public string GroupId
		{
			get { return _groupId; }
			set { _groupId = value; }
		}

		public string GroupName
		{
			get { return _groupName; }
			set { _groupName = value; }
		}

		/// <summary>
		/// Null means no Gdti value arrived; GroupStatus likewise stays null until a Gs pair sets
		/// it to true for "A" and false for anything else.
		/// </summary>
		public bool? TracksDependent
		{
			get { return _trackDependent; }
			set { _trackDependent = value; }
		}

		public bool? GroupStatus
		{
			get { return _groupStatus; }
			set { _groupStatus = value; }
		}

		public string GroupVisionCode
		{
			get { return _groupVisionCode; }
			set { _groupVisionCode = value; }
		}
		#endregion
	}
}
