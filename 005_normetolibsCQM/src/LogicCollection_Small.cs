/*
 * Holds the compact entries made by LogicCollection.convertToSmall.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class LogicCollection_Small
    {
        public List<Logic_Small> list;
    }
}
