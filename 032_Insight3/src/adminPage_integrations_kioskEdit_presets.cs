/*
 * Shows an admin a fixed set of kiosk look presets and kiosk button-layout presets, lets them pick
 * at most one of each, and hands the picks back through two public fields. The constructor creates
 * the controls, then setPresets fills the two preset arrays, then placePresetsIntoLists adds one
 * list item per preset to each list view and stores the preset object itself in that item's Tag.
 * The selection handlers cast those Tags back to show a layout's explanation text or to restyle
 * the preview label. Only the Apply handler copies the selected Tags into the return fields before
 * closing, so a field still null after the dialog closes means that part was not chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit_presets : Form
    {
        /// <summary>
        /// The style object chosen when Apply was clicked. It stays null if the style list had no
        /// selection at that moment, or if the dialog was closed with Cancel or the window's close
        /// box. When set, it is the same object held in the list item's Tag, not a copy.
        /// </summary>
        public KioskPresetStyleWrapper returnThisPresetStyle;
        /// <summary>
        /// The configuration chosen when Apply was clicked. It is null unless the configuration
        /// list had exactly one selected item at Apply time. Like the style field, it refers to the
        /// object built in setPresets rather than to a copy.
        /// </summary>
        public KioskPresetConfigWrapper returnThisPresetConfig;

        /// <summary>
        /// Filled by setPresets in the constructor. The array order sets the order the styles
        /// appear in listViewStyles.
        /// </summary>
        KioskPresetStyleWrapper[] presetStyles;
        /// <summary>
        /// Filled by setPresets. Its order sets the order of listViewConfigurations, and each
        /// element's explanation is what the configuration handler shows.
        /// </summary>
        KioskPresetConfigWrapper[] presetConfigs;
        /// <summary>
        /// The preview label's font as it is at construction, captured after
        /// CrystalGUI.updateGUIcolors has run. Clearing the style selection puts this font back, so
        /// the label returns to the look it had when the dialog opened.
        /// </summary>
        Font defaultFont;
        NORMETOAdmin admin;

        /// <summary>
        /// A static field, built once for the class and shared by every instance of this dialog;
        /// setPresets puts this same object first in presetStyles instead of building a new one.
        /// Unlike the other styles, it passes six per-button visuals, each with an image turned
        /// into text by Kiosk_v2.ImageToBase64, plus a shared button visual as the last argument. A
        /// caller that changes a returned Crystal Blue object is changing this shared instance,
        /// which later dialogs will also show.
        /// </summary>
        public static KioskPresetStyleWrapper CrystalBlue = new KioskPresetStyleWrapper(
            "Crystal Blue",
            new Font("Arial", 22, FontStyle.Bold),
            Color.LightBlue,
            Color.DarkBlue,
            Color.LightBlue,
            Color.DarkBlue,
            Color.Navy,
            Color.White,
            Properties.Resources.kioskBlueGradient,
            new KioskButtonVisuals[] {
                new KioskButtonVisuals(Color.White, Color.Black, true, false, Kiosk_v2.ImageToBase64(Properties.Resources.kioskAppointmentButton), false, "Appointment", false),
                new KioskButtonVisuals(Color.White, Color.Black, true, false, Kiosk_v2.ImageToBase64(Properties.Resources.kioskSignInButton), false, "Sign In", false),
                new KioskButtonVisuals(Color.White, Color.Black, true, false, Kiosk_v2.ImageToBase64(Properties.Resources.kioskCLButton), false, "Contact Lenses", false),
                new KioskButtonVisuals(Color.White, Color.Black, true, false, Kiosk_v2.ImageToBase64(Properties.Resources.kioskGlassesButton), false, "Frames", false),
                new KioskButtonVisuals(Color.White, Color.Black, true, false, Kiosk_v2.ImageToBase64(Properties.Resources.kioskHelpButton), false, "Help", false),
                new KioskButtonVisuals(Color.White, Color.Black, true, false, Kiosk_v2.ImageToBase64(Properties.Resources.kioskPickUpButton), false, "Pick Up", false)
            },
            new KioskButtonVisuals(Color.Black, Color.Blue, true, true, Kiosk_v2.ImageToBase64(Properties.Resources.kioskBlueButton), true, "", false));

        /// <summary>
        /// Takes the admin object and builds the dialog, ready to be shown. The order of the steps
        /// below matters, because each one reads what the step before it created.
        /// </summary>
        public adminPage_integrations_kioskEdit_presets(NORMETOAdmin _admin)
        {
            // Only btnApply_Click assigns these fields. Setting them to null here makes null mean
            // "not chosen" for whoever reads them after the dialog closes.
            returnThisPresetStyle = null;
            returnThisPresetConfig = null;
            admin = _admin;
            // Creates every control and hooks up the two list handlers and the two button
            // handlers. Any line that touches a control has to come after this call, or it hits a
            // null field.
            InitializeComponent();
            // Called once the controls exist, so it can act on them. It also runs before
            // defaultFont is captured, so whatever it leaves on the preview label becomes the font
            // that is later restored.
            CrystalGUI.updateGUIcolors(this);

            // Here the label still shows the plain "PREVIEW" text. Without this copy, the
            // no-selection branch of the style handler would have nothing to restore.
            defaultFont = textBoxPreview.Font;

            // setPresets has to run first. placePresetsIntoLists reads both arrays, and if they
            // were still null its loops would throw.
            setPresets();
            placePresetsIntoLists();
        }

        /// <summary>
        /// Fills both list views from the preset arrays, configurations first and then styles. Each
        /// item shows the preset's name and carries the preset object in its Tag, so the handlers
        /// can cast the Tag back without keeping a separate index into the arrays.
        /// </summary>
        void placePresetsIntoLists()
        {
            // Emptying both lists first means a second call rebuilds them rather than adding
            // duplicate items.
            listViewConfigurations.Items.Clear();
            listViewStyles.Items.Clear();

            // One item per configuration, in array order. For example, the four configurations
            // built in setPresets give items 0 to 3, from "Very Simple" to "LL 4".
            for (int i = 0; i < presetConfigs.Length; i++)
            {
                ListViewItem newConfig = new ListViewItem(presetConfigs[i].name);
                // Every handler casts SelectedItems[0].Tag to the wrapper type. That cast only
                // works because each item is tagged here with the matching object.
                newConfig.Tag = presetConfigs[i];
                listViewConfigurations.Items.Add(newConfig);
            }

            // The same pattern for styles, which gives seven items with "Crystal Blue" first.
            for (int i = 0; i < presetStyles.Length; i++)
            {
                ListViewItem newStyle = new ListViewItem(presetStyles[i].name);
                newStyle.Tag = presetStyles[i];
                listViewStyles.Items.Add(newStyle);
            }
        }

        /// <summary>
        /// Builds the preset arrays: seven styles and four configurations. Apart from the shared
        /// Crystal Blue, every style and configuration is created new on each call, so each dialog
        /// instance gets its own objects.
        /// </summary>
        void setPresets()
        {
            // Each style passes a name and a 22-point bold font, then six colors, then a
            // background image, an array of per-button visuals and a shared button visual. Only
            // Crystal Blue passes per-button visuals. The last three styles ("Old Purple", "Dark
            // Retro" and "Fresh Document") pass null for the image and for both visuals arguments,
            // and differ only in font and colors.
            presetStyles = new KioskPresetStyleWrapper[] {
                CrystalBlue,
                new KioskPresetStyleWrapper(
                    "Crystal Red",
                    new Font("Tahoma", 22, FontStyle.Bold),
                    Color.PaleVioletRed,
                    Color.Black,
                    Color.PaleVioletRed,
                    Color.Black,
                    Color.DarkRed,
                    Color.White,
                    Properties.Resources.kioskRedGradient,
                    null,
                    new KioskButtonVisuals(Color.Black, Color.Red, true, true, Kiosk_v2.ImageToBase64(Properties.Resources.kioskRedButton), true, "", false)),
                new KioskPresetStyleWrapper(
                    "Crystal Green",
                    new Font("Rockwell", 22, FontStyle.Bold),
                    Color.LightGreen,
                    Color.DarkGreen,
                    Color.LightGreen,
                    Color.Black,
                    Color.DarkGreen,
                    Color.White,
                    Properties.Resources.kioskGreenGradient,
                    null,
                    new KioskButtonVisuals(Color.White, Color.Green, true, true, Kiosk_v2.ImageToBase64(Properties.Resources.kioskGreenButton), true, "", false)),
                new KioskPresetStyleWrapper(
                    "Bumblebee",
                    new Font("Gill Sans", 22, FontStyle.Bold),
                    Color.DarkGray,
                    Color.LightYellow,
                    Color.DarkGray,
                    Color.LightYellow,
                    Color.Black,
                    Color.Yellow,
                    Properties.Resources.kioskBeeBG,
                    null,
                    new KioskButtonVisuals(Color.Black, Color.Yellow, true, true, Kiosk_v2.ImageToBase64(Properties.Resources.kioskBeeButton), true, "", false)),
                new KioskPresetStyleWrapper(
                    "Old Purple",
                    new Font("Book Antiqua", 22, FontStyle.Bold),
                    Color.DarkViolet,
                    Color.WhiteSmoke,
                    Color.DarkViolet,
                    Color.WhiteSmoke,
                    Color.WhiteSmoke,
                    Color.DarkViolet,
                    null,
                    null,
                    null),
                new KioskPresetStyleWrapper(
                    "Dark Retro",
                    new Font("Agency FB", 22, FontStyle.Bold),
                    Color.DarkGray,
                    Color.White,
                    Color.DarkGray,
                    Color.White,
                    Color.Black,
                    Color.White,
                    null,
                    null,
                    null),
                new KioskPresetStyleWrapper(
                    "Fresh Document",
                    new Font("Times New Roman", 22, FontStyle.Bold),
                    Color.LightGray,
                    Color.Black,
                    Color.LightGray,
                    Color.Black,
                    Color.White,
                    Color.Black,
                    null,
                    null,
                    null),
            };

            // Each configuration is a name, an explanation shown in textBoxConfigExplain, and a
            // dictionary from a KioskButtonLink (a button type and a slot number) to the page that
            // button opens. Sign-in pages list their modules in order and give each module a
            // settings string built with CNIcomponent; some modules, such as note, get an empty
            // string. "Very Simple" builds its prompt setting by passing the scheduledExams
            // fragment through CNIcomponent.updateXML with signInToday. The other sign-in settings
            // join two makexml fragments. The checkList setting nests five numeric makexml entries
            // inside an outer "checkList" fragment. "LL 4" adds a KioskPageJustText help page at
            // slot 3.
            presetConfigs = new KioskPresetConfigWrapper[] {
                new KioskPresetConfigWrapper(
                    "Very Simple",
                    "One big button - asks patients to input their name and signs them in.",
                    new Dictionary<KioskButtonLink, KioskCustomButton>()
                    {
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            0),
                            new KioskPageSignInProcedure(
                                "Sign In",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Sign In", true),
                                0,
                                new KioskSignInModules[]
                                {
                                    KioskSignInModules.prompt,
                                    KioskSignInModules.note
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.prompt,
                                            CNIcomponent.updateXML(CNIcomponent.makexml(true, "scheduledExams"), "signInToday", true)
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        }
                                },
                                false,
                                "Signing In")
                        }
                    }),
                new KioskPresetConfigWrapper(
                    "Sign-In/Pick-Up",
                    "Two buttons:" + Environment.NewLine + "Sign In - The patient inputs their name and are signed in." + Environment.NewLine +
                    "Pick Up - The patient inputs their name and indicates if they are picking up glasses or contacts.",
                    new Dictionary<KioskButtonLink, KioskCustomButton>()
                    {
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            0),
                            new KioskPageSignInProcedure(
                                "Sign In",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Sign In", true),
                                0,
                                new KioskSignInModules[]
                                {
                                    KioskSignInModules.prompt,
                                    KioskSignInModules.note
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.prompt,
                                            CNIcomponent.makexml(true, "scheduledExams") + CNIcomponent.makexml(true, "signInToday")
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        }
                                },
                                false,
                                "Signed In")
                        },
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            1),
                            new KioskPageSignInProcedure(
                                "Pick Up",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Pick Up", true),
                                1,
                                new KioskSignInModules[] {
                                    KioskSignInModules.prompt,
                                    KioskSignInModules.note,
                                    KioskSignInModules.reason
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.prompt,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.reason,
                                            CNIcomponent.makexml("Contacts|Frames", "reasonList")
                                        }
                                },
                                false,
                                "Picking Up")
                        }
                    }),
                new KioskPresetConfigWrapper(
                    "LL 2",
                    "Two buttons:" + Environment.NewLine + "Sign In - The patient inputs their name and birthday; they are prompted to confirm their address, phone number(s), email address, and insurance; although any problems with insurance are redirected to the front desk." + Environment.NewLine +
                    "Pick Up - The patient inputs their name and indicates if they are picking up glasses or contacts.",
                    new Dictionary<KioskButtonLink, KioskCustomButton>()
                    {
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            0),
                            new KioskPageSignInProcedure(
                                "Sign In",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Sign In", true),
                                0,
                                new KioskSignInModules[]
                                {
                                    KioskSignInModules.requireBirthday,
                                    KioskSignInModules.note,
                                    KioskSignInModules.confirmAddress,
                                    KioskSignInModules.confirmEmail,
                                    KioskSignInModules.confirmPhones,
                                    KioskSignInModules.checkList
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.requireBirthday,
                                            CNIcomponent.makexml(true, "scheduledExams") + CNIcomponent.makexml(true, "signInToday")
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.confirmAddress,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote")
                                        },
                                        {
                                            KioskSignInModules.confirmEmail,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote")
                                        },
                                        {
                                            KioskSignInModules.confirmPhones,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote")
                                        },
                                        {
                                            KioskSignInModules.checkList,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote") +
                                            CNIcomponent.makexml(true, "patientDontFix") +
                                            CNIcomponent.makexml(
                                                CNIcomponent.makexml(true, 0.ToString()) +
                                                CNIcomponent.makexml(true, 20.ToString()) +
                                                CNIcomponent.makexml(true, 4.ToString()) +
                                                CNIcomponent.makexml(true, 14.ToString()) +
                                                CNIcomponent.makexml(true, 2.ToString()),
                                                "checkList")
                                        }
                                },
                                false,
                                "Signed In")
                        },
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            1),
                            new KioskPageSignInProcedure(
                                "Pick Up",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Pick Up", true),
                                1,
                                new KioskSignInModules[] {
                                    KioskSignInModules.prompt,
                                    KioskSignInModules.note,
                                    KioskSignInModules.reason
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.prompt,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.reason,
                                            CNIcomponent.makexml("Contacts|Frames", "reasonList")
                                        }
                                },
                                false,
                                "Picking Up")
                        }
                    }),
                new KioskPresetConfigWrapper(
                    "LL 4",
                    "Four Buttons:" + Environment.NewLine + "Appointment - The patient inputs their name and birthday; they are prompted to confirm their address, phone number(s), email address, and insurance; although any problems with insurance are redirected to the front desk." + Environment.NewLine +
                    "Frames - The patient inputs their name; the front desk is notified that the patient is here for frames." + Environment.NewLine +
                    "Contacts - The patient inputs their name; the front desk is notified that the patient is here for contacts." + Environment.NewLine +
                    "Help - A basic text help screen",
                    new Dictionary<KioskButtonLink, KioskCustomButton>()
                    {
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            0),
                            new KioskPageSignInProcedure(
                                "Appointment",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Appointment", true),
                                0,
                                new KioskSignInModules[]
                                {
                                    KioskSignInModules.requireBirthday,
                                    KioskSignInModules.note,
                                    KioskSignInModules.confirmAddress,
                                    KioskSignInModules.confirmEmail,
                                    KioskSignInModules.confirmPhones,
                                    KioskSignInModules.checkList
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.requireBirthday,
                                            CNIcomponent.makexml(true, "scheduledExams") + CNIcomponent.makexml(true, "signInToday")
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.confirmAddress,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote")
                                        },
                                        {
                                            KioskSignInModules.confirmEmail,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote")
                                        },
                                        {
                                            KioskSignInModules.confirmPhones,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote")
                                        },
                                        {
                                            KioskSignInModules.checkList,
                                            CNIcomponent.makexml(true, "missing") + CNIcomponent.makexml(true, "includeNote") +
                                            CNIcomponent.makexml(true, "patientDontFix") +
                                            CNIcomponent.makexml(
                                                CNIcomponent.makexml(true, 0.ToString()) +
                                                CNIcomponent.makexml(true, 20.ToString()) +
                                                CNIcomponent.makexml(true, 4.ToString()) +
                                                CNIcomponent.makexml(true, 14.ToString()) +
                                                CNIcomponent.makexml(true, 2.ToString()),
                                                "checkList")
                                        }
                                },
                                false,
                                "Signed In")
                        },
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            1),
                            new KioskPageSignInProcedure(
                                "Frames",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Frames", true),
                                1,
                                new KioskSignInModules[] {
                                    KioskSignInModules.prompt,
                                    KioskSignInModules.note
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.prompt,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        }
                                },
                                false,
                                "FRAMES")
                        },
                        { new KioskButtonLink(
                            KioskButtonType.SignIn,
                            2),
                            new KioskPageSignInProcedure(
                                "Contact Lenses",
                                new KioskButtonVisuals(Color.White, Color.Navy, false, false, null, true, "Contact Lenses", true),
                                1,
                                new KioskSignInModules[] {
                                    KioskSignInModules.prompt,
                                    KioskSignInModules.note
                                },
                                new Dictionary<KioskSignInModules, string>() {
                                        {
                                            KioskSignInModules.prompt,
                                            ""
                                        },
                                        {
                                            KioskSignInModules.note,
                                            ""
                                        }
                                },
                                false,
                                "CONTACTS")
                        },
                        { new KioskButtonLink(
                            KioskButtonType.JustText,
                            3),
                            new KioskPageJustText(
                                "Help",
                                new KioskButtonVisuals(Color.White, Color.Black, false, false, null, true, "Help", true),
                                3,
                                "Help Screen",
                                "Here is where you can include information as to what your patients should do, " +
                                "in case they're confused about how to sign in.",
                                "Go Back",
                                24)
                        }
                    })
            };
        }

        /// <summary>
        /// Shows the explanation of the selected configuration. A ListView raises
        /// SelectedIndexChanged when the old item is deselected as well as when the new one is
        /// selected, so moving from one item to another passes through the empty branch first.
        /// MultiSelect is false, so at most one item is ever selected.
        /// </summary>
        private void listViewConfigurations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewConfigurations.SelectedItems.Count == 0)
            {
                // With nothing selected, the read-only explanation box is emptied, so it never
                // shows the text of an item that is no longer selected.
                textBoxConfigExplain.Text = "";
            }
            else
            {
                // The explanation strings use Environment.NewLine between lines. The multiline box
                // with a vertical scroll bar shows each button's description on its own line, and
                // the scroll bar lets the long "LL 4" text be read.
                textBoxConfigExplain.Text = ((KioskPresetConfigWrapper)listViewConfigurations.SelectedItems[0].Tag).explanation;
            }
        }

        /// <summary>
        /// Restyles the single preview label to suggest the selected style. As with the
        /// configuration list, moving between items first passes through the no-selection branch,
        /// which briefly resets the label.
        /// </summary>
        private void listViewStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewStyles.SelectedItems.Count == 0)
            {
                // These four lines undo every property the other branch sets, so the label is left
                // with no image, the Control back color, the WindowText text color and the font
                // captured in the constructor.
                textBoxPreview.Image = null;
                textBoxPreview.BackColor = SystemColors.Control;
                textBoxPreview.ForeColor = SystemColors.WindowText;
                textBoxPreview.Font = defaultFont;
            }
            else
            {
                // The Tag holds the style object itself, so the preview reads its fields directly.
                KioskPresetStyleWrapper thisStyle = (KioskPresetStyleWrapper)listViewStyles.SelectedItems[0].Tag;
                // Only the general back and text colors are shown. The preset's other colors and
                // its button visuals do not appear in the preview.
                textBoxPreview.BackColor = thisStyle.colorGeneralBack;
                textBoxPreview.ForeColor = thisStyle.colorGeneralText;
                // Only the font family comes from the preset; the size stays the label's current
                // size. For example, Crystal Red's 22-point Tahoma shows as Tahoma at the label's
                // size, which the designer sets to 15.75 points. Because the size is read from the
                // label each time, repeated selections keep that size rather than growing.
                textBoxPreview.Font = new Font(
                    thisStyle.fontTypeToUse.FontFamily,
                    textBoxPreview.Font.Size,
                    FontStyle.Bold);
                // The image is drawn on the label behind the "PREVIEW" text. For styles that
                // passed null for the background image, this clears any image left by an earlier
                // selection.
                textBoxPreview.Image = thisStyle.backgroundImage;
            }
        }

        /// <summary>
        /// Closes without assigning either return field. Both stay null, as the constructor set
        /// them, so the caller sees that nothing was chosen.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Copies each list's current selection into its return field and then closes. The two
        /// lists are checked separately, so the admin can apply a configuration alone, a style
        /// alone, or both. The check is for exactly one item, which, since MultiSelect is false,
        /// amounts to "an item is selected". If nothing is selected in either list, the dialog
        /// still closes and both fields stay null.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (listViewConfigurations.SelectedItems.Count == 1)
                returnThisPresetConfig = (KioskPresetConfigWrapper)listViewConfigurations.SelectedItems[0].Tag;
            if (listViewStyles.SelectedItems.Count == 1)
                returnThisPresetStyle = (KioskPresetStyleWrapper)listViewStyles.SelectedItems[0].Tag;
            this.Close();
        }
    }
}
