/*
 * Part of the recPage record form. It loads audiology results that the NOAH system writes to a
 * watched file: impedance, speech, masking and reflex values go into record fields, and
 * tympanograms and session images are stored as record images. It mail-merges the current record,
 * or every dated record, into a Word or OpenOffice document. It also syncs the patient with
 * Allscripts and shows the returned CCR. Smaller helpers handle diagnosis-code menus,
 * device-format strings and marker fields. These methods share the form's acctid, fields array and
 * tabControl1, and the NOAH import also relies on the noahrunning, noahFids, noahTimer and
 * noahImportFile fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using normeto.word;
using System.Reflection;

using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.codesafe;
using normeto.audio.himsa;
using System.Linq;
using normeto.opti.medlineplus;
using System.Data.OleDb;
using normeto.opti.allscript;
using Callaren;
using NORMETO_Interface;
using Patient = normeto.libs.Patient;

namespace Insight3
{
	public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
	{
        /// <summary>
        /// Matches the watcher's event signature so the handler can be re-invoked on the UI thread
        /// through Control.Invoke.
        /// </summary>
        private delegate void SetNoahImportFile(object sender, FileSystemEventArgs e);

        //Import of results and images written by the NOAH audiology system
        private void noahImportFile_Changed(object sender, FileSystemEventArgs e)
        {
            // The re-invoke below passes the string "test" as sender so it gets past this guard
            // while the first call still holds noahrunning. Any other change event that arrives
            // during an import is dropped.
            if (noahrunning && (sender as string) != "test") return;
            try
            {
                // The finally block clears this flag. When marshalled, the inner call clears it
                // before the outer call returns.
                noahrunning = true;
                bool debug = IniSettings.GetIniValue<bool>(IniSettings.Settings.Debug_Noah, null, null);
                if (debug) CustomMessageBox.ShowBox("Debug Noah", "Noah File changed " + e.FullPath);
                // A change event disposes and clears any pending noahTimer. Errors from disposing
                // are ignored.
                if (noahTimer != null)
                {
                    try
                    {
                        noahTimer.Dispose();
                        noahTimer = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                // Watchers can fire for a file that has since been removed, so the method stops
                // quietly when nothing is there to read.
                if (!System.IO.File.Exists(e.FullPath)) return;
                // File reading and every control update below run on tabControl1's thread. The
                // call from the watcher thread waits for that pass to finish and then returns.
                if (tabControl1.InvokeRequired)
                {
                    SetNoahImportFile handler = new SetNoahImportFile(noahImportFile_Changed);
                    Invoke(handler, new object[] { "test", e });
                    return;
                }

                string text = System.IO.File.ReadAllText(e.FullPath);
                if (debug) CustomMessageBox.ShowBox("Debug Noah", "using file: " + e.FullPath);
                byte[][] images = null;
                // The export has two shapes. A serialized array of byte arrays is used directly as
                // the image list. Anything else is read as an AudioPatient, and each session
                // action with PublicData adds one image.
                if (text.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfBase64Binary"))
                {
                    if (debug) CustomMessageBox.ShowBox("Debug Noah", "Files has images...");
                    images = Utilities.Deserialize<byte[][]>(text, true);
                }
                else
                {
                    if (debug) CustomMessageBox.ShowBox("Debug Noah", "Files has patient data...");
                    AudioPatient audioPatient = Utilities.Deserialize<AudioPatient>(text, true);
                    List<byte[]> sessionImages = new List<byte[]>();
                    foreach (PatientSessionsSession session in audioPatient.Sessions)
                    {
                        foreach (PatientSessionsSessionAction action in session.Action)
                        {
                            if (action.PublicData != null) sessionImages.Add(normeto.libs.File.GetBytes(action.PublicData));
                        }
                    }
                    images = sessionImages.ToArray();
                }
                if (debug)
                {
                    if (images == null) CustomMessageBox.ShowBox("Debug Noah", "no images:");
                    else CustomMessageBox.ShowBox("Debug Noah", "number of images:" + images.Length.ToString());
                }

                // Without noahFids no fields or images are written, the source file is kept and
                // the watcher stays active.
                if (noahFids != null)
                {
                    if (debug) CustomMessageBox.ShowBox("Debug Noah", "Images set to " + noahFids);
                    //0 = images, 1 = tympanograms, 2-3 = impedance, 4-5 = speech, 6-9 = masking, 10-11 = reflexes
                    string[] fidSets = noahFids.Split(';');
                    // The impedance and audiogram data files are looked up in the same folder as
                    // the changed file.
                    string folder = Path.GetDirectoryName(e.FullPath);
                    Image firstTympanogram = null;
                    Image secondTympanogram = null;
                    int[] tympanogramFids = null;
                    // Tympanogram targets come from the second set. With no second set,
                    // tympanograms are never placed.
                    if (fidSets.Length > 1) tympanogramFids = Utilities.getIntsFromCSV(fidSets[1]);

                    // This order fixes the speech field layout: SRT, WRS, MCL, UCL for each data
                    // block.
                    AudioData.AudioTestType[] testTypes = new AudioData.AudioTestType[] { AudioData.AudioTestType.SRT, AudioData.AudioTestType.WRS, AudioData.AudioTestType.MCL, AudioData.AudioTestType.UCL };
                    // Sets are processed in index order, so the right-ear impedance (set 2) is
                    // seen before the left (set 3). A set whose index is past the end of fidSets
                    // is skipped; for example, five sets handle only sets 2 to 4.
                    for (int set = 2; set <= 11; set++)
                    {
                        if (fidSets.Length <= set) continue;

                        string dataFile;
                        // Sets 2 and 10 read the right impedance file and sets 3 and 11 the left.
                        // Sets 4 to 9 all read the same Audiogram file, named with acctid.
                        if (set == 2 || set == 10) dataFile = folder + "/RALNEDOR" + acctid.ToString() + ".ImpedanceRight";
                        else if (set == 3 || set == 11) dataFile = folder + "/RALNEDOR" + acctid.ToString() + ".ImpedanceLeft";
                        else dataFile = folder + "/RALNEDOR" + acctid.ToString() + ".Audiogram";
                        if (!System.IO.File.Exists(dataFile)) continue;

                        if (set == 2 || set == 3 || set == 10 || set == 11)
                        {
                            ImpedData imped = ImpedData.fromJSON(System.IO.File.ReadAllText(dataFile));
                            if (imped == null) continue;
                            int[] setFids = Utilities.getIntsFromCSV(fidSets[set]);
                            // Sets 2 and 3 fill volume, compliance, pressure and gradient. Sets 10
                            // and 11 fill ipsilateral then contralateral reflexes at 500, 1000 and
                            // 2000.
                            if (set < 10)
                            {
                                setFields(setFids, new string[] { imped.Volume, imped.Compliance, imped.Pressure, imped.Gradient });
                                if (imped.Points != null && imped.Points.Length != 0 && tympanogramFids != null && tympanogramFids.Length != 0)
                                {
                                    // With one tympanogram fid, both ears draw into the first
                                    // image, because the existing image is passed back in. With
                                    // two, the first ear processed goes to the first image and the
                                    // next to the second. A missing right file therefore puts the
                                    // left ear first.
                                    if (tympanogramFids.Length == 1 || firstTympanogram == null) firstTympanogram = ImpedData.getTypanogramImage(firstTympanogram, imped, set == 2);
                                    else secondTympanogram = ImpedData.getTypanogramImage(secondTympanogram, imped, set == 2);
                                }
                            }
                            else setFields(setFids, new string[] { imped.reflexI500, imped.reflexI1000, imped.reflexI2000, imped.reflexC500, imped.reflexC1000, imped.reflexC2000 });
                        }
                        else
                        {
                            AudioData audio = AudioData.fromJSON(System.IO.File.ReadAllText(dataFile));
                            if (audio == null) continue;
                            int[] setFids = Utilities.getIntsFromCSV(fidSets[set]);
                            if (set == 4 || set == 5)
                            {
                                bool right = set == 4;
                                // Speech values are the unmasked PTA, then for column 0 and then
                                // column 1, each of the two ear blocks across the four test types.
                                // That makes 1 + 2×2×4 = 17 values, mapped onto setFids by
                                // position.
                                var speechData = right ? new[] { audio.RSD, audio.RSR } : new[] { audio.LSD, audio.LSR };
                                List<string> speechValues = new List<string>();
                                speechValues.Add(audio.getPTA(right ? AudioData.Ear.Right : AudioData.Ear.Left, AudioData.Masking.Unmasked));
                                for (int column = 0; column < 2; column++)
                                {
                                    foreach (var data in speechData)
                                    {
                                        foreach (AudioData.AudioTestType testType in testTypes)
                                        {
                                            speechValues.Add(AudioData.getField(data, testType, column));
                                        }
                                    }
                                }
                                setFields(setFids, speechValues.ToArray());
                            }
                            else if (set == 6) setFields(setFids, audio.getMaskingFreq(AudioData.Ear.Right, AudioData.Masking.Unmasked));
                            else if (set == 7) setFields(setFids, audio.getMaskingFreq(AudioData.Ear.Left, AudioData.Masking.Unmasked));
                            else if (set == 8) setFields(setFids, audio.getMaskingFreq(AudioData.Ear.Right, AudioData.Masking.Masked));
                            else if (set == 9) setFields(setFids, audio.getMaskingFreq(AudioData.Ear.Left, AudioData.Masking.Masked));
                        }
                    }

                    // Tympanograms are stored only after all sets are read, so both ears can be
                    // combined first.
                    if (firstTympanogram != null) createImageSetFid(firstTympanogram, tympanogramFids[0], debug);
                    if (secondTympanogram != null) createImageSetFid(secondTympanogram, tympanogramFids[1], debug);

                    // This message appears even when fields were filled, because only the image
                    // list is checked.
                    if (images == null || images.Length == 0) CustomMessageBox.ShowBox("No Audiograms Found.", "None Found");
                    else
                    {
                        // Image i goes to the i-th fid from set 0. Images beyond that list get fid
                        // 0, so they are stored on the record but not placed in any box.
                        int[] imageFids = Utilities.getIntsFromCSV(fidSets[0]);
                        for (int i = 0; i < images.Length; i++)
                        {
                            Image image = Image.FromStream(new MemoryStream(images[i]));
                            if (image != null)
                            {
                                createImageSetFid(image, i < imageFids.Length ? imageFids[i] : 0, debug);
                            }
                        }
                    }
                    // Debug mode keeps the source file for inspection. The watcher is then
                    // switched off and released, so later writes are ignored until it is set up
                    // again.
                    if (!debug) System.IO.File.Delete(e.FullPath);
                    if (noahImportFile != null) noahImportFile.EnableRaisingEvents = false;
                    noahImportFile = null;
                }
            }
            catch (Exception err)
            {
                // Any failure stops the import at that point and is only logged. Fields already
                // written stay written.
                Logger.WriteError(err);
            }
            finally
            {
                noahrunning = false;
            }
        }

        /// <summary>
        /// Saves the image as a JPEG in the temp folder under rootDir, registers it as a
        /// medical-record image for acctid, and, when fid is non-zero, shows the stored copy in
        /// that picture box.
        /// </summary>
        private void createImageSetFid(Image im, int fid, bool debug = false)
        {
            if (!Directory.Exists(NORMETOAdmin.rootDir + "/temp")) Directory.CreateDirectory(NORMETOAdmin.rootDir + "/temp");
            // The name is built from acctid and imagecount. This method does not change
            // imagecount.
            string filename = NORMETOAdmin.rootDir + "/temp/noah" + acctid.ToString() + "imp" + imagecount.ToString() + ".jpg";
            if (debug) MessageBox.Show("creating image.. " + filename + " to " + fid.ToString());
            // The description is the current display date followed by " - Imported From NOAH".
            normeto.libs.File file = new normeto.libs.File(0, 0, acctid, 0, NORMETOAdmin.displayDate(DateTime.Now) + " - Imported From NOAH", "", DateTime.Now, string.Empty, 0, null);
            im.Save(filename);
            file.filename = filename;
            // The picture box below reads file.fid and file.table after this call.
            admin.createMedRecImage(file);
            // Fid 0 means the image is only stored, with no placement on the form.
            if (fid != 0)
            {
                CNIPictureBox pictureBox = getPBMedCompControl(fid);
                if (pictureBox != null)
                {
                    pictureBox.setImg(file.fid, file.table);
                    pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox.BackgroundImage = null;
                    AuditLog_RecordAction.AddWrapper wrapper = null;
                    // The box shows the image reloaded by its stored fid rather than the in-memory
                    // one. The audit wrapper is not used.
                    pictureBox.Image = getImage(file.fid, out wrapper);
                    pictureBox.Text = file.fid.ToString();
                    pictureBox.Focus();
                }
            }
        }

        private void rdxsavefile()
        {
        }

        /// <summary>
        /// Pairs fids and vals by index up to the shorter length. A zero fid leaves that value
        /// unused, so zeros in a CSV list act as gaps.
        /// </summary>
        private void setFields(int[] fids, string[] vals)
        {
            if (fids == null || vals == null) return;
            for (int i = 0; i < fids.Length && i < vals.Length; i++)
            {
                if (fids[i] != 0) setField(fids[i], 0, true, vals[i]);
            }
        }

        private void cm_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ContextMenuStrip menu = (ContextMenuStrip)sender;
            int page = 0;
            if (menu.Tag is int) page = (int)menu.Tag;
            // Item text must contain " : ". The code is the part before it; for example, "H52.1 :
            // Myopia" gives "H52.1". Without the separator IndexOf returns -1 and Substring
            // throws.
            string code = e.ClickedItem.Text.Substring(0, e.ClickedItem.Text.IndexOf(" : "));
            // The page comes from the menu's Tag when it is an int and is 0 otherwise. It is added
            // as "code~page".
            addDiagCode(code + "~" + page.ToString(), null);
        }

        /// <summary>
        /// Wraps the value in an element named by pattern, so ("1.25","Sphere") gives
        /// "&lt;Sphere&gt;1.25&lt;/Sphere&gt;". A null value gives an empty element pair, and no
        /// escaping is done.
        /// </summary>
        private string validateReichert(string value, string pattern)
        {
            if (value == null) value = "";
            return "<" + pattern + ">" + value + "</" + pattern + ">";
        }

        private DiagCode[] getDiagCodes(string search)
        {
            List<DiagCode> found = new List<DiagCode>();
            search = search.ToLower();
            // Matching is case-insensitive on code or description, follows dc order and stops at
            // 100 results. An empty search therefore returns the first 100 codes.
            for (int i = 0; i < dc.Length && found.Count < 100; i++)
            {
                if (dc[i].code.ToLower().Contains(search) || dc[i].diag.ToLower().Contains(search))
                {
                    found.Add(dc[i]);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Quotes every argument and joins them with spaces, replacing null or empty ones with
        /// missingval. For example, ["a","","b c"] with "NA" gives "a" "NA" "b c", each in double
        /// quotes.
        /// </summary>
        private string createArgsWithQuotes(string[] args, string missingval)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                if (i != 0) sb.Append(' ');
                sb.Append('"').Append(string.IsNullOrEmpty(args[i]) ? missingval : args[i]).Append('"');
            }
            return sb.ToString();
        }

        private string validateMarco(string val, string pattern)
        {
            if (pattern == null) pattern = "";
            // Checks run in a fixed order and the first match wins. A pattern containing both
            // "prism" and "base" is formatted as a prism amount.
            pattern = pattern.ToLower();
            if (pattern.Contains("axis"))
            {
                // Axis values go through the axis field formatter, using the current Round RX menu
                // state. An empty result becomes "000".
                val = MedComp.getFieldTypeData(MedComp.textFieldType.Axis, val, menuItemRoundRX.Checked);
                return string.IsNullOrEmpty(val) ? "000" : val;
            }
            if (pattern.Contains("sphere") || pattern.Contains("cylinder") || pattern.Contains("add") || pattern.Contains("prism"))
            {
                // These amounts always carry an explicit + or - sign. A '0' is inserted after the
                // sign only when amount is strictly between -1000 and 1000.
                if (string.IsNullOrEmpty(val)) return "+00.00";
                long amount = NORMETOAdmin.getMoneyValue(val);
                return (amount < 0 ? "-" : "+") + (amount > -1000 && amount < 1000 ? "0" : "") + NORMETOAdmin.displayMoney(Math.Abs(amount), false);
            }
            if (pattern.Contains("decimal"))
            {
                if (string.IsNullOrEmpty(val)) return "0.00";
                long amount = NORMETOAdmin.getMoneyValue(val);
                // Same as the lens amounts but with no plus sign, and empty input gives "0.00".
                return (amount < 0 ? "-" : "") + (amount > -1000 && amount < 1000 ? "0" : "") + NORMETOAdmin.displayMoney(Math.Abs(amount), false);
            }
            if (pattern.Contains("pd") && string.IsNullOrEmpty(val)) return "0";
            if (pattern.Contains("base"))
            {
                // Base direction must start with D, I, O or U, otherwise it becomes "I". Longer
                // values are cut to that first letter, so "Out" gives "O".
                if (string.IsNullOrEmpty(val) || (!val.StartsWith("D") && !val.StartsWith("I") && !val.StartsWith("O") && !val.StartsWith("U"))) return "I";
                if (val.Length > 1) return val.Substring(0, 1);
            }
            return val;
        }

        private void createDiagCode(object sender, System.EventArgs e)
        {
            // Sender must be a DiagCode or null. Null only refreshes the menus.
            DiagCode code = (DiagCode)sender;
            string[][] codes = getDiagCodesF9s();
            if (fields != null)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i].type != Field.FieldType.diagCode) continue;
                    // Every page is searched, so a diagnosis field shown on several tabs gets the
                    // same list on each. The list shown is the getDiagCodesF9s row chosen by the
                    // field's link_row.
                    for (int page = 0; page < tabControl1.TabPages.Count; page++)
                    {
                        Control control = findControl(fields[i].fid, page, null, null, null);
                        if (control != null)
                        {
                            CNILinkableTextBox textBox = (CNILinkableTextBox)control;
                            textBox.f9s = new string[][] { codes[fields[i].link_row] };
                        }
                    }
                }
            }
            // The new code is added only after the lookup lists are rebuilt.
            if (code != null) addDiagCode(code.Code, null);
        }

        private string getIniFileExec(string inival, string defaultdir, string defaultfile, string title, ref bool firsttime)
        {
            // A null single default file stays null, so the dialog then shows no filter.
            return getIniFileExec(inival, defaultdir, defaultfile == null ? null : new string[] { defaultfile }, title, ref firsttime);
        }

        private string getIniFileExec(string inival, string defaultdir, string[] defaultfile, string title, ref bool firsttime)
        {
            // A stored path is returned as is, with no dialog and no check that the file still
            // exists.
            string exec = IniSettings.GetIniValue<string>(null, inival, null);
            firsttime = false;
            if (string.IsNullOrEmpty(exec))
            {
                // firsttime is true whenever no path was stored, even if the user then cancels.
                firsttime = true;
                OpenFileDialog dialog = new OpenFileDialog();
                if (defaultfile != null)
                {
                    // Several default names are joined with commas. ["a.exe","b.exe"] gives the
                    // filter "Default File (a.exe,b.exe)|a.exe,b.exe".
                    string files = string.Join(",", defaultfile);
                    if (files.Length > 0) dialog.Filter = "Default File (" + files + ")|" + files;
                }
                dialog.FilterIndex = 1;
                dialog.Title = string.IsNullOrEmpty(title) ? "Browse for File" : title;
                if (!string.IsNullOrEmpty(defaultdir)) dialog.FileName = defaultdir;
                // A path is saved to the ini only when the user confirms and the file exists.
                // Otherwise the empty value is returned.
                if (dialog.ShowDialog() == DialogResult.OK && System.IO.File.Exists(dialog.FileName))
                {
                    exec = dialog.FileName;
                    IniSettings.SetIniValue(null, exec, inival, null, true);
                }
            }
            return exec;
        }

        private void switchDiag(object sender, System.EventArgs e)
        {
            // The parent menu's text is the diagnosis currently shown, and the item's Tag is the
            // replacement.
            MenuItem item = (MenuItem)sender;
            string parentText = ((MenuItem)item.Parent).Text;
            DiagCode code = (DiagCode)item.Tag;
            for (int i = 0; i < fields.Length; i++)
            {
                // Only primary diagnosis fields (link_row 0) on a valid default page are checked.
                // Each one whose box shows the parent text is switched, so duplicates all change.
                if (fields[i].type == Field.FieldType.diagCode && fields[i].link_row == 0)
                {
                    int page = fields[i].default_page;
                    if (page != -1 && page < tabControl1.TabCount)
                    {
                        NORMETOTextBox textBox = (NORMETOTextBox)findControl(fields[i].fid, page, null, null, null);
                        if (textBox != null && ((Control)textBox).Text.Equals(parentText))
                        {
                            setDaigCode(code, fields[i].link);
                        }
                    }
                }
            }
        }

        private void watchDicomFile_Changed(object sender, FileSystemEventArgs e)
        {
            // Only newly created files start the Import Dicom button command. Changes and renames
            // are ignored.
            if (e.ChangeType == WatcherChangeTypes.Created) runButtonCommands(new string[] { "", "CP", "Import Dicom" }, 0, null);
        }

        private CarePlan getCarePlan()
        {
            for (int page = 0; page < tabControl1.TabPages.Count; page++)
            {
                // Only controls sitting directly on a tab page are checked, not ones inside
                // containers. The first match in page order is returned.
                foreach (Control control in tabControl1.TabPages[page].Controls)
                {
                    if (control is CarePlan) return (CarePlan)control;
                }
            }
            return null;
        }

        private void viewReminder(object sender, System.EventArgs e)
        {
            if (sender is Reminder)
            {
                // Non-Reminder senders are ignored.
                new viewRem(admin, (Reminder)sender);
            }
        }

        private void clearField(int fid)
        {
            Control control = getMedCompControl(fid);
            if (control != null)
            {
                control.Text = "";
                // The link data is cleared as well as the text, so the field no longer points at
                // linked data.
                fieldLinkData(control, null);
            }
        }

        private string setXMLFlags(string val, string pattern)
        {
            // An empty value gives a self-closing element so the tag is still present.
            if (string.IsNullOrEmpty(val)) return "<" + pattern + " />";
            return CNIcomponent.makexml(val, pattern);
        }

        public string[][] getStrFromLionc(LOINC_Code[] codes)
        {
            string[][] result = new string[codes.Length][];
            for (int i = 0; i < codes.Length; i++)
            {
                // Each row is a code and description pair, in input order.
                result[i] = new string[] { codes[i].Code, codes[i].Description };
            }
            return result;
        }

        public MedLinePlus.language getPatLanguage()
        {
            string language = getFieldCode(-44);
            // Field -44 holds the language code. Only "spa", in any case, gives Spanish; every
            // other value gives English.
            return language.ToLower().Equals("spa") ? MedLinePlus.language.Spanish : MedLinePlus.language.English;
        }

        public void markEducation(object sender, System.EventArgs e)
        {
            // Sender must be a string[][] of documents. Once they are printed, marker field -62 is
            // set to "1".
            MedLinePlus.printDocs((string[][])sender);
            setField(-62, 0, false, "1");
        }

        public void markClinicalSummary(object sender, System.EventArgs e)
        {
            setField(-58, 0, false, "1");
        }

        public void markMedRecConcil(object sender, System.EventArgs e)
        {
            // Sets marker field -47 and then refreshes the medications, allergies and problems.
            setField(-47, 0, false, "1");
            refreshMedAllergyProblems(sender, e);
        }
        
        //Sending to Word Document - Using Mail Merge
        private void sendMSWord(object sender, System.EventArgs e)
        {
            bool alltabs = false;
            bool altonly = false;
            // The Alt+1 menu item merges every dated record and Alt+2 passes altonly. Any other
            // sender merges only the current record.
            if (sender != null && sender is MenuItem && ((MenuItem)sender).Shortcut == Shortcut.Alt1) alltabs = true;
            if (sender != null && sender is MenuItem && ((MenuItem)sender).Shortcut == Shortcut.Alt2) altonly = true;

            string docname = admin.getOfficeFilePrompt(false);
            if (string.IsNullOrEmpty(docname)) return;
            bool verifyportal = false;
            // A leading '*' on the chosen document asks for portal checks. A missing portal
            // username then needs confirmation, where the second button cancels, and the '*' is
            // stripped before use.
            if (docname.StartsWith("*"))
            {
                if (string.IsNullOrEmpty(pat.getValue(Patient.pfields.onlineUserName)))
                {
                    int val = CustomMessageBox.ShowBox("Missing Portal Info", "Portal Username is missing.  Continue?", new string[] { "Yes", "No" }, 2);
                    if (val == 2) return;
                }
                verifyportal = true;
                docname = docname.Substring(1);
            }
            // The header lists patient fields, then "MC Date" and "MC Doc", then medical-record
            // field names.
            List<string> fieldnames = new List<string>();
            Field[] pats = LinkedFields.getPatientFields();
            for (int j = 0; j < pats.Length; j++)
            {
                fieldnames.Add(pats[j].text);
            }
            fieldnames.Add("MC Date");
            fieldnames.Add("MC Doc");
            // fields is passed by ref, so this call may replace the form's field array before
            // values are read.
            string[][] rec = LinkedFields.getMedRecFields(admin, ref fields);
            for (int j = 0; j < rec.Length; j++)
            {
                fieldnames.Add(rec[j][0]);
            }

            List<AuditLog_RecordAction.AddWrapper> wrapperlist = null;
            
            string[][] values = null;
            if (!alltabs)
            {
                values = new string[1][];
                // A string sender is passed to getPatRecVals as its first flag.
                values[0] = getPatRecVals(sender is string, altonly, verifyportal, out wrapperlist);
                
            }
            else
            {
                List<string[]> all = new List<string[]>();

                for (int x = 0; x < mrCmbBx.Items.Count; x++)
                {
                    try
                    {
                        if (!mrCmbBx.Items[x].ToString().Contains("/")) continue; //audio comp
                        // Selecting each entry in turn lets its values be read. The combo is left
                        // on the last entry processed.
                        mrCmbBx.SelectedIndex = x;
                        if (oldRecTabPages == null || oldRecTabPages.Count == 0) continue; //optical tab
                        List<AuditLog_RecordAction.AddWrapper> list = null;
                        string[] vals = getPatRecVals(false, altonly, verifyportal, out list);
                        // A failing entry is logged and skipped, and the merge goes on with the
                        // rest.
                        ValneVo.AddRange(ref wrapperlist, list);
                        all.Add(vals);
                    }
                    catch (Exception err)
                    {
                        Logger.WriteError(err);
                    }

                }
                values = all.ToArray();
            }

            // OpenDocument files (.odt, .ott, matched by ending in any case) go to OpenOffice and
            // everything else to Word. The copy is audit-logged before export either way.
            if (docname.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || docname.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase))
            {
                //log it.
                AuditLog_RecordAction.convertAndAdd(wrapperlist, NORMETOAdmin.DataActionType.Copy, "Copying to OpenOffice via Mail Merge");
                new ExportToOpenOffice().sendToWord_mailMerge(docname, fieldnames.ToArray(), values, NORMETOAdmin.rootDir);
            }
            else
            {
                //log it.
                AuditLog_RecordAction.convertAndAdd(wrapperlist, NORMETOAdmin.DataActionType.Copy, "Copying to Word via Mail Merge");
                new ExportToWord().sendToWord_mailMerge(docname, fieldnames.ToArray(), values, NORMETOAdmin.rootDir);
            }
            
            // After the export the send is recorded in the user log, marked Multi for all-record
            // merges, and as a correspondence note.
            admin.addUserLog(33, 11, docname + (alltabs ? " - Multi" : ""), 2, acctid);
            Utilities3.addCorrespondanceNotes(new int[] { acctid }, "Sent " + docname);

        }

        //Send CCR to Allscripts to look up / save / update Patient
        //  - then parse the returned CCR for display/update
        private void runCCR(object sender, System.EventArgs e)
        {
            
            // Index 4 is the license ID. Without it nothing is sent. Indices 0 to 3 configure the
            // web service client.
            string[] allscriptsSettings = admin.readAllScriptPaid();
            if (allscriptsSettings[4].Equals(""))
            {
                MessageBox.Show("You must be registered for E-Prescribing through GarteLix for this functionality. [Admin->E-Prescribe]");
                return;
            }

                ASWebServices allscript = new ASWebServices(NORMETOAdmin.rootDir,
                                                    allscriptsSettings[1],
                                                    allscriptsSettings[2],
                                                    allscriptsSettings[0],
                                                    allscriptsSettings[3],
                                                    NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[0]),
                                                    NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[1]),
                                                    NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[2]));


                // The patient is looked up by MRN, using acctid as the value.
                PatientID pid = new PatientID();
                pid.LicenseID = allscriptsSettings[4];
                pid.Type = PatientIDType.MRN;
                pid.Value = acctid.ToString();

                resultsPat rptmp = allscript.getPatientObj(pid);

                //first check to see if patient exists
                if (!rptmp.pass)
                {
                    AuditLog_RecordAction.AddWrapper premedcomp = null;
                    //CNI doesn't exisit in their system, save it.
                    results result = allscript.savePatient(admin.convertNORMETOPatientToASPatient(getPat(out premedcomp), allscriptsSettings[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                    // A failed save is reported but the lookup below still runs, so the null check
                    // after it decides whether to stop.
                    if (!result.pass)
                    {
                        MessageBox.Show("Unable to load Patient." + result.text);
                    }
                //saving patient will have the patient's id in the CCR, so need the id from getPatientObj
                    rptmp = allscript.getPatientObj(pid);
                }
                else
                {
                    //update patient
                    AuditLog_RecordAction.AddWrapper premedcomp = null;
                    results result = allscript.updatePatientResults(rptmp.p, admin.convertNORMETOPatientToASPatient(getPat(out premedcomp), allscriptsSettings[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                    // The patient is fetched again only after a successful update. On failure the
                    // earlier lookup result is kept and its CCR is still shown.
                    if (result.pass)
                    {
                        rptmp = allscript.getPatientObj(pid);
                    }
                    else CustomMessageBox.ShowBox("Error updating Patient", result.text);
                }

                if (rptmp.p == null)
                {
                    MessageBox.Show("Error retrieving Patient. If error is due to multiple Patients, then merge to fix.\r\n" + rptmp.text);
                    return;
                }

                string ccr = rptmp.p.CCR;
                if (ccr == null || string.Empty.Equals(ccr))
                {
                    MessageBox.Show("Invalid CCR");
                    return;
                }
                // The CCR dialog is modal. Drug allergies and the drug list are refreshed only
                // after it closes.
                recPage_Doc_Browser browser = new recPage_Doc_Browser(acctid, admin);
                browser.loadCCR(ccr, null, null);
                browser.BringToFront();
                browser.ShowDialog();


                this.updateDrugAllergy(this, null);
                this.updateDrugList(this, null);
        }
    }
}
