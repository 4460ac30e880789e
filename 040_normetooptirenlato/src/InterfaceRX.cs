/*
 * Carries one prescription row: identity and status fields, patient and doctor ids, exam and eye
 * codes, then optical measurements and lens details.
 */
using System;
namespace normeto.opti.renlato
{
    public class InterfaceRX : WebBase
    {
        /// <summary>
        /// The value-type fields from here through eye are non-nullable, except dateCreated,
        /// eMRPatientRxID and eMRTransNumber. Unassigned ones read 0, false or, for serviceDate,
        /// DateTime.MinValue rather than null.
        /// </summary>
        public int agnosticRxId;
        public bool isActive;
        public bool isTrial;
        public int patientIdPOS;
        public int patientIdEMR;
        public DateTime? dateCreated;
        public int patientRxID;
        public int? eMRPatientRxID;
        public int? eMRTransNumber;
        public DateTime serviceDate;
        public string doctorLastName;
        public string doctorFirstName;
        public int doctorAssociateID;
        public int associateID;
        public short examType;
        public short examSource;
        public short eye;
        public string rxType;
        /// <summary>
        /// Measurements are decimal? or short?, so a missing value stays null and is never confused
        /// with a real zero.
        /// </summary>
        public decimal? sphere;
        public decimal? cylinder;
        public short? axis;
        public decimal? add;
        public decimal? add2;
        public decimal? prism1;
        public decimal? prism2;
        public string prism1Direction;
        public string prism2Direction;
        public decimal? baseCurve;
        public decimal? pDFar;
        public decimal? pDNear;
        public short? opticalCenterHeight;
        public decimal? segmentHeight;
        public string segmentHeightDirection;
        public string mono;
        public decimal? secondCurve;
        public decimal? secondWidth;
        public string manufacturer;
        public string series;
        public string lensColor;
        public decimal? diameter;
        public string lensType;
        public decimal? opticalZone;
        public decimal? periCurve;
        public decimal? periWidth;
        public decimal? bevelCurve;
        public decimal? bevelWidth;
        public decimal? centerThick;
        public string dot;
        public string blend;
        public string notes;
    }
}
