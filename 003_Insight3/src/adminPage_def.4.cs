/*
 * Builds the in-memory model behind the admin defaults page and handles several of its list
 * controls. init reads each page's stored option lists through admin into the jagged array data,
 * one slot per page. Where a stored list is empty or has an unexpected length, it puts in a
 * built-in list whose asterisk-prefixed entry marks the chosen default. The recall type, letter
 * and doctor lists are rebuilt from lookup tables, with a "None" or "Use Default" entry at index
 * 0. init then places the interaction and drug list views and fills the lens style filters. The
 * other handlers sort list views, edit or delete the selected entry, and move entries up or down.
 */
namespace Insight3
{
    public partial class adminPage_def: Callaren.AdminUserControl 
	{
        /// <summary>
        /// Fills defaultsComboBox first, because data is sized from its item count. Then it loads
        /// one page of defaults per slot. Slot 0 holds patient, 1 frames, 2 spec, 3 CL, 4 CL order,
        /// 5 CL pres, 6 billing, 8 HCFA, 9 inventory, 10 drug Rx, 11 VSP frames, 12 files and 13
        /// exam. Slot 7 is not assigned here, because marketing defaults go to marketCollection.
        /// Within a slot, each inner array is one setting's option list, and the entry starting
        /// with "*" is the selected value.
        /// </summary>
        private void init()
        {
            if (normeto.libs.NORMETOAdmin.DebugMode) normeto.opti.utilities.Logger.MessageBoxShow("starting init()");
            // set our combobox items - these need to be unique across all files           
            defaultsComboBox.Items.AddRange(comboValues);
            defaultsComboBox.Sorted = true;

            // lets initialize our structure	
            int len = defaultsComboBox.Items.Count;
            // Slots up to 13 are written below, so the combo must hold at least 14 items or these
            // assignments throw.
            data = new string[len][][];

            data[0] = admin.readPatientDefaults();
            // The validator is built from the patient defaults as read, before slots 8, 9 and 29
            // are rebuilt into display lists below.
            patientValidator = new normeto.libs.PatientValidator(data[0]);
            recallTypes = admin.getRecallTypes();
            lms = admin.getLetterMod();
            emps = admin.getAllDrs();

            // get the recall default.            
            int recall_type = -1;
            // The stored recall setting keeps the chosen recall type id as its first entry. If
            // that entry is null, empty or not a number, recall_type stays -1, so no type matches.
            if ((null != data[0][8]) && (0 != data[0][8].Length))
            {
                try
                {
                    // int.Parse throws on non-numeric text, and the empty catch keeps the -1
                    // sentinel.
                    recall_type = int.Parse(data[0][8][0]);
                }
                catch (System.Exception)
                {
                }
            }

            // Index 0 is reserved for "None", so recall type i is written at i + 1. Example: with
            // three types where the stored id matches the second, the list becomes "None",
            // "Type1", "*Type2", "Type3".
            int recallLen = recallTypes.Length + 1;
            data[0][8] = new string[recallLen];			
			bool found = false;
            for (int i = 0; i < recallTypes.Length; i++)
            {
                string @defString = "";
                if (recall_type == recallTypes[i].rtid)
                {
                    found = true;
                    @defString = "*";
                }
                data[0][8][i + 1] = ( @defString + ((object)recallTypes[i]).ToString());
            }

			// "None" takes the asterisk only when no recall type matched the stored id.
			data[0][8][0] = (found? "":"*") + "None";

			// do the same with the letter mod			
			found = false;
			int lm_type = -1;
			if ((null != data[0][29]) && (0 != data[0][29].Length))
			{
				// When parsing fails, TryParse sets lm_type to 0, not -1, so a non-numeric stored
				// value is compared as 0 against each letter index.
				int.TryParse(data[0][29][0], out lm_type);
			}
			// Same layout as the recall list: "Use Default" sits at index 0 and letter i sits at i
			// + 1, shown by its name field.
			data[0][29] = new string[lms.Length + 1];
            for (int i = 0; i < lms.Length; i++)
            {
                string @defString = "";
                if (lm_type == lms[i].index)
                {
                    found = true;
                    @defString = "*";
                }
                data[0][29][i + 1] = (@defString + (lms[i].name));
            }
			data[0][29][0] = (found? "":"*") + "Use Default";

            // do the same with the doctor.
            found = false;
            int doc_type = -1;
            if ((null != data[0][9]) && (0 != data[0][9].Length))
            {
                // As with the letter setting, an unparsable stored doctor id becomes 0 here.
                int.TryParse(data[0][9][0], out doc_type);
            }
            len = emps.Length + 1;
            data[0][9] = new string[len];            
			found = false;
            // Each entry starts as "" or "*", depending on whether empid matches the stored id,
            // and then has the employee's ToString text appended.
            for (int i = 0; i < emps.Length; i++)
            {
                data[0][9][i + 1] = ("");
                if (doc_type == emps[i].empid)
                {
                    found = true;
                    data[0][9][i + 1] = ("*");
                }
                data[0][9][i + 1] = (((string)(data[0][9][i + 1])) + ((object)emps[i]).ToString());
            }
            // If no doctor matched, "None" becomes the default.
            if (!found)
            {
                data[0][9][0] = "*None";
            }
            else
            {
                data[0][9][0] = ("None");
            }

            // do some init for the page settings.
            if (!(data[0][10].Length == 2))
            {
                len = 2;                
				string[] dataString = new string[len];                
                dataString[0] = "*No";
                dataString[1] = ("Yes");
                data[0][10] = dataString;
                
            }

            // do some init for the page settings.
            if (!(data[0][11].Length == 2))
            {
                len = 2;
                string[] dataString = new string[len];
                dataString[0] = "*No";
                dataString[1] = ("Yes");
                data[0][11] = dataString;
                
            }

            // do some init for the page settings.
            if (!(data[0][12].Length == 2))
            {
                len = 2;
                string[] dataString = new string[len];
                dataString[0] = "*No";
                dataString[1] = ("Yes");
                data[0][12] = dataString;
                
            }

            // The coverage list is replaced only when empty, and its built-in entries carry no
            // asterisk.
            if (data[0][13].Length == 0)
            {
                len = 3;
                string[] dataString = new string[len];
                dataString[0] = ("Primary");
                dataString[1] = ("Secondary");
                dataString[2] = ("Tertiary");
                data[0][13] = dataString;
                
            }

            if (!(data[0][14].Length == 2))
            {
                len = 2;
                string[] dataString = new string[len];
                dataString[0] = "*Front Only";                
                dataString[1] = ("Front and Back");
                data[0][14] = dataString;
                
            }

            // initialize the name check to the default vals set up on the array.
            if (data[0][16].Length == 0)
            {                
                // Two of the three built-in name-check entries carry the asterisk.
                string[] dataString = new string[3];
                dataString[0] = ("*Last Name");
                dataString[1] = ("*First Name");
				dataString[2] = ("Home Phone -OR- Cell Phone");
                data[0][16] = dataString;
                
            }
            

            if (!(data[0][17].Length == 2))
            {                
				data[0][17] = new string[2];
                data[0][17][0] = "*No";
                data[0][17][1] = ("Yes");
                
            }


            // initialize the capitalize name settings.
            if (!(data[0][19].Length == 3))
            {
				// Migrates an older two-entry list to three entries. If its second entry was
				// starred, "No" becomes the default. Otherwise the star goes to "Yes [All
				// Capitalized]". Example: a stored "Yes", "*No" becomes "Yes [All Capitalized]",
				// "Yes [Capitalize First Letter]", "*No". A list of any other length is treated as
				// not starred.
				bool previousSelectionIsAll = false;
                // we need to make sure that we're preserving the previous defaults.				
				if (data[0][19].Length == 2 && data[0][19][1].StartsWith("*"))
				{
					previousSelectionIsAll = true;
				}


				data[0][19] = new string[3];
                data[0][19][0] = ((!previousSelectionIsAll) ? "*" : "") + "Yes [All Capitalized]";
                data[0][19][1] = ("Yes [Capitalize First Letter]");
                data[0][19][2] = ((previousSelectionIsAll) ? "*" : "") + "No";
                
            }


            // initialize the keep drop setting.            
            if (!(data[0][21].Length == 2))
            {                
				data[0][21] = new string[2];
                data[0][21][0] = "*No";
                data[0][21][1] = ("Yes");
                
            }

            // initialize the hide ssn setting.            
            if (!(data[0][22].Length == 3))
            {             
				data[0][22] = new string[3];
                data[0][22][0] = "*No (full SSN)";
                data[0][22][1] = ("Partially Mask");
				data[0][22][2] = ("Fully Mask");
                
            }

            // initialize the require ssn setting.            
            if (!(data[0][23].Length == 2))
            {
                
				data[0][23] = new string[2];
                data[0][23][0] = "*No";
                data[0][23][1] = ("Yes");
                
            }

            // initialize the also_known_as field.
            if (!(data[0][24].Length == 3))
            {                
				data[0][24] = new string[3];
                data[0][24][0] = "*No";
                data[0][24][1] = ("Yes [All Capitalized]");
                data[0][24][2] = ("Yes [Capitalize First Letter]");
                
            }
            // Renames a stored third entry reading "No [Capitalize First Letter]" to "Yes
            // [Capitalize First Letter]" and keeps whatever comes before it. Example: "*No
            // [Capitalize First Letter]" becomes "*Yes [Capitalize First Letter]". The block above
            // guarantees three entries, so index 2 exists.
            int hold = data[0][24][2].IndexOf("No [Capitalize First Letter]");
            if ( hold != -1 )
                data[0][24][2] = ( data[0][24][2].Substring(0, hold) + "Yes [Capitalize First Letter]");

            

            // initialize the pt alerts field.
            if (!(data[0][25].Length == 2))
            {
                
				data[0][25] = new string[2];
                // "Add Date to Alerts" is the default here, not "No".
                data[0][25][0] = "*Add Date to Alerts";
                data[0][25][1] = ("No Date");
                
            }

            // initialize the pt status field.            
            if (!(data[0][31].Length == 2))
            {
                
				data[0][31] = new string[2];
                data[0][31][0] = "*No";
                data[0][31][1] = ("Yes");
                
            }


            // initialize frames file defaults
            data[1] = admin.readFramesPageDefaults();
            if (!(data[1][11].Length == 2))
            {
                data[1][11] = new string[] { "*No", "Yes" };                
            }

            // frames order filter
            if (data[1][14].Length == 0)
                data[1][14] = new string[] { "*14" };

            // contact/late order
            if (!(data[1][12].Length == 2))
            {
                data[1][12] = new string[] { "*No", "Yes" };                
            }

            // opto checks
            if (!(data[1][13].Length == 2))
            {
                // Opto checks default to "Yes", unlike the neighbouring settings.
                data[1][13] = new string[] { "No", "*Yes" };                
            }


            if (!(data[1][15].Length == 2))
            {
                data[1][15] = new string[] { "*No", "Yes" };                
            }

            if (!(data[1][16].Length == 2))
            {
                data[1][16] = new string[] { "*No", "Yes" };                
            }

            if (!(data[1][17].Length == 2))
            {
                data[1][17] = new string[] { "*No", "Yes" };                
            }

            if (!(data[1][18].Length == 2))
            {
                data[1][18] = new string[] { "*No", "Yes" };                
            }
            if (!(data[1][19].Length == 2))
            {
                data[1][19] = new string[] { "*No", "Yes" };                
            }
            if (!(data[1][20].Length == 2))
            {
                data[1][20] = new string[] { "*No", "Yes" };                
            }
            if (!(data[1][21].Length == 2))
            {
                data[1][21] = new string[] { "*No", "Yes" };                
            }
            if (!(data[1][22].Length == 2))
            {
                data[1][22] = new string[] { "*No", "Yes" };                
            }

            //GBI
            if (data[1][24].Length == 0)
                data[1][24] = new string[] { "Doctor Request", "Lab Error", "Warranty" };
            
            if (!(data[1][25].Length == 2))
            {
                data[1][25] = new string[] { "*No", "Yes" };                
            }
            if (!(data[1][27].Length == 2))
            {
                // This setting uses "Not Checked" and "Checked" wording instead of "No" and "Yes".
                data[1][27] = new string[] { "*Not Checked", "Checked" };                
            }
            //Adding Not received as as new property to frames page
            if (!(data[1][28].Length == 2))
            {
                // "Not received" defaults to "Yes".
                data[1][28] = new string[] { "*Yes", "No" };               
            }

            // initialize spec page defaults
            data[2] = admin.readSPDefaults();
            // Only slot 1 is tested. When it is empty, slots 2 to 4 are overwritten as well,
            // whatever they held.
            if (data[2][1].Length == 0)
            {                
				data[2][1] = new string[] { "CR-39", "Polycarbonate", "Glass", "Trivex", "Polarized", "Safety", "Tint", "Hi-Index:*1.54:1.67:1.71" };
                data[2][2] = new string[] { "Scratch Resistance", "UV Protection", "Anti-reflective", "Transitions", "Aspheric Design" };
                data[2][3] = new string[] { "Full-Time Wear", "Distance Only", "Intermediate Only", "Reading Only", "Computer Rx", "Occupational Rx", "Sunglasses" };
                data[2][4] = new string[] { "Single Vision", "Progressive", "Bifocal", "Trifocal" };
            }

            if (data[2][7].Length == 0)
            {                
                data[2][7] = new string[] { "*No", "Yes" };                
            }

            // In the Optometry version, the spec yes/no setting is flipped to default "Yes", but
            // only when its first entry contains "No". After the flip, index 0 is "*Yes" and index
            // 1 is "No".
            if (normeto.opti.utilities.CrystalGUI.currentVersion == normeto.opti.utilities.CrystalGUI.Version.Optometry)
            {
                if (data[2][7][0].Contains("No"))
                {
                    data[2][7][0] = "*Yes";
                    data[2][7][1] = "No";
                }
            }

            // Rebuilds the seven-entry period list and keeps any stored star by position. Example:
            // a stored "6 Months", "*1 Year" gives "*1 Year" at index 1 of the new list.
            if (!(data[2][5].Length == 7))
            {                
				string[] periods = new string[] { "6 Months", "1 Year", "18 Months", "2 Years", "2 Years 6 Months", "3 Years", "5 Years" };
                // preserve default
                if (data[2][5] != null)
                {
                    for (int i = 0; i < data[2][5].Length; i++)
                        if (data[2][5][i].StartsWith("*"))
                            periods[i] = "*" + periods[i];
                }
                data[2][5] = periods;
                
            }

            if (!(data[2][6].Length == 2))
            {                
				 data[2][6] = new string[] { "*No", "Yes" };				
            }

            // The next four settings are single starred numbers, each filled only when empty.
            if (data[2][8].Length == 0)            
                data[2][8] = new string[] { "*30" };            

            if (data[2][9].Length == 0)            
                data[2][9] = new string[] { "*175" };			            

            if (data[2][10].Length == 0)            
                data[2][10] = new string[] { "*280" };			            

            if (data[2][11].Length == 0)            
                data[2][11] = new string[] { "*175" };			            

            if (!(data[2][12].Length == 2))
            {                
                data[2][12] = new string[] { "*No", "Yes" };
                
            }

            // The list of spectacle Rx labels is filled only when empty, without a default.
            if (data[2][14].Length == 0)
            {                
				data[2][14] = new string[] { "Spectacle Rx 1", "Spectacle Rx 2", "Spectacle Rx 3", "PL Sun/CL" };
            }

            // initialize the CL page defaults.
            data[3] = admin.readCLDefaults();
            // Pads the CL settings to six slots. Existing slots are copied and the added ones are
            // left null.
            if (data[3].Length < 6)
            {
                string[][] tempData = new string[6][];                
                for (int i = 0; i < data[3].Length; i++)
                {
                    tempData[i] = data[3][i];
                }
                data[3] = tempData;
            }
			           
			// "show past rx" field.
			if (data[3][4].Length == 0)
			{
				
				data[3][4] = new string[] { "*Yes", "No" };				
			}

            // Slot 5 may be one of the null padding slots added above, hence the null test before
            // Length.
            if ((data[3][5] == null) || (0 == data[3][5].Length))
            {                
				data[3][5] = new string[] { "Contact Lens Rx 1", "Contact Lens Rx 2", "Contact Lens Rx 3" };
                
            }

            // initialize the CL order defaults.
            data[4] = admin.readCLOrderDefaults();
            if (0 == data[4][3].Length)
            {                
				data[4][3] = new string[] { "*No", "Yes" };				
            }

            if (0 == data[4][4].Length)
            {
                
				data[4][4] = new string[] { "*No", "Yes" };				
            }
            if (data[4][5].Length == 0)
            {
                
				// This CL order setting defaults to "Yes".
				data[4][5] = new string[] { "*Yes", "No" };				
            }
            if (data[4][6].Length == 0)
            {
                
				data[4][6] = new string[] { "*No", "Yes" };				
            }
            if (data[4][7].Length == 0)
            {                
				data[4][7] = new string[] { "*No", "Yes" };				
            }
            if (!(data[4][8].Length == 2))
            {
                
				data[4][8] = new string[] { "*No", "Yes" };				
            }


            if (data[4][9].Length == 0)
            {
                // A single starred numeric setting, 7.
                data[4][9] = new string[] { "*7" };
            }

            // init the CL pres defaults.
            data[5] = admin.readCLPresDefaults();
            // CL pres period list. Unlike the spec period list, a wrong-length stored list is
            // replaced with "1 Year" as default and its old star is not kept.
            if (!(data[5][3].Length == 7))
            {                
				data[5][3] = new string[] { "6 Months", "*1 Year", "18 Months", "2 Years", "2 Years 6 Months", "3 Years", "5 Years" };
            }

            if (!(data[5][4].Length == 2))
            {
                
				data[5][4] = new string[] { "*No", "Yes" };
            }
			
            // Billing defaults are stored as read, with no fallbacks.
            data[6] = admin.readBillingDefaults();
            
            marketCollection = admin.readMarketingDefaults();

            // init the HCFA page defaults
            data[8] = admin.readHCFADefaults();
            // HCFA defaults: two yes/no settings, each replaced only when empty.
            if (data[8][0].Length == 0)
            {                
				data[8][0] = new string[] { "*No", "Yes" };				
            }

            if (data[8][1].Length == 0)
            {                
				data[8][1] = new string[] { "*No", "Yes" };				
            }

            // init the inventory page defaults
            data[9] = admin.readInventoryDefaults();

            //drug rx defaults
            data[10] = admin.readDrugRXDefaults();
            // Pads the drug Rx settings to the length of page_values[10]. Unlike the CL padding,
            // the added slots are empty arrays, so later Length checks on them do not fail.
            // Example: one stored slot and three expected gives the original slot plus two empty
            // ones.
            if (data[10].Length < page_values[10].Length)
            {
                string[][] temp = new string[page_values[10].Length][];
                int i = 0;
                //preserve data
                for (; i < data[10].Length; i++)
                    temp[i] = data[10][i];
                //for anything else
                for (; i < page_values[10].Length; i++)
                    temp[i] = new string[0];

                data[10] = temp;
            }
            // The certification statement is the starred default only when nothing is stored.
            if (data[10][0].Length == 0)            
                data[10][0] = new string[] { "*Board Certified for treatment of Eye Disease" };            

            // see if the vsp is active.
			vspActive = admin.vspEnabled;
            
				// we need this to be set up properly.
            data[11] = admin.readVspFramesPageDefaults();
            // Replaces null VSP slots with empty arrays so the Length tests below can read them.
            for (int i = 0; i < data[11].Length; i++)
            {
                if (data[11][i] == null)
                    data[11][i] = new string[0];
            }

            // When both lists are empty and VSP is enabled, the refresh handler is called directly
            // with null arguments to fetch them. This depends on vspActive having been set just
            // above.
            if ((data[11][0].Length == 0) && (data[11][1].Length == 0))
                if( vspActive )
                    btnRefreshefinity_Click(null, null);


            // Style IDs are updated before the lens style and manufacturer filters are loaded.
            updateStyleIDs();
			loadLensStyleFilters();					

            
            // files defaults.
            data[12] = admin.readFilesDefaults();
            if (data[12][2].Length == 0)
            {
                // The files setting uses upper-case "NO" and "YES".
                data[12][2] = new string[] { "*NO", "YES" };
            }

            // exam defaults.
            data[13] = admin.readExamDefaults();
            // The braces belong to the inner if, so the built-in exam list is used only in the
            // Vision build, and only when fewer than two entries are stored. Each entry wraps a
            // label in <a>. Some also carry a <c> expression that refers to other entries by their
            // bracketed label.
            if (data[13][0].Length < 2)
                if (normeto.opti.utilities.CrystalGUI.isVision())
            {
                data[13][0] = new string[] { "<a>Spec Exam NP</a>", "<a>Spec Exam PP</a>", "<a>Spec/CL Exam NP</a>", "<a>Spec/CL Exam PP</a>", "<a>Medical Exam NP</a>", "<a>Medical Exam PP</a>", "<a>Total</a>", "<a>Frames</a>", "<a>% Sales</a><c>[Frames] * 100 / [Total]</c>", "<a>$Frames</a>", "<a>CL Total</a>", "<a>% CL</a><c>[Cont Lens] * 100 / [CL Total]</c>", "<a>Cont Lens</a><c>[CL Total]</c>", "<a>$Cont Lens</a><c>[CL Total]</c>" };
            }
			
			// unfortunately, we have to init some of the drug interaction stuff before the list view settings, due to scoping issues.			
			interactionsListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // Builds the interaction grid in code: two medication columns for the interacting
            // pair, plus severity. Column clicks go to the shared static sorter.
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader1.Text = "Medication";
            columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader1.Width = 300;
            columnHeader2.Text = "Medication";
            columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader2.Width = 300;
            columnHeader3.Text = "Severity";
            columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader3.Width = 90;
            System.Windows.Forms.ColumnHeader[] columnHeaders = new System.Windows.Forms.ColumnHeader[] {
                    columnHeader1,
                    columnHeader2,
                    columnHeader3};
            interactionsListView.Columns.AddRange(columnHeaders);
            interactionsListView.ForeColor = System.Drawing.Color.Black;
            interactionsListView.FullRowSelect = true;
            interactionsListView.GridLines = true;
            interactionsListView.MultiSelect = false;
            interactionsListView.UseCompatibleStateImageBehavior = false;
            interactionsListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(listView_ColumnClick);
            interactionsListView.View = System.Windows.Forms.View.Details;
            groupBox1.Controls.Add(interactionsListView);
            
            // Placed just below the tab control, using the tab control's location and height, and
            // hidden at first.
            interactionsListView.Location = new System.Drawing.Point(defaultsTabControl.Location.X, defaultsTabControl.Location.Y + defaultsTabControl.Height);
            
            interactionsListView.Visible = false;
            


            // The formulary, system medication and medication sig views share that same position.
            // Only the sig view is also wired to the column sorter here.
            groupBox1.Controls.Add(f9formularyListView);
            f9formularyListView.Location = new System.Drawing.Point(defaultsTabControl.Location.X, defaultsTabControl.Location.Y + defaultsTabControl.Height);
            
            groupBox1.Controls.Add(f9SysMedListView);
            f9SysMedListView.Location = new System.Drawing.Point(defaultsTabControl.Location.X, defaultsTabControl.Location.Y + defaultsTabControl.Height);
            
            f9MedSigListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(listView_ColumnClick);
            groupBox1.Controls.Add(f9MedSigListView);
            f9MedSigListView.Location = new System.Drawing.Point(defaultsTabControl.Location.X, defaultsTabControl.Location.Y + defaultsTabControl.Height);

            if (normeto.libs.NORMETOAdmin.DebugMode) normeto.opti.utilities.Logger.MessageBoxShow("finished init()");
        }
        /// <summary>
        /// Opens the interaction add/edit form. With a row selected, that row's Tag wrapper is
        /// passed for editing. With none, indexing SelectedItems throws
        /// ArgumentOutOfRangeException, which is caught, so wrap stays null and the form opens
        /// empty. updateDrugInteraction is handed to the form as its callback.
        /// </summary>
        private void interactionsListView_DoubleClick(object sender, System.EventArgs e)
        {
            normeto.libs.NORMETOListView theList = (normeto.libs.NORMETOListView) sender;
            normeto.libs.drugInteractionWrapper wrap = null;
            System.Windows.Forms.ListView.SelectedListViewItemCollection countCheck = theList.SelectedItems;
            try
            {
                wrap = (normeto.libs.drugInteractionWrapper)(countCheck[0].Tag);
            }
            catch (System.ArgumentOutOfRangeException)
            {
            }            
            new Callaren.adminPage_InteractionAdd( admin, new System.EventHandler(updateDrugInteraction), wrap).Show();
        }
        /// <summary>
        /// pop_up and ascend are static, so the last sorted column and direction are shared by
        /// every list view using this handler. A repeat click on the same column index flips the
        /// direction, and a click on a new column keeps it. Example: clicking column 2 twice sorts
        /// it one way, then the other.
        /// </summary>
        private static void listView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {			
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;			
			((normeto.libs.NORMETOListView)sender).ListViewItemSorter = new normeto.opti.utilities.ListViewItemComparer(pop_up, ascend);
        }

