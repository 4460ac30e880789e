/*
 * Edits the claim-level details of an 837 claim on top of another IInsuranceDataSource, and hands
 * the edited values back through that same interface. Load reads the wrapped source, fills the
 * controls and adds one ClaimLine per service line to claimPanel. The Claim getter then copies the
 * control values onto the wrapped claim. Three replacement-reason lists share one checked list
 * box, and makeActive decides which list the box shows. Saving pushes the box state into the
 * active list, validates the claim, and only then calls the return callback and closes the form.
 */
namespace Insurance837 {
  using normeto.libs;
  using normeto.opti.utilities;
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;
  public partial class Claim837Claim : Form, IInsuranceDataSource {
    /// <summary>
    /// Wrapped source; the members not computed here simply forward to it. It stays null with the
    /// parameterless constructor, and then Load does nothing.
    /// </summary>
    private IInsuranceDataSource data;
    private EventHandler retcall;
    /// <summary>
    /// Stays null until Load, the Claim setter or the paperwork dialog callback assigns an array.
    /// </summary>
    private InsPaperwork[] paperwork = null;
    /// <summary>
    /// Each list holds the checked codes of its category as they were when makeActive last switched
    /// away from it; only the active list is mirrored live in lbFrames.
    /// </summary>
    List<string> reason4l = new List<string>();
    List<string> reason4c = new List<string>();
    List<string> reason4f = new List<string>();

    /// <summary>
    /// Null until the first radio button becomes checked, so the first makeActive call has nothing
    /// to save.
    /// </summary>
    List<string> active = null;
    #region IInsuranceDataSource Members
    public int ClaimControlNumber {
      get { return data.ClaimControlNumber; }
      set { data.ClaimControlNumber = value; }
    }

    /// <summary>
    /// Writes the control values onto the claim object returned by data.Claim and returns it.
    /// Reason codes come from the lists, so checks made since the last makeActive call are not
    /// included.
    /// </summary>
    public InsClaim Claim {
      get {
        InsClaim claim = data.Claim;

        List<string> accident = new List<string>();
        foreach (ListViewItem it in listViewAccidentInfo.CheckedItems) {
          accident.Add(((SelectableItem)it.Tag).Code);
        }
        claim.AccidentCodes = accident.ToArray();
        claim.Notes = textBoxNotes.Text;
        claim.AccidentState = textBoxAccidentState.Text;
        claim.OrderDates = listOfDates1.Value;
        claim.ReasonForNewLenses = reason4l.ToArray();
        claim.ReasonForNewContacts = reason4c.ToArray();
        claim.ReasonForNewFrames = reason4f.ToArray();
        claim.ClaimReference = listOfSelectableItems1.Value;
        claim.Paperwork = paperwork;
        // The setter treats any non-empty EPSDT value as checked, so this round-trips as "ST" or
        // empty.
        claim.EPSDT = (checkBoxEPSDT.Checked) ? "ST" : string.Empty;
        return claim;
      }
      // Only reason codes, paperwork and EPSDT are taken here; Load sets the other fields on the
      // controls directly.
      set {
        InsClaim claim = value;
        reason4l.Clear(); foreach (string code in claim.ReasonForNewLenses) reason4l.Add(code);
        reason4c.Clear(); foreach (string code in claim.ReasonForNewContacts) reason4c.Add(code);
        reason4f.Clear(); foreach (string code in claim.ReasonForNewFrames) reason4f.Add(code);
        paperwork = claim.Paperwork;
        checkBoxEPSDT.Checked = (!string.IsNullOrEmpty(claim.EPSDT));
      }
    }

    public InsProvider[] Providers {
      get { return data.Providers; }
    }

    public InsSubscriber[] Subscribers {
      get { return data.Subscribers; }
    }

    public InsPatient Patient {
      get { return data.Patient; }
    }

    public string[] ICD9DiagCodes {
      get { return data.ICD9DiagCodes; }
    }

