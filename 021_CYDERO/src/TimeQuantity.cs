/*
 * Plain holder for a timing specification: quantity with units, interval, duration, TimeStamp
 * start and end, and text qualifiers.
 */
namespace CYDERO
{
    public class TimeQuantity
    {
        public CompositeQuantityWithUnits quantity;
        public Composite interval;
        public string duration;
        public TimeStamp startDateTime;
        public TimeStamp endDateTime;
        public string priority;
        public string condition;
        public string text;
        public string conjunction;
        public Composite orderSequencing;
    }
}