        /// <summary>
        /// When the Edit button is visible, a double-click just runs Edit. Otherwise, if Add is
        /// usable, the first column of the selected row is edited in a text pop-up. The text is
        /// written back only when the pop-up returns OK.
        /// </summary>
        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            if (btnEdit.Visible)
            {
                this.btnEdit_Click(null, null);
            }
            else if (btnAdd.Visible && btnAdd.Enabled)
            {
                
                int index = (listView1.SelectedIndices.Count > 0) ? listView1.SelectedIndices[0] : -1;
                if (index > -1)
                {
					normeto.libs.admin_pu popUp = normeto.libs.admin_pu.find_admin_pu(admin, "Update Text", "Default Text:", false, null, false, true, listView1.Items[index].SubItems[0].Text, true);
					if (popUp.DialogResult == System.Windows.Forms.DialogResult.OK)
						listView1.Items[index].SubItems[0].Text = popUp.textBox1.Text;                    
                    
                    
                }
            }

        }

        /// <summary>
        /// Delete runs the Remove handler, then reselects the same index so that the following item
        /// becomes selected. Example: with five items, deleting index 4 leaves four, so nothing is
        /// reselected.
        /// </summary>
        private void listView1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((listView1.SelectedIndices.Count > 0) && (e.KeyCode.Equals(System.Windows.Forms.Keys.Delete)) && (btnRemove.Enabled))
            {
                int selectedIndex = listView1.SelectedIndices[0];
                this.btnRemove_Click(null, null);
                listView1.Focus();
                if (listView1.Items.Count > selectedIndex)
                    listView1.SelectedIndices.Add(selectedIndex);
            }
        }        

        /// <summary>
        /// The billing code add and remove buttons are shown only while listView1 is visible.
        /// </summary>
        private void listView1_VisibleChanged(object sender, System.EventArgs e)
		{
			btnAddBillingCode.Visible = this.listView1.Visible;
			btnRemoveBillingCode.Visible = this.listView1.Visible;
			return;
		}

		/// <summary>
		/// Loads the download lists with ids 2 and 4 into the lens style and manufacturer filters.
		/// "(All)" is always inserted at index 0, even when a list is null or empty. DisplayMember
		/// "Name" applies to the list objects, and the "(All)" string shows as itself.
		/// </summary>
		private void loadLensStyleFilters()
		{
			NORMETO.VSP.DownloadCollection lensStyleList = admin.getList(2);
			
			if (lensStyleList != null && lensStyleList.Items.Count > 0)
			{
				this.comboLensStyle.Items.AddRange(lensStyleList.Items.ToArray());
			}

			this.comboLensStyle.DisplayMember = "Name";
			this.comboLensStyle.Items.Insert(0, "(All)");

			NORMETO.VSP.DownloadCollection manufacturerList = admin.getList(4);
			
			if (manufacturerList != null && manufacturerList.Items.Count > 0)
			{
				this.comboLensMater.Items.AddRange(manufacturerList.Items.ToArray());
			}

			this.comboLensMater.DisplayMember = "Name";
			this.comboLensMater.Items.Insert(0, "(All)");
			return;
		}
		/// <summary>
		/// num is -1 to move the selection up one place or 1 to move it down. The guards stop the
		/// first item moving up and the last moving down. Example: index 3 with num -1 is removed
		/// and reinserted at 2. The list box is used when visible, otherwise listView1, and any
		/// exception is swallowed.
		/// </summary>
		private void moveItem(int num)
		{
			try
			{
				// Sorting is switched off first, because a sorted list box would reorder the item
				// and undo the insert position.
				defaultsListBox.Sorted = false;
				if (defaultsListBox.Visible)
				{
					int comboIndex = defaultsListBox.SelectedIndex;
					if ((comboIndex != -1) && ((num != -1) || (comboIndex != 0)) && ((num != 1) || (comboIndex != (defaultsListBox.Items.Count - 1))))
					{
						object selectedItem = defaultsListBox.SelectedItem;
						defaultsListBox.Items.RemoveAt(comboIndex);
						defaultsListBox.Items.Insert(comboIndex + num, selectedItem);
						// Reselects the moved item, since RemoveAt cleared the selection.
						defaultsListBox.SelectedItem = selectedItem;
					}
				}
				else if (listView1.SelectedItems.Count != 0)
				{
					System.Windows.Forms.ListViewItem selectedItem = listView1.SelectedItems[0];
					int itemIndex = selectedItem.Index;
					if ((num != -1 || itemIndex != 0) && (num != 1 || itemIndex != listView1.Items.Count - 1))
					{
						listView1.Items.RemoveAt(itemIndex);
						listView1.Items.Insert(itemIndex + num, selectedItem);						
					}
				}
			}
			catch (System.Exception)
			{}
            return;
		}
    }
}