    /// <summary>
    /// Casts every child of claimPanel to ClaimLine; any other control type there would throw
    /// InvalidCastException.
    /// </summary>
    public InsLineOfService[] Services {
      get {
        List<InsLineOfService> los = new List<InsLineOfService>();
        foreach (Control c in claimPanel.Controls) {
          los.Add(((ClaimLine)c).Line);
        }
        return los.ToArray();
      }
    }

    public void regenerate() {
      if (null != data)
        data.regenerate();
      Claim837Claim_Load(null, null);
    }
    #endregion
    /// <summary>
    /// First clears the previously active list and refills it from the current checks, then checks
    /// every box item whose Code appears in the new list. Passing the list that is already active
    /// saves the checks and reapplies them unchanged.
    /// </summary>
    private void makeActive(List<string> list) {
      if (null != active) {
        active.Clear();
        foreach (SelectableItem c in lbFrames.CheckedItems) active.Add(c.Code);
      }
      active = list;
      for (int i = 0; i < lbFrames.Items.Count; i++) {
        lbFrames.SetItemChecked(i, false);
        foreach (string a in active)
          if (a.Equals(((SelectableItem)lbFrames.Items[i]).Code))
            lbFrames.SetItemChecked(i, true);
      }
    }
    #region Constructors
    /// <summary>
    /// Date type "472" is left out of the selectable dates. Each accident cause item keeps its
    /// SelectableItem in Tag so that Load and the Claim getter can read its Code.
    /// </summary>
    public Claim837Claim() {
      InitializeComponent();
      lbFrames.Items.AddRange(Ins837.replacementreasonItems);

      List<SelectableItem> psds = new List<SelectableItem>();
      foreach (SelectableItem psd in Ins837_5010.dateTypeItems)
        if (psd.Code.Equals("472") == false) psds.Add(psd);
      listOfDates1.CodeList = psds.ToArray();

      listOfSelectableItems1.CodeList = Ins837.claimqualifierItems;
      foreach(SelectableItem si in Ins837_5010.causecodeItems) {
        ListViewItem lvi = new ListViewItem(si.Text);
        lvi.Tag = si;
        listViewAccidentInfo.Items.Add(lvi);
      }
    }
    /// <summary>
    /// Chains to the default constructor so all controls exist before the source and callback are
    /// stored.
    /// </summary>
    public Claim837Claim(IInsuranceDataSource ds, EventHandler returncall)
      : this() {
      this.data = ds;
      this.retcall = returncall;
    }
    #endregion
    private void Claim837Claim_Load(object sender, EventArgs e) {
      if (null != data) {
        try {
          // paperwork_Changed gets the claim's paperwork as its sender, which updates both the
          // field and the label.
          InsClaim cl = data.Claim;
          paperwork_Changed(cl.Paperwork, null);
          textBoxAccidentState.Text = cl.AccidentState;

          string[] dcc = data.ICD9DiagCodes;
          // Secondary only when there are at least two subscribers and the first is not the
          // submitter. With one subscriber the result is false.
          bool isSecondary = false;
          if (data.Subscribers.Length > 1)
            isSecondary = !data.Subscribers[0].Submitter;

          foreach (InsLineOfService los in data.Services) {
            ClaimLine cl1 = new ClaimLine(los, dcc, isSecondary);
            claimPanel.Controls.Add(cl1);
          }
          foreach (ListViewItem lvi in listViewAccidentInfo.Items) {
            foreach (string s in cl.AccidentCodes)
              if (s.Equals(((SelectableItem)lvi.Tag).Code)) {
                lvi.Checked = true;
                break;
              }
          }

          listOfDates1.Value = cl.OrderDates;
          listOfSelectableItems1.Value = cl.ClaimReference;
          textBoxNotes.Text = cl.Notes;
          // The reason lists must be filled before a radio button triggers makeActive on one of
          // them.
          Claim = cl;

          labelClaimTotal.Text = "Total for Claim: " + cl.TotalClaimAmount;
          rbFrames.Select();
        } catch (Exception x) { Logger.MessageBoxShow(x); }
      }
    }

