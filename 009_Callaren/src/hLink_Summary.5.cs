using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The state of the claims window that its other pieces use: the province shown, its
    /// claims, batches, results and settings, and the helpers of the import and status checks.
    /// </summary>
    public partial class hLink_Summary : System.Windows.Forms.UserControl
    {
        private IContainer components = null;
        private NORMETOAdmin admin;
        private NORMETOAdmin.CadType curType;
        private int locid;
        private long batchNumber;
        private List<hLinkTransaction> transactions;
        private List<hLinkBatch> batches;
        private List<hLinkResult> results;
        private hLinkBaseSegment settings;
        private hLinkBatch.ScheduleCode[][] selections;
        private hLinkBatch.ScheduleCode[] explCodes;
        private BindingSource bs = new BindingSource();
        private Control ctl;
        private ComboBox[] combos;
        private string[] dataFileNames;
        private string dataFolder;
        private Form progressForm;
        private int bw3_check;
        private int bw3_count;
        private bool allcheckedEh;
        private bool turnoffrefresh;
        private bool appliedLoaded;
    }
}
