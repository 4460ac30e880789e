/*
 * Lets the user build a grid of health card entries from three text boxes, clear it, and send
 * every row for validation; the send happens only for the Ohip card type. Disposal releases
 * designer components.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;
using normeto.libs.Canadian_Claim_Integrations.Ontario;
using normeto.libs.Canadian_Claim_Integrations.Objects.Ohip;

namespace Callaren {
    public partial class hLink_Summary : UserControl {

        #region Health_Card_Validation (HCV) Window

		private void btnHcvValidate_Click(object sender, EventArgs e) {
			// For any other card type the click does nothing.
			if (curType == NORMETOAdmin.CadType.Ohip) {
			   List<hcvRequest> hcvList = new List<hcvRequest>();
			   foreach (DataGridViewRow row in gridHCV.Rows) {
				   hcvRequest requestLine = new hcvRequest();
				   requestLine.healthNumber = row.Cells[0].Value.ToString();
				   requestLine.versionCode = row.Cells[1].Value.ToString();
				   // Each row carries exactly one fee service code, wrapped as a one-element
				   // array.
				   requestLine.feeServiceCodes = new string[] { row.Cells[2].Value.ToString() };
				   hcvList.Add(requestLine);
			   }
			   OhipWebRequest.validateHCVs(hcvList, admin, settings);
		    }
        }
						
		private void btnHcvAddToGrid_Click(object sender, EventArgs e) {
			gridHCV.Rows.Add(txtboxHcvHealthCardNum.Text, txtboxHcvVersionCode.Text, txtboxHcvFeeService.Text);
			// Empties all three boxes so the next entry starts blank.
			txtboxHcvVersionCode.Text = txtboxHcvFeeService.Text = txtboxHcvHealthCardNum.Text = "";
		}

		private void btnGridHcvClearRows_Click(object sender, EventArgs e) {
			gridHCV.Rows.Clear();
		}

		#endregion
		#region Dispose

		protected override void Dispose(bool disposing) {
			// Components can be null when the designer created none.
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion
    }
}
