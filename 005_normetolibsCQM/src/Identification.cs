/*
 * Builds a tree of identifiers in which any node can own a child collection, and each collection
 * keeps its items sorted by an integer split index. The first addSub on a node creates its child
 * collection, with a back-reference to that node and the given split type. addSub then passes the
 * item to the collection's add, which points the item at the collection and inserts it in order.
 * Links therefore run both ways: node to collection through subColl, collection to node through
 * parent, and item to collection through parentColl.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    [Serializable]
    public class IdentificationCollection
    {
        public Identification parent;                                      //Number_cqm157, , //Number_cqm157.????
        public EnumTypes_CQM.SplitType splitType;
        public List<Identification> list;



        public IdentificationCollection()
        {

        }

        public IdentificationCollection(Identification parent, EnumTypes_CQM.SplitType splitType)
        {
            this.parent = parent;
            this.splitType = splitType;
        }





        public void add(Identification item)
        {
            if (item == null) return;
            item.parentColl = this;

            // The list is passed by ref so the helper can assign the field itself. This matters
            // because list is still null after either constructor.
            ValneVo.InsertIntoSortedList<Identification>(ref list, item, Identification.CompareSplitIndex());
        }
    }



    [Serializable]
    public class Identification
    {



        public IdentificationCollection parentColl;
        public Int32 splitIndex;                                            //10st10, 7590, 94ar3
        public String identifierStr;                                        //cqm157, cqm157.123, 2and01
        public IdentificationCollection subColl;            //null


        //////Comparers//////////////////
        [NonSerialized, XmlIgnore]
        private static IComparer<Identification> SplitIndexComparer;        //CompareSplitIndex

        public class ComparerClasses
        {
            public class CompareSplitIndex : IComparer<Identification>
            {
                public int Compare(Identification a, Identification b) { return CompareStatic(a, b); }

                public static int CompareStatic(Identification a, Identification b)
                {
                    return NORMETOInt.CompareNormal().Compare(a.splitIndex, b.splitIndex);
                }
            }
        }




        public Identification()
        {

        }

        public Identification(Int32 splitIndex, String identifierStr)
        {
            this.splitIndex = splitIndex;
            this.identifierStr = identifierStr;
        }




        public void addSub(EnumTypes_CQM.SplitType splitType, Identification item)
        {
            if (item == null) return;
            if(subColl == null)
            {
                // splitType only counts on the first call for this node. Later calls reuse the
                // existing collection and ignore their splitType argument.
                subColl = new IdentificationCollection(this, splitType);
            }


            subColl.add(item);
        }



        //////Comparer Startup//////////////

        public static IComparer<Identification> CompareSplitIndex()
        {
            if (SplitIndexComparer == null) SplitIndexComparer = new ComparerClasses.CompareSplitIndex();
            return SplitIndexComparer;
        }
    }
}
