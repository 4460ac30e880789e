/*
 * Describes one piece of a string with its position and a kind, Number or Other. A Number piece
 * gets its decimal value parsed when it is constructed. StringSegmentCollection counts the pieces
 * of each kind.
 */
using System;
using System.Collections.Generic;

namespace normeto.libs
{
    public class StringSegment
    {
        public int index;
        public string segment;
        public enum Type
        {
            Number,
            Other
        }
        public Nullable<Type> type;
        public Nullable<decimal> number;
        
        public StringSegment(int index, string segment, Nullable<StringSegment.Type> type)
        {
            this.index = index;
            this.segment = segment;
            this.type = type;
            if (type.HasValue)
            {
                // The result is ignored. number stays null when the type is Other or the text does
                // not parse, for example "007" gives 7 while "x1" leaves null.
                bool resultGetNumber = getNumber(this.segment, this.type.Value, ref number);
            }
        }
        /// <summary>
        /// Returns true only for Number segments whose text decimal.TryParse accepts with the
        /// current culture. In every other case the ref argument is left untouched.
        /// </summary>
        public bool getNumber(string segment, Type type, ref Nullable<decimal> number)
        {
            if (type.Equals(Type.Number))
            {
                decimal output;
                bool resultTryParse = decimal.TryParse(segment, out output);
                if (resultTryParse)
                {
                    number = output;
                    return true;
                }
            }
            return false;
        }
    }
    public class StringSegmentCollection
    {
        public List<StringSegment> stringSegList;
        public StringSegmentCollection()
        {
            this.stringSegList = new List<StringSegment>();
        }
        public StringSegmentCollection(List<StringSegment> stringSegList)
        {
            this.stringSegList = stringSegList;
        }
        public int getNumberSegCount()
        {
            int count = 0;
            // Segments with a null type count as neither kind. A null list, which the list
            // constructor allows, makes this loop throw.
            foreach (StringSegment ss in this.stringSegList)
            {
                if (ss.type.HasValue)
                {
                    if (ss.type.Value.Equals(StringSegment.Type.Number))
                        count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Mirror of getNumberSegCount for Other segments; the two counts add up to the list size
        /// only when every segment has a type.
        /// </summary>
        public int getOtherSegCount()
        {
            int count = 0;
            foreach (StringSegment ss in this.stringSegList)
            {
                if (ss.type.HasValue)
                {
                    if (ss.type.Value.Equals(StringSegment.Type.Other))
                        count++;
                }
            }
            return count;
        }
    }
}
