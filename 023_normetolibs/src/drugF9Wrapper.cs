using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// The systemic medications offered on F9: one admin file of kind Wrapper.filenumberDrugF9List
    /// that holds the ordered list, as File reads it back (a DrugList).
    /// </summary>
    public static class drugF9Wrapper
    {
        private static File getFile()
        {
            File[] files = NORMETOAdmin.Admin.getAdminFiles(Wrapper.filenumberDrugF9List);
            return files != null && files.Length > 0 ? files[0] : null;
        }

        /// <summary>
        /// The stored medications in their saved order; an empty list when none are stored.
        /// </summary>
        public static List<Medication> listMedications()
        {
            File file = getFile();
            if (file == null || file.data == null) return new List<Medication>();
            DrugList d = NORMETOAdmin.Deserialize<DrugList>(Wrapper.ByteArrayToStr(file.data), true);
            return d != null && d.Medication != null ? d.Medication : new List<Medication>();
        }

        private static void save(NORMETOAdmin admin, List<Medication> meds)
        {
            byte[] data = Wrapper.StrToByteArray(NORMETOAdmin.XmlSerializeToString(new DrugList { Medication = meds }));
            File file = getFile();
            if (file == null) admin.saveAdminFile(Wrapper.filenumberDrugF9List, data);
            else admin.updateAdminFile(file.fid, data);
        }

        /// <summary>
        /// A drug already listed (the same RxNorm code: an edit of its class or override text) is
        /// replaced in place; any other is added at the end.
        /// </summary>
        public static void addMedication(NORMETOAdmin admin, Medication md)
        {
            if (md == null) return;
            List<Medication> meds = listMedications();
            int i = meds.FindIndex(m => string.Equals(m.RxCode, md.RxCode));
            if (i >= 0) meds[i] = md;
            else meds.Add(md);
            save(admin, meds);
        }

        public static void removeMedication(NORMETOAdmin admin, Medication md)
        {
            if (md == null) return;
            List<Medication> meds = listMedications();
            int i = meds.FindIndex(m => m.Equals2(md));
            if (i < 0) return;
            meds.RemoveAt(i);
            save(admin, meds);
        }

        /// <summary>
        /// Swaps the entry at index with the one above it; the top entry stays where it is.
        /// </summary>
        public static void moveUp(NORMETOAdmin admin, int index)
        {
            List<Medication> meds = listMedications();
            if (index < 1 || index >= meds.Count) return;
            Medication m = meds[index];
            meds[index] = meds[index - 1];
            meds[index - 1] = m;
            save(admin, meds);
        }

        /// <summary>
        /// Swaps the entry at index with the one below it; the last entry stays where it is.
        /// </summary>
        public static void moveDown(NORMETOAdmin admin, int index)
        {
            List<Medication> meds = listMedications();
            if (index < 0 || index >= meds.Count - 1) return;
            Medication m = meds[index];
            meds[index] = meds[index + 1];
            meds[index + 1] = m;
            save(admin, meds);
        }

        /// <summary>
        /// Lists the medications in their stored order, each row tagged with its Medication.
        /// </summary>
        public static void populateListView(ListView list)
        {
            list.Items.Clear();
            if (list.Columns.Count == 0)
            {
                list.View = View.Details;
                list.FullRowSelect = true;
                list.Columns.Add("Medication", 360);
                list.Columns.Add("Form", 200);
                list.Columns.Add("Route", 200);
            }
            foreach (Medication m in listMedications())
            {
                ListViewItem item = new ListViewItem(new string[] { m.ToString(), m.Form ?? string.Empty, m.Route ?? string.Empty });
                item.Tag = m;
                list.Items.Add(item);
            }
        }
    }
}
