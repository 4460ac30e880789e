/*
 * Models a supplier order request whose body is kept as serialized XML, along with per-location
 * ordering settings. CLRequest stores the raw xml together with a product type. Its two summary
 * methods deserialize that xml into the message class chosen by cltype, then read either the
 * ship-to target or the ordered quantities and products. Both methods report missing parts as
 * "Error: ..." strings instead of throwing, and they swallow any exception. CLOrderSettings
 * converts between an XML fragment holding one tag per field and plain fields: one constructor
 * parses the fragment, and ToString writes the same tags back.
 */
using System;
using normeto.opti.divopt;
using normeto.opti.wisvis;
using normeto.opti.utilities;
using normeto.opti.clx;

namespace normeto.libs
{
    [Serializable]
    public class CLRequest : ICloneable
    {
        public int reqid;
        public int acctid;
        public string ordernum;
        public string xml;
        /// <summary>
        /// True when the status passed to the constructor was 0; the status value itself is not
        /// kept.
        /// </summary>
        public bool batch;
        public DateTime? day;
        public int locid;
        /// <summary>
        /// Selects which message class xml is deserialized into in both summary methods. A value
        /// outside the handled types gives an empty ship-to string and "NA" for the items.
        /// </summary>
        public CLProduct.ProductType cltype;

        public CLRequest()
        {
        }

