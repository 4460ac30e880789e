using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// The saved directions (sigs) of the SIG editor, kept in sig_file one row a sig under its
    /// medication form, where the medication window reads them (NORMETOAdmin.getSIGfiles).
    /// </summary>
    public static class sigListWrapper
    {
        /// <summary>
        /// The stored row of each sig the list view shows, so that an edited or removed sig (the
        /// same object the row carries as Tag) finds its row again.
        /// </summary>
        private static readonly ConditionalWeakTable<sigList, object> fids = new ConditionalWeakTable<sigList, object>();

        private static byte[] toData(sigList sl)
        {
            return Wrapper.StrToByteArray(NORMETOAdmin.XmlSerializeToString(sl));
        }

        /// <summary>
        /// A sig read from storage is written back over its row; a new one is added under its form.
        /// </summary>
        public static void updateSig(NORMETOAdmin admin, sigList sl)
        {
            if (sl == null) return;
            object fid;
            if (fids.TryGetValue(sl, out fid)) admin.updateSIGFile((int)fid, toData(sl));
            else admin.saveSIGFile(sl.Form, toData(sl));
        }

        public static void removeSIG(NORMETOAdmin admin, sigList sl)
        {
            if (sl == null) return;
            object fid;
            if (fids.TryGetValue(sl, out fid))
            {
                admin.removeSIGFile((int)fid);
                fids.Remove(sl);
            }
        }

        /// <summary>
        /// Lists the saved sigs of every medication form, each row tagged with its sigList.
        /// </summary>
        public static void populateListView2(ListView list)
        {
            list.Items.Clear();
            if (list.Columns.Count == 0)
            {
                list.View = View.Details;
                list.FullRowSelect = true;
                list.Columns.Add("Form", 200);
                list.Columns.Add("Directions", 560);
            }
            SelectableItem[] forms = SelectableItem.medforms;
            File[] files = NORMETOAdmin.Admin.getSIGfiles();
            if (files == null) return;
            foreach (File f in files)
            {
                sigList sl = NORMETOAdmin.Deserialize<sigList>(NORMETOAdmin.ByteArrayToStr(f.data), true);
                if (sl == null) continue;
                fids.Add(sl, f.fid);
                ListViewItem item = new ListViewItem(new string[] { SelectableItem.ToString(forms, sl.Form), sl.ToString() });
                item.Tag = sl;
                list.Items.Add(item);
            }
        }
    }
}
