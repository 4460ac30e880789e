/*
 * Groups inventory item wrappers under one collection name and sums their figures. getTransCount
 * adds up each item's transaction count and calculateTotalProfit adds up each item's profit.
 * calculateStats combines each item's stats after that item's margin is computed. CompareName
 * orders wrappers by collection name, with null names first.
 */
using System;
using System.Collections.Generic;
using VelteRix;

namespace normeto.libs
{
    public class CollectionWrapper
    {
        // Members
        public string collection;
        /// <summary>
        /// Every constructor creates this list, so the methods iterate it without a null check.
        /// </summary>
        public List<InventoryItemWrapper> itemWrapList;
        public InventoryStats stats;

        // Comparers
        [NonSerialized]
        private static IComparer<CollectionWrapper> NameComparer;

        // Constructors
        public CollectionWrapper()
        {
            this.itemWrapList = new List<InventoryItemWrapper>();
        }
        public CollectionWrapper(InventoryItemWrapper firstUpc)
        {
            this.itemWrapList = new List<InventoryItemWrapper>();
            this.itemWrapList.Add(firstUpc);
            // The collection name is taken from the first item's class; nothing here checks that
            // later items share it.
            this.collection = firstUpc.itemClass.collection;
        }
        public CollectionWrapper(InventoryClass itemClass, Trans trans)
        {
            this.itemWrapList = new List<InventoryItemWrapper>();
            this.collection = itemClass.collection;
            this.itemWrapList.Add(new InventoryItemWrapper(itemClass, trans));
        }
        public CollectionWrapper(string collection)
        {
            this.itemWrapList = new List<InventoryItemWrapper>();
            this.collection = collection;
        }

        // Methods
        public int getTransCount()
        {
            int count = 0;
            foreach (InventoryItemWrapper itemWrap in this.itemWrapList)
                count += itemWrap.transList.Count;
            return count;
        }
        public InventoryStats calculateStats(int locid, long totalProfit)
        {
            // Each call replaces the stored stats, so repeated calls do not accumulate.
            stats = new InventoryStats();

            foreach (InventoryItemWrapper wrap in itemWrapList)
            {
                InventoryStats statsWrap = wrap.calculateStats(locid, totalProfit);
                // The margin is computed on each item's stats before they are added to the total.
                statsWrap.calculateMargin();
                stats.addStats(statsWrap);
            }

            return this.stats;
        }
        public long calculateTotalProfit()
        {
            long totalProfit = 0;
            foreach (InventoryItemWrapper wrap in itemWrapList)
                totalProfit += wrap.calculateTotalProfit();
            return totalProfit;
        }

        // Comparers
        public static IComparer<CollectionWrapper> CompareName()
        {
            // The comparer is created on first use, and the same instance is returned after that.
            if (CollectionWrapper.NameComparer == null)
                CollectionWrapper.NameComparer = new ComparerClasses.CompareName();
            return CollectionWrapper.NameComparer;
        }

        public class ComparerClasses
        {
            // Constructors
            public ComparerClasses()
            {
            }

            // Comparer Classes
            public class CompareName : IComparer<CollectionWrapper>
            {
                public int Compare(CollectionWrapper wrapA, CollectionWrapper wrapB)
                {
                    // Null names sort before any name and equal each other: null against "Alpha"
                    // gives -1 and "Beta" against null gives 1; two non-null names use
                    // string.CompareTo, which is culture-sensitive.
                    if (wrapA.collection == null)
                    {
                        if (wrapB.collection == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (wrapB.collection == null)
                            return 1;
                        else
                            return wrapA.collection.CompareTo(wrapB.collection);
                    }
                }
                public CompareName()
                {
                    
                }
            }
        }
    }
}