        public CLRequest(int _reqid, int _acctid, string _ordernum, int _status, DateTime? _day, string _xml, int _locid, CLProduct.ProductType _cltype)
        {
            reqid = _reqid;
            acctid = _acctid;
            ordernum = _ordernum;
            // For example, a status of 0 gives batch = true, while 1 or -1 gives false.
            batch = (_status == 0);
            day = _day;
            xml = _xml;
            locid = _locid;
            cltype = _cltype;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Returns "Patient" or "Office" from the deserialized xml, or an "Error: ..." message when
        /// a needed part is missing or Deserialize returns null. It returns an empty string when
        /// cltype matches no branch or any step throws.
        /// </summary>
        public string getShipToString()
        {
            try
            {
                if (cltype == CLProduct.ProductType.ABB)
                {
                    ABBPORTAL abbOrder = NORMETOAdmin.Deserialize<ABBPORTAL>(xml, true);
                    if (abbOrder == null) return "Error: failed to deserialize ABB portal data";
                    // Only a PURCHASE item that has a patient element ships to the patient; any
                    // other item kind, or no item at all, counts as office.
                    if (abbOrder.Item != null && abbOrder.Item is PURCHASE && ((PURCHASE)abbOrder.Item).PATIENT != null) return "Patient";
                    return "Office";
                }
                else if (cltype == CLProduct.ProductType.OGP)
                {
                    OGPMESSAGE msg = NORMETOAdmin.Deserialize<OGPMESSAGE>(xml, true);
                    if (msg == null) return "Error: failed to deserialize OGP Message data";
                    if (msg.ORDER == null) return "Error: OGPMESSAGE.ORDER is null";
                    if (msg.ORDER.SHIPPING == null) return "Error: OGPMESSAGE.ORDER.SHIPPING is null";
                    // Only the exact flag "Y" means patient; null, "N" or any other value falls
                    // through to office.
                    if (msg.ORDER.SHIPPING.DTP == "Y") return "Patient";
                    return "Office";
                }
                else if (cltype == CLProduct.ProductType.WIS)
                {
                    Request wisOrder = NORMETOAdmin.Deserialize<Request>(xml, true);
                    if (wisOrder == null) return "Error: failed to deserialize WISVIS Request data";
                    // Only the first order in the request decides the ship-to target; any later
                    // orders are ignored.
                    if (!NORMETOArray.NotNullOrEmpty<RequestOrder>(wisOrder.Order)) return "Error: WISVIS Request.Order is null or empty";
                    if (wisOrder.Order[0].Shipping == null) return "Error: WISVIS Request.Order[0].Shipping is null";
                    if (wisOrder.Order[0].Shipping.ShipToPatient == "Y") return "Patient";
                    return "Office";
                }
                else if (cltype == CLProduct.ProductType.DIV)
                {
                    CreateOrderRequest divOrder = NORMETOAdmin.Deserialize<CreateOrderRequest>(xml, true);
                    if (divOrder == null) return "Error: failed to deserialize DIV data";
                    if (divOrder.SoftLensOrder == null) return "Error: DIVOPT CreateOrderRequest.SoftLensOrder is null";
                    // The test runs the other way here: OFF means office, and every other order
                    // type counts as patient.
                    if (divOrder.SoftLensOrder.OrderType == OrderType.OFF) return "Office";
                    return "Patient";
                }
                else if (cltype == CLProduct.ProductType.EDR)
                {
                    edrBatch edrOrder = NORMETOAdmin.Deserialize<edrBatch>(xml, true);
                    if (edrOrder == null) return "Error: failed to deserialize EDR batch data";
                    if (!NORMETOArray.NotNullOrEmpty<edrBatchOrder>(edrOrder.order)) return "Error: EdrBatch.order is null or empty";
                    if (edrOrder.order[0].package == null) return "Error: EdrBatch.order[0].package is null";
                    if (edrOrder.order[0].package.shipTo == null) return "Error: EdrBatch.order[0].package.shipTo is null";
                    if (edrOrder.order[0].package.shipTo.shipToType == "P") return "Patient";
                    return "Office";
                }
                else if (cltype == CLProduct.ProductType.CLX)
                {
                    // This type is not deserialized: the raw xml is searched for the substring
                    // "Address", so any element name or text containing it marks a patient
                    // shipment.
                    if (xml == null) return "Error: CLX - XML string is null";
                    if (xml.Contains("Address")) return "Patient";
                    return "Office";
                }
            }
            catch (Exception)
            {
            }
            // Reached when cltype matches none of the branches, or when an exception was caught
            // from Deserialize, a property access or an indexer.
            return string.Empty;
        }

        /// <summary>
        /// Builds a summary of quantity and product pairs, e.g. ABB lines with quantities 2 and 1
        /// for products A and B give "2:A 1:B ". Returns "NA" when nothing was appended, an "Error:
        /// ..." message when a needed part is missing, and an empty string on any exception.
        /// </summary>
        public string getItemsStr()
        {
            try
            {
                System.Text.StringBuilder items = new System.Text.StringBuilder();
                
                if (cltype == CLProduct.ProductType.ABB)
                {
                    ABBPORTAL abbOrder = NORMETOAdmin.Deserialize<ABBPORTAL>(xml, true);
                    if (abbOrder == null) return "Error: failed to deserialize ABB portal data";
                    // An ABB message without a PURCHASE item or without order lines is not
                    // reported as an error here; the builder stays empty and the result becomes
                    // "NA".
                    if (abbOrder.Item != null && abbOrder.Item is PURCHASE && ((PURCHASE)abbOrder.Item).OrderLine != null)
                    {
                        PURCHASEOrderLine[] lines = ((PURCHASE)abbOrder.Item).OrderLine;
                        for (int x = 0; x < lines.Length; x++)
                            items.Append(lines[x].Quantity.ToString() + ":" + lines[x].ProductID + " ");
                    }
                }
                else if (cltype == CLProduct.ProductType.OGP)
                {
                    OGPMESSAGE msg = NORMETOAdmin.Deserialize<OGPMESSAGE>(xml, true);
                    if (msg == null) return "Error: failed to deserialize OGP Message data";
                    if (msg.ORDER == null) return "Error: OGPMESSAGE.ORDER is null";
                    if (msg.ORDER.LINE_ITEMS == null) return "Error: OGPMESSAGE.ORDER.LINE_ITEMS is null";
                    for (int x = 0; x < msg.ORDER.LINE_ITEMS.Length; x++)
                        items.Append(msg.ORDER.LINE_ITEMS[x].QTY.ToString() + ":" + msg.ORDER.LINE_ITEMS[x].UPC.ToString() + " ");
                }
                else if (cltype == CLProduct.ProductType.WIS)
                {
                    Request wisOrder = NORMETOAdmin.Deserialize<Request>(xml, true);
                    if (wisOrder == null) return "Error: failed to deserialize WISVIS Request data";
                    if (!NORMETOArray.NotNullOrEmpty<RequestOrder>(wisOrder.Order)) return "Error: WISVIS Request.Order is null or empty";
                    if (wisOrder.Order[0].Items == null) return "Error: WISVIS Request.Order[0].Items is null";
                    // As in getShipToString, only the first order's items are listed.
                    for (int x = 0; x < wisOrder.Order[0].Items.Length; x++)
                        items.Append(wisOrder.Order[0].Items[x].Quantity + ":" + wisOrder.Order[0].Items[x].Product.upc + " ");
                }
                else if (cltype == CLProduct.ProductType.DIV)
                {
                    CreateOrderRequest divOrder = NORMETOAdmin.Deserialize<CreateOrderRequest>(xml, true);
                    if (divOrder == null) return "Error: failed to deserialize DIV data";
                    if (divOrder.SoftLensOrder == null) return "Error: DIVOPT CreateOrderRequest.SoftLensOrder is null";
                    if (divOrder.SoftLensOrder.SoftLensOrderItems == null) return "Error: DIVOPT CreateOrderRequest.SoftLensOrder.SoftLensOrderItems is null";
                    for (int x = 0; x < divOrder.SoftLensOrder.SoftLensOrderItems.Length; x++)
                        items.Append(divOrder.SoftLensOrder.SoftLensOrderItems[x].Quantity.ToString() + ":" + divOrder.SoftLensOrder.SoftLensOrderItems[x].UPC + " ");
                }
                else if (cltype == CLProduct.ProductType.EDR)
                {
                    edrBatch edrOrder = NORMETOAdmin.Deserialize<edrBatch>(xml, true);
                    if (edrOrder == null) return "Error: failed to deserialize EDR batch data";
                    if (!NORMETOArray.NotNullOrEmpty<edrBatchOrder>(edrOrder.order)) return "Error: EdrBatch.order is null or empty";
                    if (edrOrder.order[0].package == null) return "Error: EdrBatch.order[0].package is null";
                    if (edrOrder.order[0].package.orderLine == null) return "Error: EdrBatch.order[0].package.orderLine is null";
                    // Only the order lines of the first order's package are read.
                    foreach (edrBatchOrderPackageOrderLine ol in edrOrder.order[0].package.orderLine)
                        items.Append(ol.qty.ToString() + ":" + ol.upc);
                }
                else if (cltype == CLProduct.ProductType.CLX)
                {
                    normeto.opti.clx.CLXRequest clxOrder = NORMETOAdmin.Deserialize<normeto.opti.clx.CLXRequest>(xml, true);
                    if (clxOrder == null) return "Error: failed to deserialize CLX Request data";
                    if (clxOrder.ServiceLines == null) return "Error: CLXRequest.ServiceLines is null";
                    if (clxOrder.ServiceLines.ServiceLine == null) return "Error: CLXRequest.ServiceLines.ServiceLine is null";
                    foreach (ServiceLine ol in clxOrder.ServiceLines.ServiceLine)
                    {
                        // Each service line contributes its quantity, lens product and UPC
                        // separated by spaces; a null Lens throws and yields the empty-string
                        // result.
                        items.Append(ol.Quantity + " " + ol.Lens.Product + " " + ol.UPC);
                    }
                }

                // An empty builder returns "NA" rather than an empty string. This includes a
                // cltype that matches no branch and a message whose line array is empty.
                if (items.ToString().Equals(""))
                    return "NA";

                return items.ToString();
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Ordering settings for one location, read from or written to an XML fragment in which each
    /// field sits under its own short tag.
    /// </summary>
    public class CLOrderSettings
    {
        public string customerid;
        public string name;
        public string address1;
        public string address2;
        public string city;
        public string state;
        public string zip;
        public string phone;
        public bool active;
        public int batchNumber;
        public string password;
        public bool useCatalog2;
        public string ponum;
        public string email;
        /// <summary>
        /// Set only by the XML-parsing constructor; the field-list constructors leave it at 0, and
        /// ToString does not write it.
        /// </summary>
        public int locid;

        /// <summary>
        /// xml must not be null, since IndexOf is called on it first; num is stored as locid and
        /// picks which Loc section to parse.
        /// </summary>
        public CLOrderSettings(string xml, int num)
        {
            locid = num;
            //support for Loc1 and Loc2 store coding
            if(xml.IndexOf("Loc" + num.ToString()) != -1)
                xml = CNIcomponent.getStrFromXML(xml, "Loc" + num.ToString());
            else if(num != 1 && xml.IndexOf("Loc1") != -1)
                xml = CNIcomponent.getStrFromXML(xml, "Loc1");

            // These tag letters must stay in step with the ones ToString writes, or values saved
            // by ToString are read back into the wrong fields.
            customerid = CNIcomponent.getStrFromXML(xml, "a");
            name = CNIcomponent.getStrFromXML(xml, "b");
            address1 = CNIcomponent.getStrFromXML(xml, "c");
            address2 = CNIcomponent.getStrFromXML(xml, "d");
            city = CNIcomponent.getStrFromXML(xml, "e");
            state = CNIcomponent.getStrFromXML(xml, "f");
            zip = CNIcomponent.getStrFromXML(xml, "g");
            phone = CNIcomponent.getStrFromXML(xml, "h");
            active = CNIcomponent.getBoolFromXML(xml, "i");
            batchNumber = CNIcomponent.getIntFromXML(xml, "j");
            password = CNIcomponent.getStrFromXML(xml, "k");
            useCatalog2 = CNIcomponent.getBoolFromXML(xml, "l");
            ponum = CNIcomponent.getStrFromXML(xml, "m");
            email = CNIcomponent.getStrFromXML(xml, "n");
        }

        /// <summary>
        /// Chains to the full constructor with email set to null, so settings built this way write
        /// an email element from a null value.
        /// </summary>
        public CLOrderSettings(string customerid, string name, string address1, string address2, string city, string state, string zip,
                string phone, bool active, int batchNumber, string password, bool useCatalog2, string ponum) : this(customerid, name, address1,
                address2, city, state, zip, phone, active, batchNumber, password, useCatalog2, ponum, null)
        {

        }

        public CLOrderSettings(string customerid, string name, string address1, string address2, string city, string state, string zip,
                string phone, bool active, int batchNumber, string password, bool useCatalog2, string ponum, string email)
        {
            this.customerid = customerid;
            this.name = name;
            this.address1 = address1;
            this.address2 = address2;
            this.city = city;
            this.state = state;
            this.zip = zip;
            this.phone = phone;
            this.active = active;
            this.batchNumber = batchNumber;
            this.password = password;
            this.useCatalog2 = useCatalog2;
            this.ponum = ponum;
            this.email = email;
        }

        /// <summary>
        /// Writes the fields as concatenated tagged elements, in the same order and with the same
        /// tags that the parsing constructor reads. batchNumber is widened to long first. No Loc
        /// wrapper is added, so any location section must be built around this output by the
        /// caller.
        /// </summary>
        public override string ToString()
        {
            return CNIcomponent.makexml(customerid, "a") +
            CNIcomponent.makexml(name, "b") +
            CNIcomponent.makexml(address1, "c") +
            CNIcomponent.makexml(address2, "d") +
            CNIcomponent.makexml(city, "e") +
            CNIcomponent.makexml(state, "f") +
            CNIcomponent.makexml(zip, "g") +
            CNIcomponent.makexml(phone, "h") +
            CNIcomponent.makexml(active,"i") +
            CNIcomponent.makexml((long)batchNumber, "j") +
            CNIcomponent.makexml(password, "k") +
            CNIcomponent.makexml(useCatalog2, "l") +
            CNIcomponent.makexml(ponum, "m") +
            CNIcomponent.makexml(email, "n") ;
        }
    }
}
