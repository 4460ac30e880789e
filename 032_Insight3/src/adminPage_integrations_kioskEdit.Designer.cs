using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.libs;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit : Form
	{
		#region Module Configuration Event Methods and Internal Methods

			/// <summary>
			/// Special get for the list of added modules so the user can only move identify-type modules around
			/// </summary>
			private int getTopAllowedAddedModulePositionToMove()
			{
				int numModules = 0;
				for (int i = 0; i < 2; i++)
				{
					if (listViewAddedModules.Items.Count > i)
					{
						if (listViewAddedModules.Items[i].Text.StartsWith("Identify") || listViewAddedModules.Items[i].Text.StartsWith("Connected"))
							numModules++;
					}
				}
				return numModules;
			}

			private void chkModuleEditIdentifySignInTodaysAppt_CheckedChanged(object sender, EventArgs e)
			{
				comboBoxModuleEditIdentifyRoom.Enabled = chkModuleEditIdentifySignInTodaysAppt.Checked;
			}

			private void btnKioskSetupWizard_Click(object sender, EventArgs e)
			{
				//launch the wizard
				adminPage_integrations_kioskEdit_wizard wizAdmin = new adminPage_integrations_kioskEdit_wizard(admin);
				wizAdmin.ShowDialog();


				//get the result and dispose	
				KioskWizardConfigWrapper wizConf = wizAdmin.result;
				wizAdmin.Dispose();

				//setup config on the UI
				if (wizConf != null)
					wizardConfigSetup(wizConf);
			}

	

		#endregion



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
    }
}
