/*
 * A search panel and a host window for picking a drug from RxNorm. The panel builds its controls
 * only when init is called. A search treats an all-digit entry as an RxCUI and otherwise looks the
 * name up, then lists the properties of each concept found. Choosing an entry, by button or double
 * click, creates a Medication from the concept and raises LoadDrug. When codeSetEH is set, it is
 * also called with an RxNorm code. searchRxNorm hosts a panel, shows itself from its constructor,
 * forwards the panel's LoadDrug to its own handler and then closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs.RxNorm;

namespace normeto.libs
{
    /// <summary>
    /// Searches RxNorm (the RxNav service of DBManagerService) by name or RxCUI and hands the
    /// chosen drug on: as a Medication through LoadDrug, and as an RxNorm code through codeSetEH.
    /// </summary>
    public class NORMETORxNormPanel : UserControl
    {
        public enum searchType
        {
            Medication,
            quick,
            Search,
            SearchOnly,
            REMOTE,
            LOCAL
        }

        public class LoadDrugEventArgs : EventArgs
        {
            public Medication Medication { get; private set; }

            public LoadDrugEventArgs(Medication medication)
            {
                Medication = medication;
            }
        }

        public event EventHandler<LoadDrugEventArgs> LoadDrug;
        /// <summary>
        /// A public delegate field rather than an event, so owners assign it directly. It is called
        /// after LoadDrug with the same concept.
        /// </summary>
        public EventHandler<CodeSetEventArgs> codeSetEH;
        /// <summary>
        /// The drug last chosen, or the one the host set. clearEverything resets it and each
        /// selection replaces it.
        /// </summary>
        public Medication medication;
        public searchType Type = searchType.Search;

        private TextBox searchTB;
        private Button searchBtn;
        private ListBox resultLB;
        private Button selectBtn;
        /// <summary>
        /// The child controls exist only after init, so before that clearEverything only resets
        /// medication.
        /// </summary>
        private bool initialized = false;

        public NORMETORxNormPanel()
        {
            Size = new Size(480, 260);
        }

        /// <summary>
        /// Builds the child controls; later calls do nothing.
        /// </summary>
        public void init()
        {
            if (initialized)
                return;
            initialized = true;
            searchTB = new TextBox();
            searchBtn = new Button();
            resultLB = new ListBox();
            selectBtn = new Button();
            SuspendLayout();
            // Positions come from the panel's size at the time of the call, 480 by 260 unless
            // changed. That gives a search box 384 wide and a list 472 by 196. The anchors carry
            // the layout along when the panel is resized later.
            searchTB.Location = new Point(4, 4);
            searchTB.Size = new Size(Width - 96, 20);
            searchTB.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            searchTB.KeyDown += searchTB_KeyDown;
            searchBtn.Text = "Search";
            searchBtn.Location = new Point(Width - 88, 2);
            searchBtn.Size = new Size(84, 24);
            searchBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            searchBtn.Click += searchBtn_Click;
            resultLB.Location = new Point(4, 30);
            resultLB.Size = new Size(Width - 8, Height - 64);
            resultLB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            resultLB.DoubleClick += selectBtn_Click;
            selectBtn.Text = "Select";
            selectBtn.Location = new Point(Width - 88, Height - 30);
            selectBtn.Size = new Size(84, 26);
            selectBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            selectBtn.Click += selectBtn_Click;
            Controls.Add(searchTB);
            Controls.Add(searchBtn);
            Controls.Add(resultLB);
            Controls.Add(selectBtn);
            ResumeLayout(false);
            PerformLayout();
        }

        public void clearEverything()
        {
            medication = null;
            if (!initialized)
                return;
            searchTB.Text = string.Empty;
            resultLB.Items.Clear();
        }

        /// <summary>
        /// The drug of an RxNorm concept id (RxCUI), named by RxNorm; null when RxNorm does not
        /// know the id or cannot be reached.
        /// </summary>
        public static Medication createMed(string rxcui)
        {
            // Blank input returns null without calling the service, and any service failure also
            // turns into null.
            if (string.IsNullOrWhiteSpace(rxcui))
                return null;
            RxConcept concept = null;
            try
            {
                // The id is trimmed before lookup; the concept's RXCUI and STR become the drug's
                // code and brand name.
                concept = new DBManagerService().getRxConceptProperties(rxcui.Trim());
            }
            catch (Exception)
            {
                return null;
            }
            if (concept == null)
                return null;
            Medication m = new Medication();
            m.RxCode = concept.RXCUI;
            m.BrandName = concept.STR;
            return m;
        }

        /// <summary>
        /// The route as written, without surrounding blanks; null when there is none.
        /// </summary>
        public static string findMedRoute(string text)
        {
            // Only trims; the text is not matched against any route list.
            return string.IsNullOrWhiteSpace(text) ? null : text.Trim();
        }

        private void searchTB_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                searchBtn_Click(sender, e);
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            string text = searchTB.Text.Trim();
            resultLB.Items.Clear();
            if (text.Length == 0)
                return;
            List<string> rxcuis = new List<string>();
            try
            {
                DBManagerService service = new DBManagerService();
                bool isId = true;
                // An entry made only of digits, such as 12345, is taken as an RxCUI as it stands.
                // Anything else, even with one letter or an inner space, goes to
                // findRxcuiByString.
                foreach (char c in text)
                    if (!char.IsDigit(c)) isId = false;
                if (isId)
                    rxcuis.Add(text);
                else
                {
                    // A null result adds no candidates.
                    string[] found = service.findRxcuiByString(text, null, null, 2);
                    if (found != null)
                        rxcuis.AddRange(found);
                }
                foreach (string rxcui in rxcuis)
                {
                    // Each candidate needs its own properties call, and a null concept is skipped.
                    // The list holds RxConcept objects so that selection can read them back.
                    RxConcept concept = service.getRxConceptProperties(rxcui);
                    if (concept != null)
                        resultLB.Items.Add(concept);
                }
            }
            catch (Exception ex)
            {
                // A failure part way keeps the concepts already listed and shows the service's
                // message.
                MessageBox.Show("RxNorm could not be searched: " + ex.Message, "RxNorm");
            }
        }

        private void selectBtn_Click(object sender, EventArgs e)
        {
            // When nothing is selected, or the item is not an RxConcept, nothing happens.
            RxConcept concept = resultLB.SelectedItem as RxConcept;
            if (concept == null)
                return;
            medication = new Medication();
            medication.RxCode = concept.RXCUI;
            medication.BrandName = concept.STR;
            // Both receivers get the same concept, LoadDrug first; in searchRxNorm that handler
            // closes the window before codeSetEH runs.
            if (LoadDrug != null)
                LoadDrug(this, new LoadDrugEventArgs(medication));
            if (codeSetEH != null)
            {
                Code code = new Code(concept.RXCUI, concept.STR);
                code.CodeSystem = "RxNorm";
                codeSetEH(this, new CodeSetEventArgs(new CodeSetWrapper(code)));
            }
        }
    }

    /// <summary>
    /// A window with an RxNorm search; the chosen drug goes to the handler and the window closes.
    /// </summary>
    public class searchRxNorm : Form
    {
        private NORMETORxNormPanel panel;
        private EventHandler<NORMETORxNormPanel.LoadDrugEventArgs> loadDrug;

        public searchRxNorm(NORMETORxNormPanel.searchType type, EventHandler<NORMETORxNormPanel.LoadDrugEventArgs> loadDrug)
            : this(type, loadDrug, null)
        {
        }

        /// <summary>
        /// The constructor shows the window itself without blocking, so callers only create it.
        /// </summary>
        public searchRxNorm(NORMETORxNormPanel.searchType type, EventHandler<NORMETORxNormPanel.LoadDrugEventArgs> loadDrug, Medication medication)
        {
            this.loadDrug = loadDrug;
            Text = "RxNorm Search";
            ClientSize = new Size(488, 268);
            panel = new NORMETORxNormPanel();
            panel.Type = type;
            panel.medication = medication;
            panel.Dock = DockStyle.Fill;
            panel.init();
            panel.LoadDrug += panel_LoadDrug;
            Controls.Add(panel);
            Show();
        }

        /// <summary>
        /// Forwards the args with the window as sender, then closes once the handler returns.
        /// </summary>
        private void panel_LoadDrug(object sender, NORMETORxNormPanel.LoadDrugEventArgs e)
        {
            if (loadDrug != null)
                loadDrug(this, e);
            Close();
        }
    }
}
