/*
 * Typed list of PaintObj items built on CollectionBase, whose inner List stores them; the indexer
 * casts each stored item back to PaintObj.
 */
using System.Collections.Generic;
using System.Collections;


namespace Insight3
{
    public class PaintObjCollection : CollectionBase
    {
        
        public void Add(PaintObj o)
        {
            List.Add(o);    
        }
        public PaintObj this[int index]
        {
            get { return (PaintObj)List[index]; }
            set { List[index] = value; }
        }

        public void Remove(PaintObj o)
        {
            // Removes only the first matching entry.
            List.Remove(o);
        }
    }
}
