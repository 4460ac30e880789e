/*
 * Builds the chief-complaint grid as a GridField whose constructor appends nine columns in a fixed
 * order. The first is a free-text Complaint column. The other eight are coded drop-downs for
 * Location, Quality, Severity, Duration, Timing, Context, Modifying Factors, and Associated Signs
 * and Symptoms, each fed by a static item list on SelectableItem. The class also exposes a public
 * array of body-part items, each pairing a code string with a label. Dispose releases the designer
 * components container, when one exists, before the base class disposes.
 */
using System.ComponentModel;
using normeto.opti.utilities;
using normeto.opti.medlineplus;
using normeto.libs;

namespace Callaren
{
    public class ChiefComplaintGridField : normeto.libs.GridField
    {
        /// <summary>
        /// Stays null unless InitializeComponent runs, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is only disposed on an explicit Dispose, when disposing is true. The
            // base cleanup below runs in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #region optibodyparts
        /// <summary>
        /// Each item pairs a code string (first argument) with its display label (second). This is
        /// an instance field, so every grid gets its own array, and code that walks it sees the
        /// items in the order written here.
        /// </summary>
        public SelectableItem[] optibodyparts = { new SelectableItem("8966001", "Left eye"), new SelectableItem("18944008", "Right eye"),
        new SelectableItem("244486005", "eye"), new SelectableItem("265781000", "eyebrow"), new SelectableItem("85803001", "eyelash"),
        new SelectableItem("368785007", "eyelashes"), new SelectableItem("265782007", "eyelid"),
        new SelectableItem("302549007", "face"), new SelectableItem("85966008", "choroid of left eye"),
        new SelectableItem("61886005", "choroid of right eye"), new SelectableItem("67548002", "conjunctiva of left eye"),
        new SelectableItem("13014005", "conjunctiva of right eye"), new SelectableItem("11287007", "cornea of left eye"),
        new SelectableItem("36840001", "cornea of right eye"), new SelectableItem("28153001", "iris of left eye"),
        new SelectableItem("22936001", "iris of right eye"), new SelectableItem("78076003", "lens of eye"),
        new SelectableItem("88258005", "lens of left eye"), new SelectableItem("72345007", "lens of right eye"),
        new SelectableItem("16089004", "pupil of left eye"), new SelectableItem("52378001", "pupil of right eye"),
        new SelectableItem("58443009", "retina of left eye"), new SelectableItem("5597008", "retina of right eye"),
        new SelectableItem("280662007", "retinal pigment epithelium"), new SelectableItem("280913005", "retinal vein"),
        new SelectableItem("424431000", "right half of face"), new SelectableItem("29624005", "right half of head"),
        new SelectableItem("170303002", "right half of neck"), new SelectableItem("425002002", "right half of scalp"),
        new SelectableItem("49368008", "right side of face"), new SelectableItem("423781004", "left half of face"),
        new SelectableItem("64237003", "left half of head"), new SelectableItem("170583000", "left half of neck"),
        new SelectableItem("422569009", "left half of scalp"), new SelectableItem("284538001", "Skin of part of eye region"),
        new SelectableItem("360576009", "Skin of part of eyelid"), new SelectableItem("281709002", "Skin of part of face"),
        new SelectableItem("119263007", "Eye part"), new SelectableItem("371398005", "Eye region structure"), 
        new SelectableItem("302151004", "Eyeball segment structure"), new SelectableItem("305083001", "Eyebrow and/or eyelid structures"),
        new SelectableItem("392262008", "Eyebrow structure"), new SelectableItem("280956000", "Eyelash follicle"),
        new SelectableItem("280574000", "Eyelid gland"), new SelectableItem("280563009", "Eyelid layer"),
        new SelectableItem("80243003", "Eyelid structure"), new SelectableItem("303340002", "Face and/or neck structure"),
        new SelectableItem("89545001", "Face structure"), new SelectableItem("182323001", "eye region (surface region)"),
        new SelectableItem("76662006", "left lower eyelid"), new SelectableItem("65820005", "left upper eyelid"),
        new SelectableItem("20060009", "right lower eyelid"), new SelectableItem("62290000", "right upper eyelid"),
        new SelectableItem("38934000", "Upper eyelid structure"), new SelectableItem("62736007", "Lower eyelid structure"),
        new SelectableItem("280956000", "Eyelash follicle"), new SelectableItem("280914004", "Branch of retinal artery"),
        new SelectableItem("280928005", "Branch of retinal vein"), new SelectableItem("67540009", "Cone of retina (cell structure)"),
        new SelectableItem("280671003", "nerve fiber layer of retina"), new SelectableItem("280620000", "Far periphery of retina"),
        new SelectableItem("244490007", "Mid-zone retina"), new SelectableItem("247107003", "Myelinated retinal nerve fibers"),
        new SelectableItem("272679001", "Bone structure of head"), new SelectableItem("182322006", "back of head"),
        new SelectableItem("362614004", "forehead"), new SelectableItem("302548004", "head"),
        new SelectableItem("361355005", "head and neck"), new SelectableItem("244718003", "skeletal muscle of head"),
        new SelectableItem("181470001", "skin of forehead"), new SelectableItem("181484006", "skin of head"),
        new SelectableItem("368660009", "subcutaneous tissue of forehead"), new SelectableItem("144329002", "subcutaneous tissue of head"),
        new SelectableItem("91397008", "Bone structure of face"), new SelectableItem("368761004", "center of face"),
        new SelectableItem("302549007", "face"), new SelectableItem("362627000", "left side of face"),
        new SelectableItem("361703006", "skin of face"), new SelectableItem("372207006", "Part of bone of face"),
        new SelectableItem("244082002", "Skin of front of face"), new SelectableItem("244072003", "Skin of side of face"),
        new SelectableItem("836005", "oral region of face")
        };
        #endregion

