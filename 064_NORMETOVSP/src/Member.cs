/*
 * Turns a flat, ordered list of VSPNameValue pairs from a reply into Member objects with their
 * groups, patients and errors. The list-taking constructor runs parseCollection for one member,
 * while getMemberList builds several members when the reply ends with an RCNT pair. Both parsers
 * peek at the next pair's name so that a new record is appended just before its first field. Every
 * later field is written to the last item of its list, so the order of pairs decides which record
 * receives each value.
 */
using System;
using System.Collections.Generic;

namespace NORMETO.VSP
{
	public class Member
	{
		#region Private Variables
		private List<Error> _errors;
		private string _memberId;
		private string _memberName;
		private DateTime? _memberDob;
		private bool? _memberStatus;
		private List<Group> _groups;
		private List<VSPPatient> _patients;
		#endregion

		#region Ctor
		public Member()
		{
			this.Groups = new List<Group>();
		}

		public Member(List<VSPNameValue> values)
		{
			parseCollection(values);
		}
		#endregion

		#region Properties
		public List<Error> Errors
		{
			get { return _errors; }
			set { _errors = value; }
		}

		public string MemberId
		{
			get { return _memberId; }
			set { _memberId = value; }
		}

		public string MemberName
		{
			get { return _memberName; }
			set { _memberName = value; }
		}

		public DateTime? MemberDOB
		{
			get { return _memberDob; }
			set { _memberDob = value; }
		}

		public bool? MemberStatus
		{
			get { return _memberStatus; }
			set { _memberStatus = value; }
		}

		public List<Group> Groups
		{
			get { return _groups; }
			set { _groups = value; }
		}

		public List<VSPPatient> Patients
		{
			get { return _patients; }
			set { _patients = value; }
		}
		#endregion

