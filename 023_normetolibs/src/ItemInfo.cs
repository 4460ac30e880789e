/*
 * Identifies one stored item by parent type, table, item type and numeric id, and can load that
 * item into the item field. ToString and the string constructor convert the four identifying
 * fields to and from a small XML string under the keys pt, tb, t and i. getStrFromList and
 * getListFromStr join and split such strings with commas. retrieveItem picks the storage call from
 * the parent type and item type. Equality compares only the four identifying fields, so item and
 * the audit wrappers play no part in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.opti.utilities;
namespace normeto.libs
{
    [Serializable]
    public class ItemInfo : IEquatable<ItemInfo>
    {
        public ParentType parentType;
        public string table = null;
        public ItemType type;
        public long itemId = 0;
        public object item = null;

        /// <summary>
        /// Audit wrappers returned by the file query in retrieveItem. They are excluded from both
        /// binary and XML serialization, so a deserialized copy has null here.
        /// </summary>
        [NonSerialized()]
        [System.Xml.Serialization.XmlIgnore]
        public List<AuditLog_RecordAction.AddWrapper> alAddWrapListFile = null;

        public ItemInfo() { }

        public ItemInfo(ParentType parentType, string table, ItemType type, long itemId, object item)
        {
            this.parentType = parentType;
            this.table = table;
            this.type = type;
            this.itemId = itemId;
            this.item = item;
        }

        /// <summary>
        /// Reads back what ToString writes. item is not part of the string and stays null until
        /// retrieveItem runs.
        /// </summary>
        public ItemInfo(string xml)
        {
            parentType = (ParentType)CNIcomponent.getIntFromXML(xml, "pt");
            table = CNIcomponent.getStrFromXML(xml, "tb");
            type = (ItemType)CNIcomponent.getIntFromXML(xml, "t");
            itemId = CNIcomponent.getLongFromXML(xml, "i");
        }

        public sealed override string ToString()
        {
            string itemInfoStr = null;
            itemInfoStr = CNIcomponent.updateXML(itemInfoStr, "pt", ((int)parentType).ToString());
            itemInfoStr = CNIcomponent.updateXML(itemInfoStr, "tb", table);
            itemInfoStr = CNIcomponent.updateXML(itemInfoStr, "t", ((int)type).ToString());
            itemInfoStr = CNIcomponent.updateXML(itemInfoStr, "i", itemId.ToString());
            return itemInfoStr;
        }

        public bool Equals(ItemInfo other)
        {
            if (other == null)
                return false;
            return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal, and exactly one null is not. Otherwise parentType, table (ordinal
        /// string compare), type and itemId must all match.
        /// </summary>
        public static bool Equals(ItemInfo a, ItemInfo b)
        {
            if (a == null && b == null)
                return true;
            if (a == null && b != null || a != null && b == null)
                return false;
            if (!Object.Equals(a.parentType, b.parentType))
                return false;
            if (!String.Equals(a.table, b.table))
                return false;
            if (!Object.Equals(a.type, b.type))
                return false;
            if (!Object.Equals(a.itemId, b.itemId))
                return false;
            return true;
        }

        /// <summary>
        /// Puts a comma before and after every entry, so items A and B give ",A,B,"; a null or
        /// empty list gives an empty string.
        /// </summary>
        public static string getStrFromList(List<ItemInfo> list)
        {
            if (!ValneVo.NotNullOrEmpty(list))
                return String.Empty;
            System.Text.StringBuilder listStrBld = new System.Text.StringBuilder();
            listStrBld.Append(",");
            for (int i = 0; i < list.Count; i++)
                listStrBld.Append(list[i].ToString()).Append(",");
            return listStrBld.ToString();
        }

        /// <summary>
        /// Splits on commas and drops the empty pieces left by the leading and trailing commas, so
        /// the round trip relies on no item string containing a comma. A null or empty string
        /// returns null.
        /// </summary>
        public static List<ItemInfo> getListFromStr(string str)
        {
            if (String.IsNullOrEmpty(str))
                return null;
            List<ItemInfo> list = null;
            List<string> itemStrList = NORMETOString.Split(str, new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (ValneVo.NotNullOrEmpty(itemStrList))
            {
                foreach (string itemStr in itemStrList)
                    ValneVo.AddValue(ref list, new ItemInfo(itemStr));
            }
            return list;
        }

        public static void retrieveItemsForList(List<ItemInfo> list)
        {
            if (!ValneVo.NotNullOrEmpty(list))
                return;
            foreach (ItemInfo itemInfo in list)
                itemInfo.retrieveItem();
        }

        /// <summary>
        /// Loads the object named by parentType and type into item and returns whether it was
        /// found. The audit wrappers are reset first so a failed call keeps none from an earlier
        /// one, and ids below 1 fail at once. Combinations not handled below return false and leave
        /// item unchanged.
        /// </summary>
        public bool retrieveItem()
        {
            alAddWrapListFile = null;
            if (itemId < 1)
                return false;
            if (parentType.Equals(ParentType.ehrFile))
            {
                AuditLog_RecordAction.AddWrapper wrapper = null;
                // Convert.ToInt32 throws OverflowException for ids outside the int range.
                File file = NORMETOAdmin.Admin.getEHRFile(Convert.ToInt32(itemId), out wrapper);
                if (file == null)
                    return false;
                // Orders and results have their stored bytes turned into a string and deserialized
                // into file.obj; other types return the file without setting obj here.
                if (type.Equals(ItemType.Order))
                    file.obj = NORMETOAdmin.Deserialize<BasicOrder>(Wrapper.ByteArrayToStr(file.data), true);
                else if (type.Equals(ItemType.Result))
                    file.obj = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(file.data), true);
                item = file;
                return true;
            }
            else if (parentType.Equals(ParentType.fileWithData))
            {
                List<FileWrapper> fwList = null;
                // The query fills both the file list and the audit wrappers; only the first file
                // is used.
                NORMETOAdmin.Admin.patFileSelect((int?)itemId, null, null, null, null, false, false, out fwList, out alAddWrapListFile);
                if (!ValneVo.NotNullOrEmpty(fwList))
                    return false;
                item = fwList[0].file;
                return true;
            }
            else if (parentType.Equals(ParentType.other))
            {
                // Groups are selected by id through their list containers, and the first entry is
                // taken.
                if (type.Equals(ItemType.OrderGroup))
                {
                    OrderGroup.ListContainer ogListContainer = new OrderGroup.ListContainer();
                    ogListContainer.select((long?)itemId, null, null, null, null, null, false);
                    if (!NORMETOObjectListContainer_Base<OrderGroup>.NotNullOrEmpty(ogListContainer))
                        return false;
                    item = ogListContainer.list[0];
                    return true;
                }
                else if (type.Equals(ItemType.ResultGroup))
                {
                    ResultGroup.ListContainer rgListContainer = new ResultGroup.ListContainer();
                    rgListContainer.select((long?)itemId, null, null, null, null, null, false);
                    if (!NORMETOObjectListContainer_Base<ResultGroup>.NotNullOrEmpty(rgListContainer))
                        return false;
                    item = rgListContainer.list[0];
                    return true;
                }
            }
            return false;
        }

        public enum ItemType { None, Order, Result, OrderGroup, ResultGroup, File }
        public enum ParentType { ehrFile, fileWithData, other }
    }
}