        /// <summary>
        /// The flag is passed straight to the base GridField constructor. The columns below are
        /// added whatever its value.
        /// </summary>
        public ChiefComplaintGridField(bool initializeComponent = true)
            : base(initializeComponent)
        {
            // Free-text column, 250 wide. It passes an empty string where the coded columns pass
            // an item list.
            serialDataGridViewColumn col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 250, "Complaint", "Complaint", "", true);
            // addserialDGVC appends, so the call order sets column positions: Complaint is first
            // and Associated Signs and Symptoms is last. Code that reads these columns by index
            // depends on this order.
            addserialDGVC(col);
            // Coded drop-down columns draw their choices from static lists on SelectableItem. As
            // with the text column, the same text is passed for both name arguments.
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Location", "Location", SelectableItem.chiefClocations, true);
            // The col variable is reused, but each addserialDGVC call receives a newly constructed
            // column object.
            addserialDGVC(col);
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Quality", "Quality", SelectableItem.painquality, true);
            addserialDGVC(col);
            // Severity shares its list with other problem entries through
            // SelectableItem.problemseverity, rather than having a list specific to complaints.
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Severity", "Severity", SelectableItem.problemseverity, true);
            addserialDGVC(col);
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Duration", "Duration", SelectableItem.chiefCdurations, true);
            addserialDGVC(col);
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Timing", "Timing", SelectableItem.chiefCtimings, true);
            addserialDGVC(col);
            // Context and Modifying Factors are 120 wide; every other coded column is 80.
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 120, "Context", "Context", SelectableItem.chiefCcontexts, true);
            addserialDGVC(col);
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 120, "Modifying Factors", "Modifying Factors", SelectableItem.chiefCmodifiers, true);
            addserialDGVC(col);
            // Last column. It keeps the 80 width even though its header is the longest.
            col = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Associated Signs and Symptoms", "Associated Signs and Symptoms", SelectableItem.chiefCsymptoms, true);
            addserialDGVC(col);
        }
    }
}
