using System;
using System.Xml.Serialization;

/// <remarks>Event of MainService.fetchAsync (wsdl shape).</remarks>
public delegate void fetchCompletedEventHandler(object sender, fetchCompletedEventArgs e);

namespace normeto.opti.codesafe
{
    // The request document that CodeSafe.sendMessage serializes: prmi/data/rbplus/call, the same
    // path the replies are read from (prmi/data/rbplus/reply). Only the members CodeSafe sets.

    /// <remarks/>
    [Serializable()]
    [XmlRoot("prmi", Namespace = "", IsNullable = false)]
    public class prmi
    {
        public string key_client;
        public string key_user;
        public long timestamp;
        public string client_machine;
        public string client_os;
        public string client_ip;
        public prmiData data;
    }

    /// <remarks/>
    [Serializable()]
    public class prmiData
    {
        [XmlArray("rbplus")]
        [XmlArrayItem("call", IsNullable = false)]
        public prmiDataRbplusCall[] call;
    }

    /// <remarks/>
    [Serializable()]
    public class prmiDataRbplusCall
    {
        public string name;
        [XmlArray("parameters")]
        [XmlArrayItem("parameter", IsNullable = false)]
        public prmiparameter[] parameters;
    }

    /// <remarks/>
    [Serializable()]
    public class prmiparameter
    {
        public string name;
        public string value;

        public prmiparameter() { }

        public prmiparameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    /// <summary>
    /// Outcome of a CodeSafe cross check: whether it passed and the message that goes with it.
    /// </summary>
    public class statusRun
    {
        public bool status;
        public string message;

        public statusRun(bool status, string message)
        {
            this.status = status;
            this.message = message;
        }
    }
}
