/*
 * Runs one pass through the RDX client: builds a sample patient, sends it under a store id, prints
 * the returned id, then posts a check-in queue entry for 12:30 on the current day.
 */
using normeto.opti.utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.opti.topconrdx
{
    public class Program
    {
        static public void Main(string[] args)
        {
            // Adds TLS 1.1 and 1.2 to the protocols already enabled. Creating RDX below runs its
            // static constructor, which then replaces this set with TLS 1.2 alone.
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            // The null is cast to string to pick the JSON-text constructor over the GrantToken
            // one; with no stored token, the first request fetches one.
            RDX rdx = new RDX((string)null, "YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET","");

            Patient p = new Patient();
            p.resourceType = "Patient";
            p.identifier = new List<Identifier>();
            Identifier identifier = new Identifier();
            identifier.system = "visus-id";
            identifier.value = "100585";
            p.identifier.Add(identifier);

            p.name = new List<Name>();
            Name name = new Name();
            name.family = "Doe";
            name.given = new List<string>();
            name.given.Add("John");
            name.given.Add("Michael");
            p.name.Add(name);

            p.birthDate = "2020-11-23";
            p.gender = "male";
            p.address = new List<Address>();
            Address address = new Address();
            address.city = "Springfield";
            address.line = new List<string>();
            address.line.Add("100 Main Street");
            address.line.Add("Suite 1");

            address.postalCode = "00000";
            address.state = "TX";
            address.use = "home";
            address.type = "both";
            p.address.Add(address);

            p.telecom = new List<Telecom>();
            Telecom telecom = new Telecom();
            telecom.system = "phone";
            telecom.use = "home";
            telecom.value = "555-010-0100";
            p.telecom.Add(telecom);

            p.communication = new List<Communication>();
            Communication communication = new Communication();
            communication.language = new Language();
            communication.language.id = "en";
            p.communication.Add(communication);

            // addPatient prefixes the store id to the identifier, so the record goes out as
            // "0327100585".
            Patient res = rdx.addPatient(p, "0327");
            Console.WriteLine("id:" + res.id);

            Queue q = new Queue();

            DateTime now = DateTime.Now;

            // Subtracting the current hour, minute and second and adding 12 and 30 gives 12:30:00
            // today; for example, 09:14:05 becomes 12:30:00. The text uses the current culture's
            // format with Z appended.
            q.appointmentDateTime = now
                .AddHours(-now.Hour + 12)
                .AddMinutes(-now.Minute + 30)
                .AddSeconds(-now.Second)
                .ToString() + "Z";

            q.transactionDateTime = DateTime.Now;
            q.storeId = "12345";
            q.patientId = "100585";
            q.state = "CHECK_IN";
            rdx.addQueue(q);
        }
    }
}
