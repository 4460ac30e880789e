/*
 * Plain holder for eight untyped string components, numbered in order, with no behavior of its
 * own.
 */
namespace CYDERO
{
    public class Composite
    {
        public string component1;
        public string component2;
        public string component3;
        public string component4;
        public string component5;
        public string component6;
        public string component7;
        public string component8;
    }
}
