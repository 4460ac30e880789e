/*
 * Empty base class that the prescription, education-resource and portal-access payload types
 * derive from.
 */
using normeto.libs;
using normeto.opti.utilities;
using System.Data.SqlClient;

namespace normeto.libs.MU
{
    public class Data
    {
        public Data()
        {
        }
    }
}