    private void buttonContinue_Click(object sender, EventArgs e) {
      // Saves the current checks into the active list so the Claim getter sees them. The result of
      // this hasErrors call is discarded, and callReturnHandler runs the check again.
      if (null != active) makeActive(active);
      hasErrors();
      callReturnHandler();
    }
    /// <summary>
    /// Every error adds a line after the header. True when more than one non-empty line results, or
    /// when an exception occurs. Empty line error strings add only a newline, which
    /// RemoveEmptyEntries drops.
    /// </summary>
    private bool hasErrors() {
      try {
        InsClaim claim = this.Claim;
        StringBuilder sb = new StringBuilder().AppendLine("The following need to be corrected before you may continue:");
        // Date code "439" switches on the accident checks; without it, cause codes and state are
        // not checked.
        bool hasInJuryDate = Ins837.contains(claim.OrderDates, "439");
        // if not accident then causecode is not required
        if (hasInJuryDate && Ins837.requireOne(claim.AccidentCodes))
          sb.AppendLine("You must tell to what the accident is related.");
        // if not accident USA state is not required.
        if (hasInJuryDate && Ins837.contains(claim.AccidentCodes, "AA") &&
          string.IsNullOrEmpty(claim.AccidentState))
          sb.AppendLine("You must tell in what state the accident happened.");

        // check that claim payment totals are OK
        decimal claimpaid = 0, servicepaid = 0;
        // Set only by payments that have details or a positive paid amount; payments with neither
        // are skipped. Example: paid 80 plus details totalling 20 against a total of "100" passes.
        // A non-numeric total makes decimal.Parse throw, which is reported as an error.
        bool doPaymentCheck = false;
        foreach (Control c in claimPanel.Controls) {
          if (!(c is ClaimLine)) continue;
          ClaimLine lnP = (ClaimLine)c; sb.AppendLine(lnP.errorString);
          InsLineOfService l = lnP.Line;
          foreach (InsPayment msp in l.Payment) {
            if (msp.PaymentDetails.Count > 0 || msp.PaidAmount > decimal.Zero) doPaymentCheck = true;
            else continue;

            claimpaid += msp.PaidAmount;
            foreach (InsPaymentDetail msa in msp.PaymentDetails)
              servicepaid += msa.Amount;
          }
        }
        if (doPaymentCheck) {
          if ((claimpaid + servicepaid) != decimal.Parse(claim.TotalClaimAmount))
            sb.AppendLine("Pay amounts for services do not add up to amount billed for claim.");
        }

        if (null != paperwork) {
          // Built with a null callback only to read its errorString for the current paperwork.
          PaperworkControl paperworkControl = new PaperworkControl(this.paperwork, null);
          string ts = paperworkControl.errorString;
          if (!string.IsNullOrEmpty(ts)) sb.AppendLine(ts);
        }

        string serrors = sb.ToString();
        if (serrors.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length > 1) {
          Logger.MessageBoxShow(serrors);
          return true;
        }
      } catch (Exception x) {
        Logger.MessageBoxShow(x);
        return true;
      }
      return false;
    }


    /// <summary>
    /// Errors leave the form open and skip the callback.
    /// </summary>
    private void callReturnHandler() {
      if (hasErrors()) return;
      if (null != retcall)
        retcall(this, new EventArgs());
      this.Close();
    }

