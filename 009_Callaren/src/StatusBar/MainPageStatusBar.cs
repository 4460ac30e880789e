/*
 * A Windows Forms status bar that shows a status message on the left and the logged-in user on the
 * right. When refreshFromHl7PromptBundle receives a non-null bundle, it adds a group of HIE data
 * completion controls: demographics and MR lights that blink red, a count of patients not
 * verified, and a help button. Controls are built once, kept in lists, and laid out by
 * addControls. A full rebuild clears Controls and re-adds from the lists; otherwise addControls
 * only moves the controls already present. Refreshes, repaints and layout share the inherited
 * lockObj, and most control work is marshalled to the UI thread with UIHelper.UIThreadInvokeSync.
 * init must run before any layout, because addControls dereferences statusLbl.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Callaren.StatusBar
{
    /// <summary>
    /// Creates its controls on demand rather than in the constructor. Each control is built in two
    /// UI-thread calls: one to construct it and one to style it.
    /// </summary>
    public class MainPageStatusBar : NORMETOStatusBar, normeto.libs.IMainPageStatusBar
    {
        /// <summary>
        /// Layout constants shared by all instances. Header labels sit at y 5, sub labels at y 7
        /// and the 20x20 buttons at y 3, so the three kinds of control sit at different heights
        /// within the same row.
        /// </summary>
        private static float mainFontSize = 12;
        private static string labelFont = "Arial";
        private static float headerLabelFontSize = 8f;
        private static FontStyle headerLabelFontStyle = FontStyle.Bold;
        private static float subLabelFontSize = 7f;
        private static FontStyle subLabelFontStyle = FontStyle.Regular;
        private static int headerLabelLocY = 5;
        private static Color labelBackColor = Color.LightSteelBlue;
        private static int subLabelLocY = 7;
        private static Color statusBtnDefaultColor = Color.DarkGreen;
        private static int controlLocYStatusBtn = 3;

        /// <summary>
        /// Controls packed from the left edge; initControls puts only statusLbl here.
        /// </summary>
        private List<Control> mainLeftCtrlList;
        private Label statusLbl;
        /// <summary>
        /// Every control that can appear on the right, including userLbl and the whole HIE group.
        /// addRightControls uses it to pick these out of Controls when it only repositions.
        /// </summary>
        private List<Control> mainRightCtrlList;
        /// <summary>
        /// Bundle from the latest refresh, possibly null; the click handlers of both lights pass it
        /// to HL7PromptForm.init.
        /// </summary>
        private normeto.libs.HL7PromptBundle hl7PromptBundle;
        /// <summary>
        /// Null until a bundle is seen, and set back to null when a null bundle arrives. The next
        /// allVerified result is compared with it to detect a change into the all-verified state.
        /// </summary>
        private bool? lastAllPatsVerified;
        /// <summary>
        /// Previous missing counts; a light starts blinking only when its count rises from below 1
        /// to above 0, and stops only on the reverse.
        /// </summary>
        private int? lastNumOfPatsWithDemogMissing;
        private int? lastNumOfPatsWithMedRecDataMissing;
        /// <summary>
        /// True while the HIE group is part of the layout; each flip makes
        /// refreshFromHl7PromptBundle2 request a full rebuild.
        /// </summary>
        private bool showHieDataCompletionCtrls;
        /// <summary>
        /// HIE group in left-to-right screen order; it stays empty until the first non-null bundle
        /// calls initHieDataCompletionControls.
        /// </summary>
        private List<Control> hieDataCompletionCtrlList;
        private Label hieDataCompletionLbl;
        private Label demogStatusLbl;
        private Button demogStatusLightBtn;
        private System.Timers.Timer demogStatusLightBlinkTimer;
        private Label mrStatusLbl;
        private Button mrStatusLightBtn;
        private System.Timers.Timer mrStatusLightBlinkTimer;
        private Label patientsNotVerifiedLbl;
        private Label patientsNotVerifiedNumberLbl;
        private Button helpBtn;
        /// <summary>
        /// Right-side controls that are shown whether or not a bundle exists; here it holds only
        /// userLbl.
        /// </summary>
        private List<Control> rightCtrlList;
        private Label userLbl;

        public MainPageStatusBar()
        {
        }

        /// <summary>
        /// Builds statusLbl and userLbl, then does a full rebuild (clearControls true) so both are
        /// added to Controls and placed.
        /// </summary>
        public void init()
        {
            initControls();
            addControls(true);
        }

        /// <summary>
        /// Before init runs, statusLbl is null; the empty catch swallows the resulting exception,
        /// so the call then does nothing.
        /// </summary>
        public void setStatusLabelText(string text)
        {
            try
            {
                statusLbl.Text = text;
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// lastCtrlTemp is captured by the anonymous delegates, so assigning it between the two
        /// invokes makes the styling block act on the label just created.
        /// </summary>
        private void initControls()
        {
            lock (lockObj)
            {
                Control lastCtrlTemp = null;

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    statusLbl = new Label();
                }));

                // UIThreadInvokeSync has finished by this point, so statusLbl already holds the
                // new label.
                lastCtrlTemp = statusLbl;

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    // X of 0 is provisional; addLeftControls sets the real X and keeps this Y.
                    lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.headerLabelLocY);
                    lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, MainPageStatusBar.mainFontSize, MainPageStatusBar.headerLabelFontStyle, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    lastCtrlTemp.BackColor = MainPageStatusBar.labelBackColor;
                    lastCtrlTemp.AutoSize = true;
                }));

                // statusLbl is the only entry of mainLeftCtrlList.
                ValneVo.Add(ref mainLeftCtrlList, lastCtrlTemp);

                //userLbl
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    userLbl = new Label();
                }));

                lastCtrlTemp = userLbl;

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.headerLabelLocY);
                    lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, MainPageStatusBar.mainFontSize, MainPageStatusBar.headerLabelFontStyle, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    lastCtrlTemp.BackColor = MainPageStatusBar.labelBackColor;
                    lastCtrlTemp.AutoSize = true;
                }));

                // userLbl goes into both lists. rightCtrlList decides that it is added on a full
                // rebuild, and mainRightCtrlList lets it be found when controls are only
                // repositioned.
                ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
                ValneVo.Add(ref rightCtrlList, lastCtrlTemp);
            }
        }

        /// <summary>
        /// Builds the HIE group once, in left-to-right order: header, Demographics label and light,
        /// MR label and light, Patients Not Verified label and count, help button. Each control
        /// goes into mainRightCtrlList and hieDataCompletionCtrlList. The order of the latter is
        /// the screen order, because addRightControls puts the last item of its list furthest
        /// right. It takes no lock itself; its only caller, refreshFromHl7PromptBundle2, already
        /// holds lockObj.
        /// </summary>
        private void initHieDataCompletionControls()
        {
            Control lastCtrlTemp = null;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                hieDataCompletionLbl = new Label();
            }));

            lastCtrlTemp = hieDataCompletionLbl;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.headerLabelLocY);
                lastCtrlTemp.Text = "HIE Data Completion:";
                // The header uses headerLabelFontSize (8pt), smaller than the 12pt mainFontSize of
                // statusLbl and userLbl.
                lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, MainPageStatusBar.headerLabelFontSize, MainPageStatusBar.headerLabelFontStyle, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lastCtrlTemp.BackColor = MainPageStatusBar.labelBackColor;
                lastCtrlTemp.AutoSize = true;
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);

            //demogStatusLabel
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                demogStatusLbl = new Label();
            }));

            lastCtrlTemp = demogStatusLbl;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.subLabelLocY);
                lastCtrlTemp.Text = "Demographics:";
                lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, MainPageStatusBar.subLabelFontSize, MainPageStatusBar.subLabelFontStyle, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lastCtrlTemp.BackColor = MainPageStatusBar.labelBackColor;
                lastCtrlTemp.AutoSize = true;
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);

            //demogStatusLightButton
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                demogStatusLightBtn = new Button();
            }));

            lastCtrlTemp = demogStatusLightBtn;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.controlLocYStatusBtn);
                lastCtrlTemp.Size = new System.Drawing.Size(20, 20);
                lastCtrlTemp.BackColor = MainPageStatusBar.statusBtnDefaultColor;
                // The click handler is attached inside the UI-thread styling block, together with
                // the colour and size.
                lastCtrlTemp.Click += new System.EventHandler(this.demogStatusLightBtn_Click);
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);
            // Each light has its own one-second timer, created stopped. System.Timers.Timer raises
            // Elapsed on a thread-pool thread, which is why the tick handler marshals its colour
            // change to the UI thread.
            demogStatusLightBlinkTimer = new System.Timers.Timer(1000);
            demogStatusLightBlinkTimer.Elapsed += new System.Timers.ElapsedEventHandler(demogStatusLightBlinkTimer_Elapsed);

            //mrStatusLabel
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                mrStatusLbl = new Label();
            }));

            lastCtrlTemp = mrStatusLbl;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.subLabelLocY);
                lastCtrlTemp.Text = "MR:";
                lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, MainPageStatusBar.subLabelFontSize, MainPageStatusBar.subLabelFontStyle, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lastCtrlTemp.BackColor = MainPageStatusBar.labelBackColor;
                lastCtrlTemp.AutoSize = true;
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);

            //mrStatusLightButton
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                mrStatusLightBtn = new Button();
            }));

            lastCtrlTemp = mrStatusLightBtn;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.controlLocYStatusBtn);
                lastCtrlTemp.Size = new System.Drawing.Size(20, 20);
                lastCtrlTemp.BackColor = MainPageStatusBar.statusBtnDefaultColor;
                lastCtrlTemp.Click += new System.EventHandler(this.mrStatusLightBtn_Click);
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);
            mrStatusLightBlinkTimer = new System.Timers.Timer(1000);
            mrStatusLightBlinkTimer.Elapsed += new System.Timers.ElapsedEventHandler(mrStatusLightBlinkTimer_Elapsed);

            //patientsNotVerifiedLabel
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                patientsNotVerifiedLbl = new Label();
            }));

            lastCtrlTemp = patientsNotVerifiedLbl;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.subLabelLocY);
                lastCtrlTemp.Text = "Patients Not Verified:";
                lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, MainPageStatusBar.subLabelFontSize, MainPageStatusBar.subLabelFontStyle, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lastCtrlTemp.BackColor = MainPageStatusBar.labelBackColor;
                lastCtrlTemp.AutoSize = true;
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                patientsNotVerifiedNumberLbl = new Label();
            }));

            lastCtrlTemp = patientsNotVerifiedNumberLbl;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.subLabelLocY);
                // Starts as "0" in dark green; refreshFromHl7PromptBundle2 later shows the
                // unverified count in dark red, or resets to this.
                lastCtrlTemp.Text = "0";
                lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, MainPageStatusBar.subLabelFontSize, MainPageStatusBar.subLabelFontStyle, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lastCtrlTemp.ForeColor = Color.DarkGreen;
                lastCtrlTemp.BackColor = MainPageStatusBar.labelBackColor;
                lastCtrlTemp.AutoSize = true;
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);
            
            //helpButton
            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                helpBtn = new Button();
            }));

            lastCtrlTemp = helpBtn;

            UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
            {
                lastCtrlTemp.Location = new System.Drawing.Point(0, MainPageStatusBar.controlLocYStatusBtn);
                lastCtrlTemp.Size = new System.Drawing.Size(20, 20);
                lastCtrlTemp.Text = "?";
                // The help button uses its own 10pt bold font instead of the shared label
                // constants.
                lastCtrlTemp.Font = new System.Drawing.Font(MainPageStatusBar.labelFont, 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                lastCtrlTemp.ForeColor = Color.White;
                lastCtrlTemp.BackColor = Color.DarkBlue;
                lastCtrlTemp.Click += new System.EventHandler(this.helpBtn_Click);
            }));

            ValneVo.Add(ref mainRightCtrlList, lastCtrlTemp);
            ValneVo.Add(ref hieDataCompletionCtrlList, lastCtrlTemp);
        }

        /// <summary>
        /// With clearControls true, it empties Controls and re-adds the chosen controls from the
        /// lists, so HIE controls appear or disappear. With false, it only moves controls already
        /// in Controls. C# locks are re-entrant on the same thread, so the call from
        /// this_DrawItem2, which already holds lockObj, does not block.
        /// </summary>
        private void addControls(bool clearControls)
        {
            lock (lockObj)
            {
                if (clearControls)
                {
                    UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                    {
                        Controls.Clear();
                    }));
                }

                addLeftControls(clearControls);
                addRightControls(clearControls);

                // statusLbl is autosized and can stretch under the right-hand group; sending it to
                // the back keeps those controls drawn over it.
                statusLbl.SendToBack();
            }
        }

        /// <summary>
        /// Places controls from x 0 rightwards, walking body from its last item to its first and
        /// adding each width to the running X. For example, with widths 300 and 40, the controls
        /// land at x 0 and 300.
        /// </summary>
        private void addLeftControls(bool clearControls)
        {
            List<Control> body = null;

            if (clearControls)
                ValneVo.AddRange(ref body, mainLeftCtrlList);
            else
            {
                // The rebuild loop below adds controls in reverse list order. Scanning Controls
                // from the highest index down undoes that, so body keeps the list's original
                // order.
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    if (!ValneVo.ContainsReference(mainLeftCtrlList, Controls[i]))
                        continue;

                    ValneVo.Add(ref body, Controls[i]);
                }
            }

            // Nothing is placed when body stayed null or empty.
            if (!ValneVo.NotNullOrEmpty(body))
                return;

            int ctrlLocationX = 0;

            for (int i = body.Count - 1; i >= 0; i--)
            {
                Control ctrl = body[i];

                if (clearControls)
                {
                    UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                    {
                        Controls.Add(ctrl);
                    }));
                }

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    // Only X changes; Y keeps the offset set in initControls.
                    ctrl.Location = new System.Drawing.Point(ctrlLocationX, ctrl.Location.Y);
                }));

                // The width is read after the control is added, so each following control starts
                // where this one ends.
                ctrlLocationX += ctrl.Size.Width;
            }
        }

        /// <summary>
        /// body holds the HIE group (only while it is shown) followed by rightCtrlList, and is
        /// placed from right to left. For example, with Bounds.Width 800, userLbl 150 wide lands at
        /// x 650. The help button 20 wide then lands at 630, and a count label 10 wide at 620.
        /// </summary>
        private void addRightControls(bool clearControls)
        {
            List<Control> body = null;

            if (clearControls)
            {
                if (showHieDataCompletionCtrls)
                    ValneVo.AddRange(ref body, hieDataCompletionCtrlList);

                ValneVo.AddRange(ref body, rightCtrlList);
            }
            else
            {
                // On a reposition, only right-side controls actually in Controls are taken. HIE
                // controls removed by an earlier full rebuild are therefore not positioned.
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    if (!ValneVo.ContainsReference(mainRightCtrlList, Controls[i]))
                        continue;

                    ValneVo.Add(ref body, Controls[i]);
                }
            }

            if (!ValneVo.NotNullOrEmpty(body))
                return;

            for (int i = body.Count - 1; i >= 0; i--)
            {
                Control ctrl = body[i];
                int ctrlLocationX = 0;

                if (clearControls)
                {
                    UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                    {
                        Controls.Add(ctrl);
                    }));
                }

                // The loop runs downwards, so body[i + 1] was moved in the previous pass and its X
                // is already current.
                if (i == body.Count - 1)
                    ctrlLocationX = Bounds.Width - ctrl.Size.Width;
                else
                    ctrlLocationX = body[i + 1].Location.X - ctrl.Size.Width;

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    ctrl.Location = new System.Drawing.Point(ctrlLocationX, ctrl.Location.Y);
                }));
            }
        }

        /// <summary>
        /// Public entry point for each new bundle or null. The state update runs under the lock,
        /// then addControls runs after that lock is released. It does a full rebuild when the HIE
        /// group appears or disappears, and a reposition when only the count label's width changed.
        /// </summary>
        public void refreshFromHl7PromptBundle(normeto.libs.HL7PromptBundle hl7PromptBundle)
        {
            bool ctrlChanged = false;
            bool shouldClear = false;

            refreshFromHl7PromptBundle2(hl7PromptBundle, out ctrlChanged, out shouldClear);

            if (ctrlChanged || shouldClear)
                addControls(shouldClear);
        }

        /// <summary>
        /// ctrlChanged reports that the count label changed width; shouldClearCtrls reports that
        /// showHieDataCompletionCtrls flipped. Both start false, so a call that changes nothing
        /// leads to no layout.
        /// </summary>
        private void refreshFromHl7PromptBundle2(normeto.libs.HL7PromptBundle hl7PromptBundle, out bool ctrlChanged, out bool shouldClearCtrls)
        {
            ctrlChanged = false;
            shouldClearCtrls = false;

            lock (lockObj)
            {
                int patsNotVerifiedCount = 0;
                this.hl7PromptBundle = hl7PromptBundle;

                if (this.hl7PromptBundle != null)
                {
                    // Only the first non-null bundle builds the HIE controls; later bundles reuse
                    // them.
                    if (!ValneVo.NotNullOrEmpty(hieDataCompletionCtrlList))
                        initHieDataCompletionControls();

                    if (!showHieDataCompletionCtrls)
                    {
                        shouldClearCtrls = true;
                        showHieDataCompletionCtrls = true;
                    }

                    // Besides the flag, allVerified writes the unverified patient count into
                    // patsNotVerifiedCount, which sets the count label below.
                    bool allVerified = this.hl7PromptBundle.allVerified(out patsNotVerifiedCount);

                    // && binds tighter than ||, so this runs on the first bundle after a null, or
                    // when the result changes from false to true. For example, last false and now
                    // true stops both lights and zeroes the counts; last true and now true does
                    // nothing.
                    if (!lastAllPatsVerified.HasValue || !lastAllPatsVerified.Value.Equals(allVerified) && allVerified)
                    {
                        demogStatusLightStopBlinking();
                        mrStatusLightStopBlinking();

                        // Zeroing the last counts makes the checks below treat any later count
                        // above 0 as a fresh rise. For example, last 0 and now 3 starts blinking.
                        lastNumOfPatsWithDemogMissing = 0;
                        lastNumOfPatsWithMedRecDataMissing = 0;
                    }

                    lastAllPatsVerified = allVerified;

                    // While every patient is verified, the missing counts are not queried and the
                    // lights stay as set above.
                    if (!allVerified)
                    {
                        int numOfPatsWithDemogMissing = hl7PromptBundle.getNumberOfPatsWithDemographicsMissing();

                        // Only a changed count can start or stop the light. For example, 2 to 5
                        // leaves it blinking, 0 to 3 starts it, and 3 to 0 stops it and restores
                        // green.
                        if (!lastNumOfPatsWithDemogMissing.HasValue || !lastNumOfPatsWithDemogMissing.Value.Equals(numOfPatsWithDemogMissing))
                        {
                            if ((!lastNumOfPatsWithDemogMissing.HasValue || lastNumOfPatsWithDemogMissing.Value < 1) && numOfPatsWithDemogMissing > 0)
                                demogStatusLightStartBlinking();
                            else if (lastNumOfPatsWithDemogMissing.HasValue && lastNumOfPatsWithDemogMissing.Value > 0 && numOfPatsWithDemogMissing < 1)
                                demogStatusLightStopBlinking();
                        }

                        lastNumOfPatsWithDemogMissing = numOfPatsWithDemogMissing;

                        int numOfPatsWithMedRecDataMissing = hl7PromptBundle.getNumberOfPatsWithMedRecDataMissing();

                        if (!lastNumOfPatsWithMedRecDataMissing.HasValue || !lastNumOfPatsWithMedRecDataMissing.Value.Equals(numOfPatsWithMedRecDataMissing))
                        {
                            if ((!lastNumOfPatsWithMedRecDataMissing.HasValue || lastNumOfPatsWithMedRecDataMissing.Value < 1) && numOfPatsWithMedRecDataMissing > 0)
                                mrStatusLightStartBlinking();
                            else if (lastNumOfPatsWithMedRecDataMissing.HasValue && lastNumOfPatsWithMedRecDataMissing.Value > 0 && numOfPatsWithMedRecDataMissing < 1)
                                mrStatusLightStopBlinking();
                        }

                        lastNumOfPatsWithMedRecDataMissing = numOfPatsWithMedRecDataMissing;
                    }
                }
                else
                {
                    // Forgetting the verification state sends the next non-null bundle through the
                    // first-bundle branch above again.
                    lastAllPatsVerified = null;

                    if (showHieDataCompletionCtrls)
                    {
                        shouldClearCtrls = true;
                        showHieDataCompletionCtrls = false;
                    }
                }

                // The count label is updated only while the group is shown. When the bundle is
                // null, patsNotVerifiedCount stays 0, but the group is then hidden.
                if(showHieDataCompletionCtrls)
                {
                    int oldWidth = 0;

                    UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                    {
                        // The width is read before the text changes, so the comparison below can
                        // detect a resize.
                        oldWidth = patientsNotVerifiedNumberLbl.Size.Width;
                    }));

                    if (patsNotVerifiedCount > 0)
                    {
                        UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                        {
                            patientsNotVerifiedNumberLbl.Text = patsNotVerifiedCount.ToString();
                            patientsNotVerifiedNumberLbl.ForeColor = Color.DarkRed;
                        }));
                    }
                    else
                    {
                        UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                        {
                            patientsNotVerifiedNumberLbl.Text = "0";
                            patientsNotVerifiedNumberLbl.ForeColor = Color.DarkGreen;
                        }));
                    }

                    // The label has AutoSize on, so a text change such as "9" to "12" can change
                    // its width and shift everything to its left; that case requests a reposition.
                    if (!patientsNotVerifiedNumberLbl.Size.Width.Equals(oldWidth))
                        ctrlChanged = true;
                }
            }
        }

        /// <summary>
        /// Repaint hook: it fills the background and border and detects a change in bar width. It
        /// also refreshes the user label text and then repositions controls. shouldClearCtrls is
        /// never set here, so a repaint never rebuilds.
        /// </summary>
        protected override void this_DrawItem2(object sender, StatusBarDrawItemEventArgs sbdevent)
        {
            RensaFen.IsControlDesignerHosted(this, true);

            bool ctrlChanged = false;
            bool shouldClearCtrls = false;

            lock (lockObj)
            {
                base.this_DrawItem2(sender, sbdevent);

                Graphics g = sbdevent.Graphics;

                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    g.FillRectangle(Brushes.LightSteelBlue, sbdevent.Bounds);
                    g.DrawRectangle(Pens.Black, sbdevent.Bounds);

                    // lastBoundX comes from the base class. The Controls.Count check skips layout
                    // before any control has been added.
                    ctrlChanged = (lastBoundX.HasValue && !lastBoundX.Value.Equals(sbdevent.Bounds.Width) && Controls.Count > 0);
                }));

                // The user label is updated only outside design mode, and only when
                // NORMETOAdmin.Admin exists with a non-zero security access.
                if (!RensaFen.DesignMode() && NORMETOAdmin.Admin != null && NORMETOAdmin.Admin.getSecurityAccess() != 0)
                {
                    string oldText = null;

                    UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                    {
                        if (userLbl != null)
                            oldText = userLbl.Text;
                    }));

                    // Uses the current employee's ToString text, or "No User Logged In" when
                    // currentEmp is null.
                    string newText = (NORMETOAdmin.Admin.currentEmp != null) ? NORMETOAdmin.Admin.currentEmp.ToString() : "No User Logged In";

                    UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                    {
                        if (userLbl != null)
                            userLbl.Text = newText;
                    }));

                    // A different user name can change the label's width, so any text change
                    // triggers a reposition.
                    if (!string.Equals(oldText, newText))
                        ctrlChanged = true;
                }

                if(ctrlChanged)
                    addControls(shouldClearCtrls);
            }
        }

        private void demogStatusLightBtn_Click(Object sender, System.EventArgs e)
        {
            // This opens the HIE prompt for the most recent bundle; the MR light does
            // the same.
            HL7PromptForm.init(true, HL7PromptForm.Mode.HIE, hl7PromptBundle, false);
        }

        /// <summary>
        /// Each tick toggles between Red and DarkRed; the first tick after a start turns the
        /// default dark green to Red.
        /// </summary>
        private void demogStatusLightBlinkTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            UIHelper.UIThreadInvoke(this, new MethodInvoker(delegate
            {
                if (demogStatusLightBtn.BackColor.Equals(Color.Red))
                    demogStatusLightBtn.BackColor = Color.DarkRed;
                else
                    demogStatusLightBtn.BackColor = Color.Red;
            }));
        }

        /// <summary>
        /// Stops the timer first, then restores the default dark green on the UI thread.
        /// </summary>
        private void demogStatusLightStopBlinking()
        {
            demogStatusLightBlinkTimer.Stop();

            UIHelper.UIThreadInvoke(this, new MethodInvoker(delegate
            {
                demogStatusLightBtn.BackColor = statusBtnDefaultColor;
            }));
        }

        /// <summary>
        /// Stopping first resets the colour and restarts the one-second interval, so starting a
        /// light that is already blinking begins a new cycle.
        /// </summary>
        private void demogStatusLightStartBlinking()
        {
            demogStatusLightStopBlinking();
            demogStatusLightBlinkTimer.Start();
        }

        /// <summary>
        /// Same action as the demographics light: it opens the HIE prompt for the latest bundle.
        /// </summary>
        private void mrStatusLightBtn_Click(Object sender, System.EventArgs e)
        {
            HL7PromptForm.init(true, HL7PromptForm.Mode.HIE, hl7PromptBundle, false);
        }

        /// <summary>
        /// Same toggle as the demographics light, applied to the MR light.
        /// </summary>
        private void mrStatusLightBlinkTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            UIHelper.UIThreadInvoke(this, new MethodInvoker(delegate
            {
                if (mrStatusLightBtn.BackColor.Equals(Color.Red))
                    mrStatusLightBtn.BackColor = Color.DarkRed;
                else
                    mrStatusLightBtn.BackColor = Color.Red;
            }));
        }

        /// <summary>
        /// Mirrors demogStatusLightStopBlinking for the MR light and its timer.
        /// </summary>
        private void mrStatusLightStopBlinking()
        {
            mrStatusLightBlinkTimer.Stop();

            UIHelper.UIThreadInvoke(this, new MethodInvoker(delegate
            {
                mrStatusLightBtn.BackColor = statusBtnDefaultColor;
            }));
        }

        /// <summary>
        /// Mirrors demogStatusLightStartBlinking: stop and reset, then start the MR timer.
        /// </summary>
        private void mrStatusLightStartBlinking()
        {
            mrStatusLightStopBlinking();
            mrStatusLightBlinkTimer.Start();
        }

        /// <summary>
        /// Builds fixed explanatory text, with paragraphs separated by blank lines, and shows it
        /// under the title "HIE Data Conformance Prompting" through CustomMessageBox.ShowBox.
        /// </summary>
        private void helpBtn_Click(Object sender, System.EventArgs e)
        {
            StringBuilder message = new StringBuilder();
            message.Append("The colored buttons and labels on the right in the status bar indicate whether patients whose medical records ");
            message.Append("have been modified are missing information required for their data to be submitted to an HIE(s) (Health Information Exchanges) ");
            message.Append("you're integrating with.").Append(System.Environment.NewLine).Append(System.Environment.NewLine);
            message.Append("Clicking on the colored buttons when they're red will bring up the HIE prompt, which will show you all of the patients ");
            message.Append("whose data is missing and what specific data is missing. Double clicking on a row for a patient will take you ");
            message.Append("directly to the field where you can fill it out.").Append(System.Environment.NewLine).Append(System.Environment.NewLine);
            message.Append("If the required fields aren't filled out (specifically demographics, including race and ethnicity), ");
            message.Append("it is unlikely a message will ever be generated and submitted to the your HIE(s). They are very strict on exactly ");
            message.Append("what must be included and what counts as an invalid message.").Append(System.Environment.NewLine).Append(System.Environment.NewLine);
            message.Append("Please pay close attention to the flashing buttons on the status bar as you're editing a patients information ");
            message.Append("going forward. We are no longer treating the HIE prompt as a popup, so it is a user's responsibility ");
            message.Append("to click the buttons on the status bar to bring up the HIE prompt.");
            CustomMessageBox.ShowBox("HIE Data Conformance Prompting", message.ToString());
        }
    }
}
