/*
 * Shows one list of online documents and lets the user upload, assign or unlink them for the
 * patient account ids held in acctids. Both public constructors chain to one private constructor
 * that builds and shows the form. Each then sets the title, hides whichever of assign or remove it
 * does not use, and fills the list. Every list row carries its WebFile in Tag, which the assign
 * and remove handlers read back. Upload and remove reload the list from admin after a success;
 * assign leaves it as it is.
 */
using System;
using System.Text;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
	/// <summary>
	/// The online documents patients see on the website. For one patient it lists that patient's documents,
	/// uploads a new one (uploadFileName, uploadDesc) and takes one off the patient's list. For a list of
	/// patients (a report's result) it assigns an uploaded document, or a new upload, to every one of them.
	/// </summary>
	public class OnlineFiles : Form
	{
		private NORMETOAdmin admin;
		/// <summary>
		/// Never null after construction: a null argument becomes an empty array, which the
		/// handlers test before reading element 0.
		/// </summary>
		private int[] acctids;
		private ListView fileList;
		public TextBox uploadFileName;
		public TextBox uploadDesc;
		private Button browse;
		private Button upload;
		private Button assign;
		private Button remove;

		/// <summary>One patient: webFiles are the documents already online for acctid.</summary>
		public OnlineFiles(int acctid, NORMETOAdmin _admin, WebFile[] webFiles, string[] criteria)
			: this(new int[] { acctid }, _admin, criteria)
		{
			Text = "Online Documents";
			assign.Visible = false;
			fillList(webFiles);
		}

		/// <summary>The patients a report found by its diagnoses, drugs and lab codes; lists every online document.</summary>
		public OnlineFiles(int[] _acctids, NORMETOAdmin _admin, string[] problems, string[] diags, string[] drugs, string[][] labs)
			: this(_acctids, _admin, criteriaText(problems, diags, drugs, labs))
		{
			Text = "Assign Online Document to " + acctids.Length + " patients";
			remove.Visible = false;
			fillList(admin.getWebFiles(null, null));
		}

		private OnlineFiles(int[] _acctids, NORMETOAdmin _admin, string[] criteria)
		{
			admin = _admin;
			acctids = _acctids ?? new int[0];

			Width = 560;
			Height = 420;
			StartPosition = FormStartPosition.CenterScreen;

			fileList = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, Left = 10, Top = 10, Width = 525, Height = 240 };
			fileList.Columns.Add("File", 200);
			fileList.Columns.Add("Description", 220);
			fileList.Columns.Add("Date", 90);

			Label criteriaLabel = new Label { Left = 10, Top = 255, Width = 525, Height = 18, Text = criteria == null ? "" : string.Join("; ", criteria) };
			Label fileLabel = new Label { Left = 10, Top = 280, Width = 75, Text = "File:" };
			uploadFileName = new TextBox { Left = 90, Top = 278, Width = 355 };
			browse = new Button { Left = 450, Top = 276, Width = 85, Text = "Browse..." };
			Label descLabel = new Label { Left = 10, Top = 308, Width = 75, Text = "Description:" };
			uploadDesc = new TextBox { Left = 90, Top = 306, Width = 445 };
			upload = new Button { Left = 10, Top = 340, Width = 120, Text = "Upload" };
			assign = new Button { Left = 140, Top = 340, Width = 150, Text = "Assign Selected" };
			// Sits at the same spot as assign; each public constructor hides one of the two, so
			// only one shows.
			remove = new Button { Left = 140, Top = 340, Width = 150, Text = "Remove Selected" };

			browse.Click += browse_Click;
			upload.Click += upload_Click;
			assign.Click += assign_Click;
			remove.Click += remove_Click;

			Controls.AddRange(new Control[] { fileList, criteriaLabel, fileLabel, uploadFileName, browse, descLabel, uploadDesc, upload, assign, remove });
			// Show runs before the calling constructor's body, so the title, button visibility and
			// list are set on a form already on screen.
			Show();
		}

		/// <summary>
		/// Diagnoses win over problems, so problems appear only when diags is null or empty; null
		/// lab rows are skipped. For diags {"E11"}, drugs {"metformin"} and labs {{"A1C", "&gt;7"}}
		/// the result is the single element "Diagnoses: E11 Drugs: metformin Lab: A1C &gt;7"; with
		/// nothing given it is one empty string.
		/// </summary>
		private static string[] criteriaText(string[] problems, string[] diags, string[] drugs, string[][] labs)
		{
			StringBuilder sb = new StringBuilder();
			if (diags != null && diags.Length > 0) sb.Append("Diagnoses: ").Append(string.Join(", ", diags)).Append(' ');
			else if (problems != null && problems.Length > 0) sb.Append("Problems: ").Append(string.Join(", ", problems)).Append(' ');
			if (drugs != null && drugs.Length > 0) sb.Append("Drugs: ").Append(string.Join(", ", drugs)).Append(' ');
			if (labs != null)
				foreach (string[] lab in labs)
					if (lab != null) sb.Append("Lab: ").Append(string.Join(" ", lab)).Append(' ');
			return new string[] { sb.ToString().Trim() };
		}

		/// <summary>
		/// Clears first, so a null array leaves an empty list rather than stale rows.
		/// </summary>
		private void fillList(WebFile[] webFiles)
		{
			fileList.Items.Clear();
			if (webFiles == null) return;
			foreach (WebFile wf in webFiles)
			{
				ListViewItem lvi = new ListViewItem(new string[] { wf.filename, wf.descr, NORMETOAdmin.displayDate(wf.date) });
				lvi.Tag = wf;
				fileList.Items.Add(lvi);
			}
		}

		private void browse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				if (ofd.ShowDialog(this) == DialogResult.OK)
					uploadFileName.Text = ofd.FileName;
			}
		}

		/// <summary>
		/// Uploads the file for the first patient and shares it with the others.
		/// </summary>
		private void upload_Click(object sender, EventArgs e)
		{
			if (acctids.Length == 0 || string.IsNullOrEmpty(uploadFileName.Text)) return;
			int fileId;
			// Only the first patient owns the upload; the fileId returned here is what the loop
			// below links to the others, from index 1 on. On failure the text boxes keep their
			// text.
			if (!admin.uploadWebFiles(null, acctids[0], uploadFileName.Text, uploadDesc.Text, DateTime.Now, admin.getCurrentEmpid(), admin.locid, out fileId))
			{
				MessageBox.Show("Upload failed: " + uploadFileName.Text);
				return;
			}
			for (int i = 1; i < acctids.Length; i++)
				admin.setWebFileLink(acctids[i], fileId);
			uploadFileName.Text = "";
			uploadDesc.Text = "";
			// A single patient sees their own documents again; a group sees every online document,
			// as the constructor showed.
			fillList(acctids.Length == 1 ? admin.getWebFiles(acctids[0]) : admin.getWebFiles(null, null));
			MessageBox.Show("Upload Complete");
		}

		private void assign_Click(object sender, EventArgs e)
		{
			if (fileList.SelectedItems.Count == 0) return;
			// Only the first selected row is used, even when several are selected.
			WebFile wf = (WebFile)fileList.SelectedItems[0].Tag;
			int assigned = 0;
			foreach (int acctid in acctids)
				if (admin.setWebFileLink(acctid, wf.fileid)) assigned++;
			MessageBox.Show(wf.filename + " assigned to " + assigned + " patients");
		}

		private void remove_Click(object sender, EventArgs e)
		{
			if (fileList.SelectedItems.Count == 0 || acctids.Length == 0) return;
			WebFile wf = (WebFile)fileList.SelectedItems[0].Tag;
			// Unlinks the file from the first patient only; the list is reloaded only on success,
			// and a failed unlink shows no message.
			if (admin.deleteWebFileLink(acctids[0], wf.fileid))
				fillList(admin.getWebFiles(acctids[0]));
		}
	}
}
