using System;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// One row of a contact lens supplier's response table (&lt;cltype&gt;resp): the request it
    /// answers, the supplier's order number, invoice id and status, and the response xml.
    /// </summary>
    [Serializable]
    public class CLResponse : ICloneable
    {
        public int reqid;
        public string ordernum;
        public string invoiceid;
        public string status;
        public string xml;
        public CLProduct.ProductType cltype;

        public CLResponse()
        {
        }

        public CLResponse(int _reqid, string _ordernum, string _invoiceid, string _status, string _xml, CLProduct.ProductType _cltype)
        {
            reqid = _reqid;
            ordernum = _ordernum;
            invoiceid = _invoiceid;
            status = _status;
            xml = _xml;
            cltype = _cltype;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