    #region Radio button groups click handlers
    /// <summary>
    /// CheckedChanged also fires on the button being unchecked, so the early return lets only the
    /// newly checked button call makeActive.
    /// </summary>
    private void rbLenses_CheckedChanged(object sender, EventArgs e) {
      if (false == rbLenses.Checked) return;
      makeActive(reason4l);
    }
    private void rbContacts_CheckedChanged(object sender, EventArgs e) {
      if (false == rbContacts.Checked) return;
      makeActive(reason4c);
    }
    private void rbFrames_CheckedChanged(object sender, EventArgs e) {
      if (false == rbFrames.Checked) return;
      makeActive(reason4f);
    }
    #endregion
    /// <summary>
    /// A "439" date shows the accident list and state box and shrinks the dates group by 52 px to
    /// make room. Removing that date reverses this. The Visible checks keep the resize from being
    /// applied twice.
    /// </summary>
    private void listOfDates1_ListChanged(object sender, ListOfSelectableObjects.ObjectListArgs e) {
      bool found = false;
      foreach (SelectableObject so in e.ObjectList())
        if (so.Code.Equals("439")) { found = true; break; }
      if (found && !listViewAccidentInfo.Visible) {
        groupBoxDates.Size = new Size(groupBoxDates.Size.Width, groupBoxDates.Size.Height - 52);
        listViewAccidentInfo.Visible = true;
        textBoxAccidentState.Visible = true;
      }
      if (!found && listViewAccidentInfo.Visible) {
        groupBoxDates.Size = new Size(groupBoxDates.Size.Width, groupBoxDates.Size.Height + 52);
        listViewAccidentInfo.Visible = false;
        textBoxAccidentState.Visible = false;
      }
    }

    private void listOfDates1_DateChanged(object sender, ListOfSelectableObjects.ObjectListArgs e) {
    }
    /// <summary>
    /// Opens a non-modal window owned by this form. Its control starts with the current claim's
    /// paperwork and reports changes through paperwork_Changed.
    /// </summary>
    private void buttonPaperwork_Click(object sender, EventArgs e) {
      PaperworkControl ctl = new PaperworkControl(this.Claim.Paperwork, paperwork_Changed);
      ctl.Dock = DockStyle.Fill;
      Form pw = new Form();
      pw.SuspendLayout();
      pw.MinimumSize = this.MinimumSize;
      pw.Name = "Paperwork";
      pw.Text = "Add Paperwork information to claim";
      pw.Icon = this.Icon;
      pw.Controls.Add(ctl);
      pw.AutoScaleDimensions = this.AutoScaleDimensions;
      pw.AutoScaleMode = this.AutoScaleMode;
      pw.ClientSize = this.ClientSize;
      pw.Margin = new Padding(2);
      pw.ResumeLayout(false); pw.PerformLayout();
      pw.Show(this);
    }
    /// <summary>
    /// The new array comes in as sender, and other senders are ignored. The label shows one line
    /// per entry, with transmit code, report code and control number separated by spaces.
    /// </summary>
    private void paperwork_Changed(object sender, EventArgs e) {
      if (sender is InsPaperwork[]) {
        paperwork = (InsPaperwork[])sender;
        StringBuilder text = new StringBuilder();
        foreach (InsPaperwork pw in paperwork)
          text.Append(string.Join(" ", pw.TransmitCode, pw.ReportCode, pw.ControlNumber)).Append("\n");
        labelPaperwork.Text = text.ToString();
      }
    }
    /// <summary>
    /// After confirmation, empties the payments of every service line and rebuilds the ClaimLine
    /// controls from the updated lines, using the same secondary-payer rule as Load.
    /// </summary>
    private void buttonRemovePriorPaymentInfo_Click(object sender, EventArgs e) {
      if (DialogResult.Yes != MessageBox.Show("This will remove all previous payment information and can not be undone.  Are you sure you want to remove this information?", "Remove Prior Payment Information", MessageBoxButtons.YesNo)) return;

      List<InsLineOfService> los = new List<InsLineOfService>();

      foreach (Control c in claimPanel.Controls) {
        ClaimLine lnP = (ClaimLine)c;
        InsLineOfService l = lnP.Line;
        l.Payment = new InsPayment[0];
        los.Add(l);
      }
      if (los.Count > 0) {
        claimPanel.Controls.Clear();
        string[] dcc = data.ICD9DiagCodes;
        bool isSecondary = false;
        if (data.Subscribers.Length > 1)
          isSecondary = !data.Subscribers[0].Submitter;

        foreach (InsLineOfService los1 in los) {
          ClaimLine cl = new ClaimLine(los1, dcc, isSecondary);
          claimPanel.Controls.Add(cl);
        }
      }
    }
  }
}
