/*
 * Turns a contact order into a new batched contact lens request and opens it in the correction
 * form. createRequest reads up to two lens lines from the order's CL xml, right eye first. It
 * looks up the patient and serializes one of six supplier formats chosen by the product type. It
 * then stores the request through the admin and returns it carrying the stored id. The chained
 * constructor shows that request with no refresh callback.
 */
using System;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.clx;
using normeto.opti.divopt;
using normeto.opti.wisvis;

namespace Insight3
{
    public partial class printCLOrder_abb
    {
        /// <summary>
        /// Puts a contact order into the batch of the supplier of catalog pt (0 is ABB): a new request
        /// (status 0, batched) numbered acctid * 10000 + fpid, as printCLorder deletes it, holding the
        /// order's product and quantity for each eye in that supplier's format. It ships to the patient
        /// when the order says so; otherwise to the office, which the batch or the supplier's account
        /// fills in. The request is then shown for correction.
        /// </summary>
        public printCLOrder_abb(NORMETOAdmin _admin, int acctid, ContactOrder co, CLProduct.ProductType pt)
            : this(_admin, createRequest(_admin, acctid, co, pt), null, co.locid)
        {
        }

        private static CLRequest createRequest(NORMETOAdmin admin, int acctid, ContactOrder co, CLProduct.ProductType pt)
        {
            // Example: acctid 1234 and fpid 56 give 12340056. The fpid stays in the last four
            // digits only while it is below 10000.
            string ordernum = (acctid * 10000 + co.fpid).ToString();
            string data = co.getCLXML();
            List<CLProduct> products = new List<CLProduct>();
            List<int> quants = new List<int>();
            // The right eye (od true, tag prefix OD) is read first, then the left (OS). The tag is
            // the eye prefix plus the lowercased type name, so WIS reads ODwis and then OSwis.
            foreach (bool od in new[] { true, false })
            {
                CLProduct p = CLProduct.fromXML(CNIcomponent.getStrFromXML(data, (od ? "OD" : "OS") + pt.ToString().ToLower()));
                // Skipping an empty eye keeps products and quants parallel, so index i below means
                // the same eye in both lists. An order with neither eye filled yields a request
                // with no lines.
                if (CLProduct.isEmpty(p)) continue;
                products.Add(p);
                quants.Add(co.getQuant(od));
            }
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // With no patient record, the name falls back to the order's own value b and toPatient
            // stays false. Every format below then reads pat only under toPatient or a null check.
            Patient pat = admin.getPatient(acctid, out alAddWrap);
            string patName = pat == null ? co.getValue("b") : pat.patient_first_name + " " + pat.patient_last_name;
            bool toPatient = pat != null && co.getShipLocation() == ContactOrder.shipLocation.shipPatient;

            string xml;
            // Each case builds its supplier's object model and serializes it with
            // NORMETOAdmin.Serialize. In the formats that number their lines, numbering starts at
            // 1 for the first kept eye.
            switch (pt)
            {
                // This format writes no order number. ShipToPatient is Y or N, and an address is
                // set only for Y.
                case CLProduct.ProductType.WIS:
                    RequestOrder wo = new RequestOrder();
                    wo.Shipping = new RequestOrderShipping();
                    wo.Shipping.ShipToPatient = toPatient ? "Y" : "N";
                    if (toPatient)
                        wo.Shipping.Address = new RequestOrderShippingAddress { Addressee = patName, AddressLine1 = pat.patient_address1, AddressLine2 = pat.patient_address2, City = pat.patient_city, State = pat.patient_state, Zip = pat.patient_zip };
                    List<RequestOrderItem> witems = new List<RequestOrderItem>();
                    for (int i = 0; i < products.Count; i++)
                        witems.Add(new RequestOrderItem { Quantity = quants[i], Product = new RequestOrderItemProduct { upc = products[i].upc } });
                    wo.Items = witems.ToArray();
                    xml = NORMETOAdmin.Serialize(new Request { Order = new[] { wo } });
                    break;
                case CLProduct.ProductType.OGP:
                    OGPMESSAGE msg = new OGPMESSAGE();
                    msg.TYPE = "PURCHASE_ORDER";
                    msg.PARTNER_ID = OGPMESSAGE.partnerid;
                    msg.ORDER = new MESSAGEORDER();
                    msg.ORDER.ID = ordernum;
                    msg.ORDER.SHIPPING = new MESSAGEORDERSHIPPING();
                    msg.ORDER.SHIPPING.DTP = toPatient ? "Y" : "N";
                    if (toPatient)
                        msg.ORDER.SHIPPING.ADDRESS = new MESSAGEORDERSHIPPINGADDRESS { ADDR_LINE1 = pat.patient_address1, ADDR_LINE2 = pat.patient_address2, CITY = pat.patient_city, STATE = pat.patient_state, ZIP = pat.patient_zip };
                    List<OGPITEM> oitems = new List<OGPITEM>();
                    for (int i = 0; i < products.Count; i++)
                        oitems.Add(new OGPITEM { LINE_NO = (sbyte)(i + 1), LINE_ID = i + 1, PATIENT = patName, UPC = products[i].upc, QTY = quants[i] });
                    msg.ORDER.LINE_ITEMS = oitems.ToArray();
                    xml = NORMETOAdmin.Serialize(msg);
                    break;
                case CLProduct.ProductType.DIV:
                    SoftLensOrder so = new SoftLensOrder();
                    // The order type is always OFF. ShipTo stays unset for office delivery.
                    so.OrderType = normeto.opti.divopt.OrderType.OFF;
                    so.OrderNumber = ordernum;
                    if (toPatient)
                        so.ShipTo = new ShipTo { Name = patName, Addr1 = pat.patient_address1, Addr2 = pat.patient_address2, City = pat.patient_city, State = pat.patient_state, Zip = pat.patient_zip };
                    List<SoftLensOrderItem> ditems = new List<SoftLensOrderItem>();
                    for (int i = 0; i < products.Count; i++)
                        ditems.Add(new SoftLensOrderItem { Quantity = quants[i], UPC = products[i].upc });
                    so.SoftLensOrderItems = ditems.ToArray();
                    xml = NORMETOAdmin.Serialize(new CreateOrderRequest { SoftLensOrder = so });
                    break;
                case CLProduct.ProductType.EDR:
                    edrBatchOrderPackage pkg = new edrBatchOrderPackage();
                    // shipToType is P for the patient and O for the office; only P gets the
                    // address fields.
                    pkg.shipTo = new edrBatchOrderPackageShipTo { shipToType = toPatient ? "P" : "O" };
                    if (toPatient)
                    {
                        pkg.shipTo.addressee = patName; pkg.shipTo.addressLine1 = pat.patient_address1; pkg.shipTo.addressLine2 = pat.patient_address2;
                        pkg.shipTo.city = pat.patient_city; pkg.shipTo.stateCode = pat.patient_state; pkg.shipTo.postalCode = pat.patient_zip;
                    }
                    List<edrBatchOrderPackageOrderLine> elines = new List<edrBatchOrderPackageOrderLine>();
                    for (int i = 0; i < products.Count; i++)
                        elines.Add(new edrBatchOrderPackageOrderLine { poLineId = (i + 1).ToString(), qty = quants[i], upc = products[i].upc });
                    pkg.orderLine = elines.ToArray();
                    xml = NORMETOAdmin.Serialize(new edrBatch { order = new[] { new edrBatchOrder { package = pkg } } });
                    break;
                case CLProduct.ProductType.CLX:
                    CLXRequest clx = new CLXRequest();
                    // No shipping choice is written here. Without a patient record, the whole
                    // fallback name goes into First and Last is empty. Each line also carries the
                    // product's description.
                    clx.PatientOrder = new PatientOrder { Patient = new PatientOrderPatient { Person = new PatientOrderPatientPerson { First = pat == null ? patName : pat.patient_first_name, Last = pat == null ? "" : pat.patient_last_name } } };
                    List<ServiceLine> lines = new List<ServiceLine>();
                    for (int i = 0; i < products.Count; i++)
                        lines.Add(new ServiceLine { Quantity = quants[i], Lens = new ServiceLineLens { Product = products[i].descr }, UPC = products[i].upc });
                    clx.ServiceLines = new ServiceLines { ServiceLine = lines.ToArray() };
                    xml = NORMETOAdmin.Serialize(clx);
                    break;
                // Every other type, ABB included, lands here. pt is reset to ABB so the stored
                // request is typed ABB, although the eye tags above were read with the original
                // type's name.
                default:
                    pt = CLProduct.ProductType.ABB;
                    string abbIni = admin.getINIData(NORMETOAdmin.INI_FID_Types.ABBConciseSettings);
                    PURCHASE pur = new PURCHASE();
                    // The customer id comes from the ABB settings for the order's location. It is
                    // an empty string when there are no settings or their customerid is null.
                    pur.PartnerCustomerID = (abbIni == null ? null : new CLOrderSettings(abbIni, co.locid).customerid) ?? "";
                    pur.PartnerTrackingID = ordernum;
                    pur.PATIENT = patName;
                    if (toPatient)
                        pur.DELIVERY = new DELIVERY { Addressee = patName, ADDRESS = new PostalAddressType { AddressLine1 = pat.patient_address1, AddressLine2 = pat.patient_address2, City = pat.patient_city, StateCode = pat.patient_state, PostalCode = pat.patient_zip }, Telephone = pat.patient_home_phone };
                    List<PURCHASEOrderLine> plines = new List<PURCHASEOrderLine>();
                    for (int i = 0; i < products.Count; i++)
                        plines.Add(new PURCHASEOrderLine { Quantity = quants[i], ProductID = products[i].upc });
                    pur.OrderLine = plines.ToArray();
                    xml = NORMETOAdmin.Serialize(new ABBPORTAL { Item = pur });
                    break;
            }
            // The request starts with id 0, status 0 and the current time. It then takes the id
            // createCLreq returns for the same account, number, xml, location and type.
            CLRequest req = new CLRequest(0, acctid, ordernum, 0, DateTime.Now, xml, co.locid, pt);
            req.reqid = admin.createCLreq(0, acctid, ordernum, 0, xml, co.locid, pt);
            return req;
        }
    }
}
