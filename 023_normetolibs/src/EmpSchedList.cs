using normeto.opti.utilities;
using MySql.Data.MySqlClient;
using System.Xml.Serialization;
using normeto.opti.uts;

namespace normeto.libs
{
    /// <summary>
    /// A list of schedules for one or many employees.
    /// </summary>
    public class EmpSchedList : NORMETOObjectListContainer<EmpSched>
    {
        public EmpSchedList()
            : base()
        {
        }
    }
}
