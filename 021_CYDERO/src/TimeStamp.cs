/*
 * Pairs a nullable DateTime with a string giving its degree of precision.
 */
using System;

namespace CYDERO
{
    public class TimeStamp
    {
        public DateTime? time;
        public string degreeOfPrecision;
    }
}
