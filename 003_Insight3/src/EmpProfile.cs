using System;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// A staff member's log-in to an outside service, kept in that service's third-party employee
    /// table as xml: user name under "a", password under "b" (the same keys as the M2M log-in).
    /// </summary>
    public class EmpProfile
    {
        public string username;
        public string password;

        public EmpProfile(string xml)
        {
            username = CNIcomponent.getStrFromXML(xml, "a") ?? string.Empty;
            password = CNIcomponent.getStrFromXML(xml, "b") ?? string.Empty;
        }

        public EmpProfile(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        public override string ToString()
        {
            return CNIcomponent.makexml(username, "a") + CNIcomponent.makexml(password, "b");
        }
    }
}
