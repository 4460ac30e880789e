using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace normeto.libs {
	[Serializable]
	[XmlType("pqrsColl")]
	[XmlRoot("pqrsColl")]
	public class PqrsPresetCollection : VelteRix.ICloneable_Custom, ICloneable {
		/// <summary>
		/// Not serializable; this can be set if this collection comes from a database, and can make it simpler to
		/// determine duplicate preset collections.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		public long id;
		/// <summary>
		/// Can be set by reports, while data is being manipulated to make sure the cqm stat is measured, and make sure
		/// PqrsHelper().pqrsEnabled() is false when building the PqrsDefaultCollection.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		public bool active;
		[XmlElement("nm")]
		public string name;
		[XmlArray("pqrsL")]
		[XmlArrayItem("pqrs")]
		public List<PqrsPreset> defaultList;
		/// <summary>
		/// When this is enabled, it overrides the xml settings: pqrs_11d0, pqrs_172d, and pqrs_24456d
		/// </summary>
		[XmlElement("iml")]
		public bool ignoreModLogic;
		/// <summary>
		/// Used to set isStatic on the defaultList, so it can control for example whether CQMDates get set by a patient when the
		/// pqrs is called. PqrsDefaultMgrNoDb does not do this because its cqms are not meant to be filed to a patient, and do not have encounters.
		/// </summary>
		[XmlIgnore]
		public bool isStatic;

		[XmlIgnore]
		public string uniqueName;

		[XmlIgnore]
		public DateTime? lastModDate;
		[NonSerialized]
		[XmlIgnore]
		private static System.Collections.Generic.IComparer<PqrsPresetCollection> UniqueNameComparer;

		#region Constructor, Accessors
		/// <summary>
		/// id is -1 in both constructors until a caller sets it.
		/// </summary>
		public PqrsPresetCollection() {
			this.id = -1;
			this.defaultList = new List<PqrsPreset>();
		}
		public PqrsPresetCollection(string name, List<PqrsPreset> defaultList) {
			this.id = -1;
			this.name = name;
			this.defaultList = defaultList;
		}
		#endregion

		#region ICloneable
		public object Clone() {
			PqrsPresetCollection c = new PqrsPresetCollection();
			this.Clone(c, false);
			return c;
		}
		public object Clone(bool partial) {
			PqrsPresetCollection c = new PqrsPresetCollection();
			this.Clone(c, partial);
			return c;
		}
		/// <summary>
		/// A null or non-PqrsPresetCollection target is left untouched with no error. id and active
		/// are copied too, though the XML leaves them out.
		/// </summary>
		public void Clone(object clone, bool partial) {
			if (clone == null || !(clone is PqrsPresetCollection)) return;
			PqrsPresetCollection tmp = (PqrsPresetCollection)clone;
			tmp.id = this.id;
			tmp.active = this.active;
			tmp.name = this.name;
			tmp.defaultList = VelteRix.BasicUtilities.cloneList<PqrsPreset>(this.defaultList, partial, !partial, partial, null);
			tmp.ignoreModLogic = this.ignoreModLogic;
			tmp.isStatic = this.isStatic;
			tmp.uniqueName = this.uniqueName;
			tmp.lastModDate = this.lastModDate;
		}
		#endregion

		public override string ToString() {
			return this.name;
		}

		#region Main inferface stuff

		/// <summary>
		/// Returns null when PQRS is disabled, the age is unknown, no collection is active or no
		/// preset matches. A caller never receives an empty collection.
		/// </summary>
		public static PqrsPresetCollection getPqrsForPat(NORMETOAdmin admin, Patient pat, Billing[] patBills, DiagCode[] patDiags) {
			if (!admin.pqrsEnabled()) return null;//do not remove this!

			//get patient temp object data
			double? patAge = pat.getAge();
			if (patAge == null) return null;

			PqrsPresetCollection pqrsPresetCollGlobal = admin.getActivePqrsPresetColl();
			if (pqrsPresetCollGlobal == null) return null;

			List<Code> patBillCodes = Billing.convertToCodeList(patBills);
            List<Code> patDiagCodes = DiagCode.convertDiagCodes(patDiags);

			// getPqrsForPat2 always returns a new object, so only its list needs checking.
			PqrsPresetCollection pqrsPresetCollForPat = pqrsPresetCollGlobal.getPqrsForPat2(patAge, patBillCodes, patDiagCodes);
			if (pqrsPresetCollForPat.defaultList == null) return null;
			if (pqrsPresetCollForPat.defaultList.Count < 1) return null;
			return pqrsPresetCollForPat;
		}

		/// <summary>
		/// Pull applicable preset objects from a generic list of presets. A person can create a drop down of these preset objects, select a
		/// default list, and then it will be pulled for a user. Don't edit the default colleciton, or else you'll be affecting each patient that
		/// has that preset.
		/// No billing information means this will return an empty preset collection.
		/// <para>If there are any conflicting bill codes, those will floor do that entire entry.</para>
		/// <para>No matching age will floor, no matching bill code will floor</para>
		/// </summary>
		/// <param name="patAge"></param>
		/// <param name="patBillCodes"></param>
		/// <param name="patDiagCodes"></param>
		/// <returns></returns>
		private PqrsPresetCollection getPqrsForPat2(double? patAge, List<Code> patBillCodes, List<Code> patDiagCodes) {
			// The result is a new collection with id, name, ignoreModLogic and active copied, and
			// isStatic, uniqueName and lastModDate left unset. Matching presets are added by
			// reference, not cloned.
			PqrsPresetCollection ret = new PqrsPresetCollection();
			ret.id = this.id;
			ret.name = this.name;
			ret.ignoreModLogic = this.ignoreModLogic;
			ret.active = this.active;
			if (patBillCodes == null || patDiagCodes == null || defaultList == null || patAge == null) return ret;
			// An empty bill or diagnosis list returns no presets, even presets set to match all
			// codes.
			if (!(patBillCodes.Count >= 1 && patDiagCodes.Count >= 1 && defaultList.Count >= 1)) return ret;
			foreach (PqrsPreset tmpPreset in defaultList) {
				if (!tmpPreset.enabled) continue;
				if (!tmpPreset.isReady()) continue;
				if (tmpPreset.effectiveDateStartEnd != null) {
					// The effective range is checked against the current clock time.
					if (!tmpPreset.effectiveDateStartEnd.dateInRange(DateTime.Now)) continue;
				}
				//Check age logic
				if (tmpPreset.minimumAge2 != null) {
					//Note: right now we can't support negative or floored minimum ages because we aren't measuring
					//the age in doubles right now using the decimal threshold; so for example 12.1 < 12 is never matched.
					if (patAge < tmpPreset.minimumAge2) continue;
				} else if (tmpPreset.minimumAge != null) {
					// minimumAge is read only when minimumAge2 is null. The age is compared as a
					// double, so 17.9 fails a minimum of 18.
					if (patAge < tmpPreset.minimumAge) continue;
				}
				if (tmpPreset.maximumAge != null) {
					// The age is truncated before this check, so 65.9 passes a maximum of 65.
					if ((int)patAge > tmpPreset.maximumAge) continue;
				}

				//Check conflict bill codes to floor anywhere this conflicts.
				bool conflictHappened = false;
				// A missing collection is created on the preset itself, so the source default list
				// is changed.
				if (tmpPreset.conflictBillCodeRangeColl == null) tmpPreset.conflictBillCodeRangeColl = new CodeRangeCollection();
				// The break exits only the inner loop. The remaining bill codes are still checked,
				// but conflictHappened stays true.
				foreach (Code tmpCode in patBillCodes) {
					//If a conflict code range has one (1) of its codes match this patient, floor and go to the next preset.
					foreach (CodeRange tmpCodeRange in tmpPreset.conflictBillCodeRangeColl.codeRangeList) {
						if (Code.codeInRange(tmpCodeRange, tmpCode, true, false, false)) {
							conflictHappened = true;
							break;
						}
					}
				}
				if (conflictHappened) {
					continue;
				}
				//Check matching codes
				bool matchingOccurenceBillCode = false;
				// matchingBillCodes belongs to the preset itself, which is the same object added
				// to the result list.
				if (tmpPreset.matchingBillCodes == null) tmpPreset.matchingBillCodes = new CodeCollection();
				// allCodes takes every bill code with no range checks.
				if (tmpPreset.triggerBillCodeRangeColl.allCodes) {
					tmpPreset.matchingBillCodes.codeList.AddRange(patBillCodes);
					matchingOccurenceBillCode = true;
				} else {
					foreach (Code tmpCode in patBillCodes) {
						foreach (CodeRange tmpCodeRange in tmpPreset.triggerBillCodeRangeColl.codeRangeList) {
							// Each bill code is added at most once per call, at its first matching
							// range.
							if (Code.codeInRange(tmpCodeRange, tmpCode, true, false, false)) {
								tmpPreset.matchingBillCodes.codeList.Add(tmpCode);
								matchingOccurenceBillCode = true;
								break;
							}
						}
					}
				}
				//No bill code match found for one of the code CodeRange objects, so no need to look any further for this pqrs object.
				if (!matchingOccurenceBillCode) {
					continue;
				}

				bool matchingOccurenceDiagCode = false;
                if (tmpPreset.matchingDiagCodes == null) tmpPreset.matchingDiagCodes = new CodeCollection();
                // allCodes takes every diagnosis code with no range checks.
                if (tmpPreset.triggerDiagCodeRangeColl.allCodes) {
                    tmpPreset.matchingDiagCodes.codeList.AddRange(patDiagCodes);
                    matchingOccurenceDiagCode = true;
                }
                else {
                    foreach (Code tmpCode in patDiagCodes) {
                        //If one diag code matches a pqrs code range, break on the inside loop,
                        //since no more matches need to be made for that code.
                        foreach (CodeRange tmpCodeRange in tmpPreset.triggerDiagCodeRangeColl.codeRangeList) {
                            if (Code.codeInRange(tmpCodeRange, tmpCode, true, false, false)) {
                                tmpPreset.matchingDiagCodes.codeList.Add(tmpCode);
                                matchingOccurenceDiagCode = true;
                                break;
                            }
                        }
                    }
                }
                // A preset is kept only after passing the enabled, ready, date, age and conflict
                // checks and having both a bill match and a diagnosis match.
                if (matchingOccurenceDiagCode) ret.defaultList.Add(tmpPreset);
			}
			return ret;
		}
		#endregion
		#region IComparer stuff

		/// <summary>
		/// Created on the first call and reused by every later caller.
		/// </summary>
		public static System.Collections.Generic.IComparer<PqrsPresetCollection> CompareUniqueName() {
			if (UniqueNameComparer == null) UniqueNameComparer = new ComparerClasses.CompareUniqueName();
			return UniqueNameComparer;
		}
		public class ComparerClasses {
			public class CompareUniqueName : IComparer<PqrsPresetCollection> {

				public int Compare(PqrsPresetCollection pqrsPresetCollA, PqrsPresetCollection pqrsPresetCollB) {
					return CompareStatic(pqrsPresetCollA, pqrsPresetCollB);
				}
				/// <summary>
				/// Both arguments must be non-null. Only uniqueName may be null, and it sorts
				/// first. String.CompareTo is culture-sensitive.
				/// </summary>
				public static int CompareStatic(PqrsPresetCollection pqrsPresetCollA, PqrsPresetCollection pqrsPresetCollB) {
					if (pqrsPresetCollA.uniqueName == null) {
						if (pqrsPresetCollB.uniqueName == null) return 0;
						else return -1;
					}
					else {
						if (pqrsPresetCollB.uniqueName == null) return 1;
						else return pqrsPresetCollA.uniqueName.CompareTo(pqrsPresetCollB.uniqueName);
					}
				}
			}
        }
        #endregion
    } 
}
