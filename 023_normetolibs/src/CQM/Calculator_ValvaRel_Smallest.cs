/*
 * Adds no members to Calculator_Smallest; Calculator_ValvaRel_Small.convertToSmallest creates it.
 */
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class Calculator_ValvaRel_Smallest : Calculator_Smallest
    {
    }
}
