/*
 * Each test sets up a record, opens the admin dialog for it with a lambda standing in for the
 * Defaults page's handler, sets controls found by name, clicks the dialog's button, and reads the
 * record back from the database. The handler gets the edited object as its sender and stores it
 * with the wrapper's static save call. All tests share NORMETOAdmin.Admin and its database, so
 * tick-based codes and notes keep each run's rows apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 009 Admin drug tables, each dialog as Admin > Defaults (adminPage_def) opens it and with the page's own
    // handler behind it (updateDrugSystemic, updateDrugSig, updateDrugInteraction): what the dialog hands back
    // is stored and read back from the database.
    public class AdminDrugTablesTests
    {
        /// <summary>
        /// The search is recursive, and Single throws if the name is missing or appears twice, so a
        /// renamed designer control fails the test at lookup.
        /// </summary>
        static T find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        [Fact]
        public void SystemicDrugEditedAsAClassIsStoredWithItsOverride()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // The tick count makes the code unique, so the Single lookups find only this run's
            // drug even though rows from earlier runs stay in the database.
            string code = "RX" + DateTime.Now.Ticks;
            Medication drug = new Medication();
            drug.RxCode = code;
            drug.Generic = "Timolol";
            drug.NotAClass = true;
            drugF9Wrapper.addMedication(admin, drug);
            // f9SysMedListView_DoubleClick: the listed drug opens in the dialog.
            Medication listed = drugF9Wrapper.listMedications().Single(m => m.RxCode == code);
            // The dialog passes the edited Medication as sender, and the Single read-back below
            // needs this save to leave exactly one row with the code.
            EventHandler updateDrugSystemic = (s, e) => drugF9Wrapper.addMedication(admin, (Medication)s);
            adminPage_MedAdd dlg = new adminPage_MedAdd(admin, updateDrugSystemic, new medicationWrapper(listed, 0));
            dlg.Show();

            // Checking the class box is expected to clear NotAClass, and Generic staying Timolol
            // shows the dialog started from the listed drug.
            find<CheckBox>(dlg, "checkBoxClass").Checked = true;
            find<TextBox>(dlg, "textBoxOverride").Text = "Beta blockers (eye drops)";
            find<Button>(dlg, "button1").PerformClick();

            Medication back = drugF9Wrapper.listMedications().Single(m => m.RxCode == code);
            Assert.False(back.NotAClass);
            Assert.Equal("Beta blockers (eye drops)", back.FreeText);
            Assert.Equal("Timolol", back.Generic);
        }

        [Fact]
        public void SigDirectionsAddedAreSavedUnderTheirForm()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string note = "one drop " + DateTime.Now.Ticks;
            EventHandler updateDrugSig = (s, e) => sigListWrapper.updateSig(admin, (sigList)s);
            // btnAdd_Click with the SIG panel shown.
            adminPage_MedSig dlg = new adminPage_MedSig(updateDrugSig,
                new sigList(string.Empty, new List<MedOrderSIG>(), true, true));
            dlg.Show();

            ComboBox form = find<ComboBox>(dlg, "comboBoxForm");
            form.SelectedIndex = 1;
            // The code is read from the combo after selecting it, so the assertion compares
            // against whatever the second item maps to.
            string formCode = SelectableItem.getCode(form);
            find<NumericUpDown>(dlg, "numericUpDownMedAmountNum").Value = 1;
            find<NumericUpDown>(dlg, "numericUpDownMedFreqNum").Value = 2;
            find<TextBox>(dlg, "textBoxOverride").Text = note;
            // Add puts the direction into the list before Save hands the sigList to the handler;
            // saving without it leaves no direction, and Assert.Single fails.
            find<Button>(dlg, "buttonAdd").PerformClick();
            find<Button>(dlg, "buttonSave").PerformClick();

            ListView lv = new ListView();
            // The stored sig lists are read back through the Tags of a throwaway ListView.
            sigListWrapper.populateListView2(lv);
            // The null check skips stored lists that carry no directions.
            sigList back = lv.Items.Cast<ListViewItem>().Select(i => (sigList)i.Tag)
                .Single(sl => sl.SIG != null && sl.SIG.Any(d => d.FreeText == note));
            Assert.Equal(formCode, back.Form);
            MedOrderSIG dir = Assert.Single(back.SIG);
            Assert.Equal(1, dir.PeriodicAmount.Value);
            Assert.Equal(2, dir.Rate.Occurances);
        }

        [Fact]
        public void InteractionEditedKeepsItsRowWithTheNewSeverity()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string code = "RX" + DateTime.Now.Ticks;
            DrugInteraction di = new DrugInteraction();
            di.DrugA = new Medication { RxCode = code, Generic = "Warfarin" };
            di.DrugB = new Medication { RxCode = "1191", Generic = "Aspirin" };
            di.Severity = "255604002";
            // The pair is saved first so the dialog opens an existing row, as a double-click on
            // the list would.
            new drugInteractionWrapper(di).save(NORMETOAdmin.DataViewType.None);
            drugInteractionWrapper listed = drugInteractionWrapper.retrieveFromDatabase2()
                .Single(w => w.interaction.DrugA.RxCode == code);
            EventHandler updateDrugInteraction = (s, e) => ((drugInteractionWrapper)s).save(NORMETOAdmin.DataViewType.None);
            // The interactions list's double-click (adminPage_def.4) opens the stored pair.
            adminPage_InteractionAdd dlg = new adminPage_InteractionAdd(admin, updateDrugInteraction, listed);
            dlg.Show();

            ComboBox severity = find<ComboBox>(dlg, "drugAcmbSeverity");
            severity.SelectedIndex = severity.Items.Count - 1; // Fatal
            string chosen = SelectableItem.getCode(severity);
            find<Button>(dlg, "button1").PerformClick();

            // Assert.Single checks that the edit updated the stored row instead of adding a second
            // one with the same drug.
            drugInteractionWrapper back = Assert.Single(drugInteractionWrapper.retrieveFromDatabase2()
                .Where(w => w.interaction.DrugA.RxCode == code));
            Assert.Equal(chosen, back.interaction.Severity);
            Assert.Equal("1191", back.interaction.DrugB.RxCode);
        }
    }
}