		#region Helper Functions
		private void parseCollection(List<VSPNameValue> values)
		{
			// On a null or empty list nothing is set, so Groups, Patients and Errors all stay
			// null.
			if (values == null || values.Count == 0)
			{
				return;
			}

			//First, Check if there are any Errors
			bool gotError = false;
			// The first pair's value acts as a status: any value other than "0000" creates Errors
			// and arms gotError, so the first pass appends an Error before reading that same pair.
			// For example, the pairs (X,"E1"),(Eld,"Bad") give one error with message "Bad" and,
			// because no Eid came, code "E1".
			if (values[0].Value != "0000")
			{
				this.Errors = new List<Error>();
				gotError = true;
			}

			//This part of the code attempts to catch for the occurrence of 
			//the number of Groups or Benefit http responses
			bool addGroup = false;
			bool addPatient = false;
			string tracksDependent = string.Empty;
			this.Groups = new List<Group>();
			this.Patients = new List<VSPPatient>();

			for (int i = 0; i < values.Count; i++)
			{
				// At most one item is appended per pass, with groups checked first; the flags come
				// from the look-ahead at the end of the previous pass.
				if (addGroup)
				{
					this.Groups.Add(new Group());
					addGroup = false;
				}
				else if (addPatient)
				{
					this.Patients.Add(new VSPPatient());
					addPatient = false;
				}
				else if (gotError)
				{
					this.Errors.Add(new Error());
					gotError = false;
				}
				switch (values[i].Name)
				{
					case "Eid":
						// Error, group and patient fields write to the last item of their list, so
						// each record must open with the Eid, Gid or Pnm pair the look-ahead
						// watches for; a field arriving before that pair throws.
						this.Errors[this.Errors.Count - 1].ErrorCode = values[i].Value;
						break;
					case "Eld":
						this.Errors[this.Errors.Count - 1].ErrorMessage = values[i].Value;
            if (this.Errors[this.Errors.Count - 1].ErrorCode == null)
              this.Errors[this.Errors.Count - 1].ErrorCode = values[0].Value;
						break;
					case "Fid":
						this.Errors[this.Errors.Count - 1].FieldId = values[i].Value;
						break;
					case "Fnm":
						this.Errors[this.Errors.Count - 1].FieldName = values[i].Value;
						break;
					case "Mbd":
						this.MemberDOB = Utils.getDateFromVSP(values[i].Value);
						break;
					case "Mid":
						this.MemberId = values[i].Value;
						break;
					case "Mnm":
						this.MemberName = values[i].Value;
						break;
					case "Ms":
						// Only "A" gives true; any other value, including empty, gives false.
						this.MemberStatus = (values[i].Value == "A");
						break;
					case "Gid":
						this.Groups[this.Groups.Count - 1].GroupId = values[i].Value;
						break;
					case "Gnm":
						this.Groups[this.Groups.Count - 1].GroupName = values[i].Value;
						break;
					case "Gdti":
						// An empty or missing value leaves TracksDependent null rather than false.
						tracksDependent = values[i].Value;
						//This IF is made for possible cases where we expect a response but not present.
						if (!string.IsNullOrEmpty(tracksDependent))
						{
							//Only "N" turns dependent tracking off.
							this.Groups[this.Groups.Count - 1].TracksDependent = (tracksDependent == "N" ? false : true);
						}
						break;
					case "Gs":
						this.Groups[this.Groups.Count - 1].GroupStatus = (values[i].Value == "A");
						break;
					case "Pnm":
						this.Patients[this.Patients.Count - 1].PatientName = values[i].Value;
						break;
					case "Pbd":
						this.Patients[this.Patients.Count - 1].PatientDOB = Utils.getDateFromVSP(values[i].Value);
						break;
					case "Prd":
						this.Patients[this.Patients.Count - 1].PatientRelation = values[i].Value;
						break;
				}
				if (i != values.Count - 1)
				{
					switch (values[i + 1].Name)
					{
						case "Pnm":
							addPatient = true;
							break;
						case "Gid":
							addGroup = true;
							break;
						case "Eid":
							gotError = true;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Uses none of this instance's state, so callers create a throwaway Member to reach it.
		/// The list must hold at least one pair, because its last item is read first.
		/// </summary>
		public List<Member> getMemberList(List<VSPNameValue> values)
		{
			List<Member> mList = new List<Member>();
			if (!values[values.Count - 1].Name.Equals("RCNT"))
			{
				// Without a trailing RCNT pair, the whole reply is parsed as one member and
				// returned as a one-item list.
				mList.Add(new Member(values));
			}
			else
			{
				bool addMember = false;
				bool addGroup = false;
				bool addError = false;
				string tracksDependent = string.Empty;

				for (int i = 0; i < values.Count; i++)
				{
					if (addMember)
					{
						// values[i] is the Mid pair the look-ahead found. If it repeats the last
						// member's ID, that pair is skipped and a new group is started for the
						// same member instead: Mid=7, Gid=A, Mid=7, Gid=B give one member with
						// groups A and B, while Mid=8 would start a second member.
						if (mList.Count > 0)
						{
							if (mList[mList.Count - 1].MemberId == values[i].Value)
							{
								i++;
								addGroup = true;
							}
							else
							{
								mList.Add(new Member());
							}
						}
						else
						{
							mList.Add(new Member());
						}
						addMember = false;
					}
					if (addGroup)
					{
						mList[mList.Count - 1].Groups.Add(new Group());
						addGroup = false;
					}
					if (addError)
					{
						mList[mList.Count - 1].Errors.Add(new Error());
						addError = false;
					}
					// Only these names are read here; Fid, Fnm, Gdti and patient pairs are
					// ignored, and an Eld never borrows a code the way parseCollection does.
					switch (values[i].Name)
					{
						case "Eid":
							mList[mList.Count - 1].Errors[mList[mList.Count - 1].Errors.Count - 1].ErrorCode = values[i].Value;
							break;
						case "Eld":
							mList[mList.Count - 1].Errors[mList[mList.Count - 1].Errors.Count - 1].ErrorMessage = values[i].Value;
							break;
						case "Mid":
							mList[mList.Count - 1].MemberId = values[i].Value;
							break;
						case "Mnm":
							mList[mList.Count - 1].MemberName = values[i].Value;
							break;
						case "Mbd":
							mList[mList.Count - 1].MemberDOB = Utils.getDateFromVSP(values[i].Value);
							break;
						case "Ms":
							mList[mList.Count - 1].MemberStatus = values[i].Value == "A";
							break;
						case "Gid":
							mList[mList.Count - 1].Groups[mList[mList.Count - 1].Groups.Count - 1].GroupId = values[i].Value;
							break;
						case "Gnm":
							mList[mList.Count - 1].Groups[mList[mList.Count - 1].Groups.Count - 1].GroupName = values[i].Value;
							break;
						case "Gs":
							mList[mList.Count - 1].Groups[mList[mList.Count - 1].Groups.Count - 1].GroupStatus = (values[i].Value == "A");
							break;
					}
					if (i != values.Count - 1)
					{
						switch (values[i + 1].Name)
						{
							case "Mid":
								addMember = true;
								break;
							case "Gid":
								addGroup = true;
								break;
							case "Eid":
								addError = true;
								break;
						}
					}
				}
			}
			return mList;
		}
		#endregion
	}
}
