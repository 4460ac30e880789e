/*
 * Describes one billed procedure or service line: code, dates of service, four diagnosis pointers,
 * charges, units, modifier and related flags. All of these are strings apart from the two dates.
 * The empty constructor leaves every string null and both dates at DateTime's default. The
 * thirteen-argument constructor fills the billing values, and the fifteen-argument one chains to
 * it and then adds description and bill code. CalculateOrderInfoForVSP uses the empty constructor
 * and fills only ProSerCPT and Units.
 */
using System;

namespace NORMETO.VSP
{

    [Serializable]
	public class ProcedureService
    {
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// BillCode is backed by _bc, whose name differs from the property's.
        /// </summary>
        public string BillCode
        {
            get { return this._bc; }
            set { this._bc = value; }
        }

        public string Charges
        {
            get { return this._charges; }
            set { this._charges = value; }
        }

        public string CPTModifier
        {
            get { return this._cptModifier; }
            set { this._cptModifier = value; } 
        }

        public string DetermineCptCodes
        {
            get { return this._determineCptCodes; }
            set { this._determineCptCodes = value; }
        }

        public string DGpt1
        {
            get { return this._DGpt1; }
            set { this._DGpt1 = value; }
        }

        public string DGpt2
        {
            get { return this._DGpt2; }
            set { this._DGpt2 = value; }
        }

        public string DGpt3
        {
            get { return this._DGpt3; }
            set { this._DGpt3 = value; }
        }

        public string DGpt4
        {
            get { return this._DGpt4; }
            set { this._DGpt4 = value; }
        }

        public string EMG
        {
            get { return this._EMG; }
            set { this._EMG = value; }
        }

        public string EPSDT
        {
            get { return this._EPSDT; }
            set { this._EPSDT = value; }
        }

        public string POS
        {
            get { return this._POS; }
            set { this._POS = value; }
        }

        public string ProSerCPT
        {
            get { return this._proSerCPT; }
            set { this._proSerCPT = value; }
        }

        /// <summary>
        /// ServiceFromDate and ServiceToDate are value types, so when unset they read as
        /// DateTime.MinValue, not null. No code here compares the two dates.
        /// </summary>
        public DateTime ServiceFromDate
        {
            get { return this._serviceFromDate; }
            set { this._serviceFromDate = value; }
        }

        public DateTime ServiceToDate
        {
            get { return this._serviceToDate; }
            set { this._serviceToDate = value; }
        }

        public string Units
        {
            get { return this._units; }
            set { this._units = value; }
        }

        private string _description;
        private string _bc;
        private string _charges;
        private string _cptModifier;
        private string _determineCptCodes;
        private string _DGpt1;
        private string _DGpt2;
        private string _DGpt3;
        private string _DGpt4;
        private string _EMG;
        private string _EPSDT;
        private string _POS;
        private string _proSerCPT;
        private DateTime _serviceFromDate;
        private DateTime _serviceToDate;
        private string _units;

		public ProcedureService()
		{
		}

		public ProcedureService(
			string Code,
			DateTime from,
			DateTime to,
			string DG1,
			string DG2,
			string DG3,
			string DG4,
			string charges,
			string POS,
			string EPSDT,
			string EMG,
			string Units,
            string CPTModifier)
		{
			// Arguments are copied to properties one by one. Description and BillCode stay null
			// unless the longer overload is used.
			this.ProSerCPT = Code;
			this.ServiceFromDate = from;
			this.ServiceToDate = to;
			this.Charges = charges;
            this.CPTModifier = CPTModifier;
			// DetermineCptCodes is not a parameter; it is always "N" after this constructor, while
			// the empty constructor leaves it null.
			this.DetermineCptCodes = "N";
			this.DGpt1 = DG1;
			this.DGpt2 = DG2;
			this.DGpt3 = DG3;
			this.DGpt4 = DG4;
			this.EMG = EMG;
			this.EPSDT = EPSDT;
			this.POS = POS;
			this.Units = Units;
		}

		public ProcedureService(
			string Code,
			DateTime from,
			DateTime to,
			string DG1,
			string DG2,
			string DG3,
			string DG4,
			string charges,
			string POS,
			string EPSDT,
			string EMG,
			string Units,
			string CPTModifier,
			string description,
			string billcode)
			: this(Code, from, to, DG1, DG2, DG3, DG4, charges, POS, EPSDT, EMG, Units, CPTModifier)
		{
			// Runs after the chained constructor, so these two are the only values it adds on top
			// of the thirteen already set.
			this.Description = description;
			this.BillCode = billcode;
		}
	}
}
