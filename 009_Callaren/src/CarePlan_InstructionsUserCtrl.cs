/*
 * Edits the free-text instructions of a MedRecClinicalInstruction through one multiline text box:
 * load copies the instructions in, save builds a new record from the box's text, and clear empties
 * the box.
 */
using System.Windows.Forms;

using normeto.libs;
using static normeto.libs.NORMETOControl;
using normeto.opti.utilities;
using normeto.opti.uts;

namespace Callaren
{
    public partial class CarePlan_InstructionsUserCtrl : UserControl, I_AuditLog_Control
    {
        #region Components

        private MedRecClinicalInstruction r;
        private bool readOnly;
        private ControlWrapper ctrlWrap;

        #endregion


        
        #region Constructors

        /// <summary>
        ///     Required for Windows.Forms Class Composition Designer support
        /// </summary>
        public CarePlan_InstructionsUserCtrl()
            : this(null, false, null)
        {
        }

        /// <summary>
        /// The record is loaded only after InitializeComponent so the text box exists; the designer
        /// constructor passes null and skips the load.
        /// </summary>
        public CarePlan_InstructionsUserCtrl(MedRecClinicalInstruction r, bool readOnly, ControlWrapper ctrlWrap)
        {
            this.r = r;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;

            InitializeComponent();

         

            if (this.r != null)
                load(this.r);
        }

        #endregion
        #region Functions

        public void clear()
        {
            textBoxInstruction.Text = string.Empty;
            
        }
        public void load(MedRecClinicalInstruction r)
        {
            textBoxInstruction.Text = r.instructions;

            
        }
        /// <summary>
        /// Each call creates a new record; a blank box is saved as an empty string.
        /// </summary>
        public void save(out MedRecClinicalInstruction inst)
        {
            inst = new MedRecClinicalInstruction();
            inst.instructions = textBoxInstruction.Text;
        }

        public void correctControlsPreProc()
        {
        }
        public void correctControlsPostProc()
        {
            textBoxInstruction.Tag = new ControlTag("Instructions");
        }              

        #endregion
    }
}
