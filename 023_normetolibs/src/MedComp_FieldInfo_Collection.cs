/*
 * Keeps a list of MedComp_FieldInfo entries ordered by fid, serialized to XML under the names
 * mcFiColl, mcFiFidSortedList and mcFi. Lookups, removals and inserts all compare with
 * MedComp_FieldInfo.CompareFid, so the list has to stay in fid order. Equality compares list
 * contents.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using normeto.opti.utilities;
using normeto.opti.allscript;
using VelteRix;

namespace normeto.libs
{
   [Serializable()]
   [XmlType("mcFiColl")]
   [XmlRoot("mcFiColl")]
   public class MedComp_FieldInfo_Collection : ICloneable_Custom, ICloneable
   {
      #region Variables
      /// <summary>
      /// Null until assigned or filled by update, which passes it by ref so the insert helper can
      /// assign it.
      /// </summary>
      private List<MedComp_FieldInfo> mcFiFidSortedList;
      #endregion

      #region Constructor
      public MedComp_FieldInfo_Collection() { }
      #endregion

      #region Properties
      [XmlArray("mcFiFidSortedList")]
      [XmlArrayItem("mcFi")]
      public List<MedComp_FieldInfo> McFiFidSortedList
      {
         get { return mcFiFidSortedList; }
         set { mcFiFidSortedList = value; }
      }
      #endregion

      #region Object methods
      #region GetHashCode Method
      public override int GetHashCode()
      {
         return base.GetHashCode();
      }
      #endregion

      #region Equals Methods
      public override bool Equals(object obj)
      {
         if (obj == null || !(obj is MedComp_FieldInfo_Collection)) return false;

         MedComp_FieldInfo_Collection other = (MedComp_FieldInfo_Collection)obj;
         return Equals(other);
      }

      public bool Equals(MedComp_FieldInfo_Collection other)
      {
         if (other == null) return false;
         return Equals(this, other);
      }

      /// <summary>
      /// Two nulls are equal and one null is not; otherwise the result is ValneVo.ListEquals on the
      /// two fid-sorted lists.
      /// </summary>
      public static bool Equals(MedComp_FieldInfo_Collection a, MedComp_FieldInfo_Collection b)
      {
         if (a == null && b == null) return true;
         else if ((a == null && b != null) || (a != null && b == null)) return false;

         return ValneVo.ListEquals(a.mcFiFidSortedList, b.mcFiFidSortedList);
      }
      #endregion
      #endregion

      #region Interface Methods
      public Object Clone()
      {
         MedComp_FieldInfo_Collection clone = new MedComp_FieldInfo_Collection();
         Clone(clone, false);
         return clone;
      }

      public Object Clone(bool partial)
      {
         MedComp_FieldInfo_Collection clone = new MedComp_FieldInfo_Collection();
         Clone(clone, partial);
         return clone;
      }

      /// <summary>
      /// Does nothing unless clone is a MedComp_FieldInfo_Collection. Otherwise its list is
      /// replaced by cloneList's copy, with the clone itself passed in the argument array.
      /// </summary>
      public void Clone(Object clone, bool partial)
      {
         if (clone == null || !(clone is MedComp_FieldInfo_Collection)) return;

         MedComp_FieldInfo_Collection cloneMcFiColl = (MedComp_FieldInfo_Collection)clone;
         cloneMcFiColl.mcFiFidSortedList = VelteRix.BasicUtilities.cloneList(mcFiFidSortedList, partial, !partial, partial, new object[] { cloneMcFiColl });
      }
      #endregion

      #region Static Methods
      public static MedComp_FieldInfo getMcFiForFid(MedComp_FieldInfo_Collection mcFiColl, int fid)
      {
         if (mcFiColl == null) return null;
         return mcFiColl.getMcFiForFid(fid);
      }
      #endregion

      #region Insntance Methods
      /// <summary>
      /// The search key has no owner. When no entry has this fid, a new entry owned by this
      /// collection is returned without being added; it is stored only once it is passed to update.
      /// </summary>
      public MedComp_FieldInfo getMcFiForFid(int fid)
      {
         var search = new MedComp_FieldInfo(null, fid);
         var ret = ValneVo.SearchList_GetFirstMatching(search, mcFiFidSortedList, MedComp_FieldInfo.CompareFid());
         if (ret == null) ret = new MedComp_FieldInfo(this, fid);
         return ret;
      }

      /// <summary>
      /// An entry reporting isEmpty removes every entry with its fid; any other entry is inserted
      /// at its fid position.
      /// </summary>
      public void update(MedComp_FieldInfo mcFi)
      {
         if (mcFi == null) return;
         if (mcFi.isEmpty()) ValneVo.RemoveAllMatching(mcFi, mcFiFidSortedList, MedComp_FieldInfo.CompareFid());
         else ValneVo.InsertIntoSortedList(ref mcFiFidSortedList, mcFi, MedComp_FieldInfo.CompareFid());
      }
      #endregion
   }
}
