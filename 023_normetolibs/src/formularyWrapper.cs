using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// The practice's drug formulary: one admin file of kind Wrapper.filenumberFormulary that
    /// holds the ordered list of medication orders, as File reads it back (a Formulary).
    /// </summary>
    public static class formularyWrapper
    {
        private static File getFile()
        {
            File[] files = NORMETOAdmin.Admin.getAdminFiles(Wrapper.filenumberFormulary);
            return files != null && files.Length > 0 ? files[0] : null;
        }

        /// <summary>
        /// The stored orders in their saved order; an empty list when none are stored.
        /// </summary>
        public static List<MedicationOrder> listMedications()
        {
            File file = getFile();
            if (file == null || file.data == null) return new List<MedicationOrder>();
            Formulary f = NORMETOAdmin.Deserialize<Formulary>(Wrapper.ByteArrayToStr(file.data), true);
            return f != null && f.Medication != null ? f.Medication : new List<MedicationOrder>();
        }

        private static void save(NORMETOAdmin admin, List<MedicationOrder> meds)
        {
            byte[] data = Wrapper.StrToByteArray(NORMETOAdmin.XmlSerializeToString(new Formulary { Medication = meds }));
            File file = getFile();
            if (file == null) admin.saveAdminFile(Wrapper.filenumberFormulary, data);
            else admin.updateAdminFile(file.fid, data);
        }

        /// <summary>
        /// An order for a drug already listed replaces that entry in place; any other is added at
        /// the end.
        /// </summary>
        public static void addMedication(NORMETOAdmin admin, MedicationOrder md)
        {
            if (md == null) return;
            List<MedicationOrder> meds = listMedications();
            int i = meds.FindIndex(m => m.Drug != null && m.Drug.Equals2(md.Drug));
            if (i >= 0) meds[i] = md;
            else meds.Add(md);
            save(admin, meds);
        }

        public static void removeMedication(NORMETOAdmin admin, MedicationOrder md)
        {
            if (md == null) return;
            List<MedicationOrder> meds = listMedications();
            int i = meds.FindIndex(m => m.Drug != null && m.Drug.Equals2(md.Drug));
            if (i < 0) return;
            meds.RemoveAt(i);
            save(admin, meds);
        }

        /// <summary>
        /// Swaps the entry at index with the one above it; the top entry stays where it is.
        /// </summary>
        public static void moveUp(NORMETOAdmin admin, int index)
        {
            List<MedicationOrder> meds = listMedications();
            if (index < 1 || index >= meds.Count) return;
            MedicationOrder m = meds[index];
            meds[index] = meds[index - 1];
            meds[index - 1] = m;
            save(admin, meds);
        }

        /// <summary>
        /// Swaps the entry at index with the one below it; the last entry stays where it is.
        /// </summary>
        public static void moveDown(NORMETOAdmin admin, int index)
        {
            List<MedicationOrder> meds = listMedications();
            if (index < 0 || index >= meds.Count - 1) return;
            MedicationOrder m = meds[index];
            meds[index] = meds[index + 1];
            meds[index + 1] = m;
            save(admin, meds);
        }

        /// <summary>
        /// Lists the orders in their stored order, each row tagged with its MedicationOrder.
        /// </summary>
        public static void populateListView(ListView list)
        {
            list.Items.Clear();
            if (list.Columns.Count == 0)
            {
                list.View = View.Details;
                list.FullRowSelect = true;
                list.Columns.Add("Medication", 300);
                list.Columns.Add("Sig", 300);
                list.Columns.Add("Dispense", 160);
            }
            foreach (MedicationOrder mo in listMedications())
            {
                ListViewItem item = new ListViewItem(new string[] {
                    mo.Drug != null ? mo.Drug.ToString(Medication.DisplayText.FreeTextEnabled) : string.Empty,
                    mo.directionString(), mo.fillString() });
                item.Tag = mo;
                list.Items.Add(item);
            }
        }
    }
}
