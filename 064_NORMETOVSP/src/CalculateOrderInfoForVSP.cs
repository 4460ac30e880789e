/*
 * Turns a flat, ordered list of name/value pairs into lists of errors, procedure services and lab
 * identifiers, plus a flag for all labs. The constructor hands the list to parseNameValue, which
 * walks it once. An "Eid" or "HCcpt" entry starts a new Error or ProcedureService, and the fields
 * that follow are written onto the most recently added item. New items are created one step ahead,
 * by peeking at the next pair's name, so the order of entries decides which item each field lands
 * on.
 */
using System.Collections.Generic;

namespace NORMETO.VSP
{
    public class CalculateOrderInfoForVSP
    {
        private List<Error> _calculateOrderInfoForVSPError;
        private List<ProcedureService> _procedureServices;
        private List<string> _labs;
        private bool _allLabs;

        public List<Error> Errors
        {
            get { return this._calculateOrderInfoForVSPError; }
            set { this._calculateOrderInfoForVSPError = value; }
        }

        public List<ProcedureService> ProcedureServices
        {
			get { return this._procedureServices; }
			set { this._procedureServices = value; }
		}

		public List<string> Labs
		{
			get { return this._labs; }
			set { this._labs = value; }
		}

		public bool allLabs
		{
            get { return this._allLabs; }
            set { this._allLabs = value; }
		}

		public CalculateOrderInfoForVSP(List<VSPNameValue> values)
        {
            this.parseNameValue(values);
        }

        private void parseNameValue(List<VSPNameValue> values)
		{
			if(values == null || values.Count == 0)
				return;

			// The first pair's value is compared with "0000". Any other value creates Errors; for
			// "0000", Errors stays null.
			if (values[0].Value != "0000")
            {
                this.Errors = new List<Error>();

                // Covers an error whose first entry at index 1 is a message rather than an "Eid".
                // The lookahead only reacts to "Eid", so it would not start this error.
                if (values[1].Name.Equals("Eld"))
                {
                    this.Errors.Add(new Error());
                }
            }

            this.ProcedureServices = new List<ProcedureService>();
            this.Labs = new List<string>();
			
			var createNewProcCode = false;
			var createNextError = false;

			// Example: at i = 3 the next name is "HCcpt", so createNewProcCode is set. At i = 4 a
			// ProcedureService is appended before its ProSerCPT is assigned.
			for (int i = 0; i < values.Count; i++)
			{
				if(createNewProcCode)
				{		
					this.ProcedureServices.Add(new ProcedureService());
					createNewProcCode = false;
				}

				if (createNextError)
				{
				    this.Errors.Add(new Error());
					createNextError = false;
				}
				
				switch (values[i].Name)
				{
					case "Eid":
					    this.Errors[this.Errors.Count - 1].ErrorCode = values[i].Value;
						break;
					case "Eld":
					    this.Errors[this.Errors.Count - 1].ErrorMessage = values[i].Value;
						break;
					case "Fid":
					    this.Errors[this.Errors.Count - 1].FieldId = values[i].Value;
						break;
					case "Fnm":
					    this.Errors[this.Errors.Count - 1].FieldName = values[i].Value;
						break;
					case "HCcpt":
						this.ProcedureServices[this.ProcedureServices.Count - 1].ProSerCPT = values[i].Value;
						break;
					case "HCduv":
                        this.ProcedureServices[this.ProcedureServices.Count - 1].Units = values[i].Value;
						break;
					// The last "Lid" decides allLabs. "A" then "*" gives Labs [A] with allLabs
					// true, while "*" then "A" gives false.
					case "Lid":
						if (values[i].Value == "*")
						{
							this.allLabs = true;
						}
						else
						{
							this.Labs.Add(values[i].Value);
							this.allLabs = false;
						}
						break;
				}

				// The last pair has no successor to peek at.
				if (i == values.Count - 1) continue;

				switch (values[i + 1].Name)
				{
					case "HCcpt":
						createNewProcCode = true;
						break;
					case "Eid":
						createNextError = true;
						break;
				}
			}
		}
	}
}
