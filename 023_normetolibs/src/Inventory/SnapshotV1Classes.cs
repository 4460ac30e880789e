/*
 * Converts inventory items (frames, contact lenses and miscellaneous items) between three forms:
 * snapshot objects, CSV rows that carry a field bag encoded as XML, and the legacy inventory
 * classes. In each CSV row the first columns hold the UPC and the quantity at location 1. The next
 * column holds an escaped XML string whose single-letter elements carry the other fields.
 * Quantities at other locations, and reorder quantities, travel as location XML built and parsed
 * by the SnapshotV1 helpers. Location 1 is treated separately in every direction: it is read with
 * GetAtLocation or getQuant, and written with AddAtLocation or setQuant.
 */
using System;
using System.Globalization;
using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.Inventory {
  /// <summary>
  /// Snapshot form of a frame, adding a manufacturer, a collection name, an invoice number and
  /// per-location quantity collections to the base Frame.
  /// </summary>
  public class SnapshotV1Frame : Frame {

    /// <summary>
    /// Returns five CSV columns: UPC, quantity at location 1, escaped XML of the remaining fields,
    /// deleted flag as 0 or 1, and item id. FromCsvString reads the columns back by these same
    /// positions.
    /// </summary>
    public static string[] ToCsvString(SnapshotV1Frame frame) {
      var returnStrings = new string[5];
      string xml;
      // A missing location-1 entry is written as 0 rather than left empty, so int.Parse on the
      // reading side still succeeds.
      int quantityA = frame.Quantities.GetAtLocation(1) ?? 0;
      int reorderQuantityA = frame.ReorderQuantities.GetAtLocation(1) ?? 0;
      // Both collections go into one location XML string, which is stored as element "r"
      // (values[17]).
      var locXml = SnapshotV1.BuildLocXml(frame.Quantities, frame.ReorderQuantities);
      var elements = new string[25];
      var values = new string[25];
      // Element names are consecutive letters from ASCII 0x61: i = 0 gives "a" and i = 24 gives
      // "y". values[i] is therefore stored under that letter, and FromCsvString must ask for the
      // same letters.
      for(int i = 0; i < elements.Length; i++) elements[i] = ((char)(0x61 + i)).ToString();
      values[0 ] = frame.Manufacturer.Name;
      values[1 ] = frame.CollectionName;
      values[2 ] = frame.Name;
      values[3 ] = frame.Color;
      values[4 ] = frame.Material;
      values[5 ] = frame.Style;
      values[6 ] = frame.EyeSize;
      values[7 ] = frame.Dbl;
      values[8 ] = frame.TempleSize;
      values[9 ] = frame.A;
      values[10] = frame.B;
      values[11] = frame.Ed;
      // Prices are stored as strings from DecimalToXmlString, and FromCsvString reads them back
      // through getLongFromXML and LongToDecimal, so these helpers must stay paired.
      values[12] = SnapshotV1.DecimalToXmlString(frame.PurchasePrice);
      values[13] = SnapshotV1.DecimalToXmlString(frame.ListPrice);
      values[14] = SnapshotV1.DecimalToXmlString(frame.SalePrice);
      values[15] = frame.Notes;
      values[16] = frame.Memo;
      values[17] = locXml;
      values[18] = frame.Sku;
      values[19] = SnapshotV1.SupplierTypeToXmlString(frame.Manufacturer.SupplierType);
      values[20] = frame.Manufacturer.SupplierId.ToString(CultureInfo.InvariantCulture);
      // Element "v" holds only the location-1 reorder quantity, which is also included in the
      // location XML.
      values[21] = reorderQuantityA.ToString(CultureInfo.InvariantCulture);
      values[22] = frame.PurchaseInvoiceNum;
      values[23] = frame.Gender;
      // The consignment flag is written as "1" or "0" and read back with getBoolFromXML under "y".
      values[24] = frame.IsConsignment ? "1" : "0";
      xml = CNIcomponent.newXML(elements, values);
      returnStrings[0] = frame.Upc.ToString(CultureInfo.InvariantCulture);
      returnStrings[1] = quantityA.ToString(CultureInfo.InvariantCulture);
      // validateStrCSV is applied to the XML column and the deleted column so their content can
      // sit in a CSV field.
      returnStrings[2] = normeto.opti.utilities.Utilities.validateStrCSV(xml);
      // Convert.ToInt16 turns true into 1 and false into 0 before the number is formatted.
      returnStrings[3] = normeto.opti.utilities.Utilities.validateStrCSV(Convert.ToInt16(frame.IsDeleted).ToString(CultureInfo.InvariantCulture));
      returnStrings[4] = frame.ItemId.ToString(CultureInfo.InvariantCulture);
      return returnStrings;
    }

    /// <summary>
    /// Inverse of ToCsvString: expects at least five columns in the same order. Any exception, such
    /// as a missing column or a non-numeric UPC, quantity, flag or id, makes it return null instead
    /// of a partial frame.
    /// </summary>
    public static SnapshotV1Frame FromCsvString(string[] frameString) {
      var newFrame = new SnapshotV1Frame();
      // ItemType is set before the try block, but the object is discarded when parsing fails.
      newFrame.ItemType = InventoryItemType.Frame;
      try {
        newFrame.Upc = long.Parse(frameString[0], CultureInfo.InvariantCulture);
        var quantityA = int.Parse(frameString[1], CultureInfo.InvariantCulture);
        var xml = frameString[2];
        // Any non-zero integer counts as deleted: "1" and "2" both give true, and "0" gives false.
        newFrame.IsDeleted = Convert.ToBoolean(int.Parse(frameString[3], CultureInfo.InvariantCulture));
        newFrame.ItemId = int.Parse(frameString[4], CultureInfo.InvariantCulture);
        // Manufacturer is a get-only property initialised at construction, so its members can be
        // assigned directly here.
        newFrame.Manufacturer.Name = CNIcomponent.getStrFromXML(xml, "a");
        newFrame.CollectionName = CNIcomponent.getStrFromXML(xml, "b");
        newFrame.Name = CNIcomponent.getStrFromXML(xml, "c");
        newFrame.Color = CNIcomponent.getStrFromXML(xml, "d");
        newFrame.Material = CNIcomponent.getStrFromXML(xml, "e");
        newFrame.Style = CNIcomponent.getStrFromXML(xml, "f");
        newFrame.EyeSize = CNIcomponent.getStrFromXML(xml, "g");
        newFrame.Dbl = CNIcomponent.getStrFromXML(xml, "h");
        newFrame.TempleSize = CNIcomponent.getStrFromXML(xml, "i");
        newFrame.A = CNIcomponent.getStrFromXML(xml, "j");
        newFrame.B = CNIcomponent.getStrFromXML(xml, "k");
        newFrame.Ed = CNIcomponent.getStrFromXML(xml, "l");
        newFrame.PurchasePrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "m"));
        newFrame.ListPrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "n"));
        newFrame.SalePrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "o"));
        newFrame.Notes = CNIcomponent.getStrFromXML(xml, "p");
        newFrame.Memo = CNIcomponent.getStrFromXML(xml, "q");
        var locXml = CNIcomponent.getStrFromXML(xml, "r");
        newFrame.Sku = CNIcomponent.getStrFromXML(xml, "s");
        // Element "t" is read as an integer, while ToCsvString writes it through
        // SupplierTypeToXmlString.
        newFrame.Manufacturer.SupplierType = SnapshotV1.ManTypeToSupplierType(CNIcomponent.getIntFromXML(xml, "t"));
        newFrame.Manufacturer.SupplierId = CNIcomponent.getIntFromXML(xml, "u");
        var reorderQuantityA = CNIcomponent.getIntFromXML(xml, "v");
        newFrame.PurchaseInvoiceNum = CNIcomponent.getStrFromXML(xml, "w");
        newFrame.Gender = CNIcomponent.getStrFromXML(xml, "x");
        newFrame.IsConsignment = CNIcomponent.getBoolFromXML(xml, "y");
        // Location-1 quantities from the plain columns are added first, and the entries from the
        // location XML are merged after them.
        newFrame.Quantities.AddAtLocation(1, quantityA);
        newFrame.ReorderQuantities.AddAtLocation(1, reorderQuantityA);
        SnapshotV1.AddQuantitiesFromLocXml(newFrame.Quantities, newFrame.ReorderQuantities, locXml);
        return newFrame;
      } catch {}
      return null;
    }

    /// <summary>
    /// Builds the legacy frame type from a snapshot frame. Prices become longs through
    /// DecimalToLong. Quantities at location 1 are set through setQuant and setReorder, and the
    /// other locations go through the location XML. No fields are parsed, so this method does not
    /// catch exceptions.
    /// </summary>
    public static ImportZenvedexUPCCD.Frame ToLegacyFrame(SnapshotV1Frame frame) {
      var convertedFrame = new ImportZenvedexUPCCD.Frame();
      var quantityA = frame.Quantities.GetAtLocation(1) ?? 0;
      var reorderQuantityA = frame.ReorderQuantities.GetAtLocation(1) ?? 0;
      var locXml = SnapshotV1.BuildLocXml(frame.Quantities, frame.ReorderQuantities);
      convertedFrame.bbprice = SnapshotV1.DecimalToLong(frame.ListPrice);
      convertedFrame.cniframeid = frame.ItemId;
      convertedFrame.collection = frame.CollectionName;
      convertedFrame.isDeleted = frame.IsDeleted;
      convertedFrame.locxml = locXml;
      convertedFrame.manid = frame.Manufacturer.SupplierId;
      convertedFrame.manufacturer = frame.Manufacturer.Name;
      convertedFrame.manufacturerType = SnapshotV1.SupplierTypeToManType(frame.Manufacturer.SupplierType);
      convertedFrame.material = frame.Material;
      convertedFrame.name = frame.Name;
      convertedFrame.notes = frame.Notes;
      convertedFrame.pprice = SnapshotV1.DecimalToLong(frame.PurchasePrice);
      convertedFrame.setQuant(1, quantityA);
      convertedFrame.setReorder(1, reorderQuantityA);
      convertedFrame.sprice = SnapshotV1.DecimalToLong(frame.SalePrice);
      convertedFrame.itemType = normeto.libs.InventoryItemType.Frame;
      convertedFrame.UpcNum = frame.Upc;
      convertedFrame.A = frame.A;
      convertedFrame.B = frame.B;
      convertedFrame.color = frame.Color;
      convertedFrame.consignment = frame.IsConsignment;
      convertedFrame.dbl = frame.Dbl;
      convertedFrame.ED = frame.Ed;
      convertedFrame.eye = frame.EyeSize;
      convertedFrame.gender = frame.Gender;
      convertedFrame.memo = frame.Memo;
      convertedFrame.pnum = frame.PurchaseInvoiceNum;
      // The legacy searchText field carries the snapshot's Sku in both directions.
      convertedFrame.searchText = frame.Sku;
      convertedFrame.style = frame.Style;
      convertedFrame.tmpls = frame.TempleSize;
      return convertedFrame;
    }

    /// <summary>
    /// Reverse of ToLegacyFrame, mapping each legacy field back to its snapshot property. The
    /// location-1 values from getQuant and getReorder are added before the legacy location XML is
    /// merged.
    /// </summary>
    public static SnapshotV1Frame FromLegacyFrame(ImportZenvedexUPCCD.Frame frame) {
      var snapV1Frame = new SnapshotV1Frame();
      snapV1Frame.Quantities.AddAtLocation(1, frame.getQuant(1));
      snapV1Frame.ReorderQuantities.AddAtLocation(1, frame.getReorder(1));
      SnapshotV1.AddQuantitiesFromLocXml(snapV1Frame.Quantities, snapV1Frame.ReorderQuantities, frame.locxml);
      snapV1Frame.ListPrice = SnapshotV1.LongToDecimal(frame.bbprice);
      snapV1Frame.ItemId = frame.cniframeid;
      snapV1Frame.CollectionName = frame.collection;
      snapV1Frame.IsDeleted = frame.isDeleted;
      snapV1Frame.Manufacturer.SupplierId = frame.manid;
      snapV1Frame.Manufacturer.Name = frame.manufacturer;
      snapV1Frame.Manufacturer.SupplierType = SnapshotV1.ManTypeToSupplierType(frame.manufacturerType);
      snapV1Frame.Material = frame.material;
      snapV1Frame.Name = frame.name;
      snapV1Frame.Notes = frame.notes;
      snapV1Frame.PurchasePrice = SnapshotV1.LongToDecimal(frame.pprice);
      snapV1Frame.SalePrice = SnapshotV1.LongToDecimal(frame.sprice);
      snapV1Frame.ItemType = InventoryItemType.Frame;
      snapV1Frame.Upc = frame.UpcNum;
      snapV1Frame.A = frame.A;
      snapV1Frame.B = frame.B;
      snapV1Frame.Color = frame.color;
      snapV1Frame.IsConsignment = frame.consignment;
      snapV1Frame.Dbl = frame.dbl;
      snapV1Frame.Ed = frame.ED;
      snapV1Frame.EyeSize = frame.eye;
      snapV1Frame.Gender = frame.gender;
      snapV1Frame.Memo = frame.memo;
      snapV1Frame.PurchaseInvoiceNum = frame.pnum;
      snapV1Frame.Sku = frame.searchText;
      snapV1Frame.Style = frame.style;
      snapV1Frame.TempleSize = frame.tmpls;
      return snapV1Frame;
    }

    public string CollectionName { get; set; } = string.Empty;

    public Supplier Manufacturer { get; } = new Supplier();

    public string PurchaseInvoiceNum { get; set; } = string.Empty;

    /// <summary>
    /// Quantities and ReorderQuantities are get-only and created with the object, so the converters
    /// can fill them without null checks.
    /// </summary>
    public LocQuantityCollection Quantities { get; } = new LocQuantityCollection();

    public LocQuantityCollection ReorderQuantities { get; } = new LocQuantityCollection();

  }


  /// <summary>
  /// Snapshot form of a contact lens, with the same manufacturer, collection name and per-location
  /// quantity members as SnapshotV1Frame.
  /// </summary>
  public class SnapshotV1Contact : Contact {

    /// <summary>
    /// Returns four columns: UPC, quantity at location 1, escaped XML and item id. Unlike frames
    /// and misc items, it writes no deleted flag, and it writes no separate reorder element.
    /// </summary>
    public static string[] ToCsvString(SnapshotV1Contact contact) {
      var returnStrings = new string[4];
      string xml;
      int quantityA = contact.Quantities.GetAtLocation(1) ?? 0;
      var locXml = SnapshotV1.BuildLocXml(contact.Quantities, contact.ReorderQuantities);
      // Element names are paired with the values array by position, not by alphabetical order. For
      // example, "o" is the fourth name and receives SalePrice. Both arrays must keep the same
      // order and length.
      var elements = new string[] {"a", "b", "c", "e", "o", "m", "n", "p", "f", "g", "h", "r", "t", "u"};
      // The location XML at "r" is the only place where reorder quantities for a contact are
      // carried in the CSV form. CollectionName is not written.
      var values = new string[] {contact.Manufacturer.Name, contact.Series, contact.Name, contact.Material,
        SnapshotV1.DecimalToXmlString(contact.SalePrice), SnapshotV1.DecimalToXmlString(contact.PurchasePrice), SnapshotV1.DecimalToXmlString(contact.ListPrice), contact.Notes, contact.BaseCurve, contact.Diameter, contact.Sphere, locXml,
        SnapshotV1.SupplierTypeToXmlString(contact.Manufacturer.SupplierType), contact.Manufacturer.SupplierId.ToString(CultureInfo.InvariantCulture)};
      xml = CNIcomponent.newXML(elements, values);
      returnStrings[0] = contact.Upc.ToString(CultureInfo.InvariantCulture);
      returnStrings[1] = quantityA.ToString(CultureInfo.InvariantCulture);
      returnStrings[2] = normeto.opti.utilities.Utilities.validateStrCSV(xml);
      returnStrings[3] = contact.ItemId.ToString(CultureInfo.InvariantCulture);
      return returnStrings;
    }

    /// <summary>
    /// Reads four columns: the item id is at index 3 because there is no deleted column. Any parse
    /// or index failure returns null.
    /// </summary>
    public static SnapshotV1Contact FromCsvString(string[] contactString) {
      var newContact = new SnapshotV1Contact();
      newContact.ItemType = InventoryItemType.Contact;
      try {
        newContact.Upc = long.Parse(contactString[0], CultureInfo.InvariantCulture);
        var quantityA = int.Parse(contactString[1], CultureInfo.InvariantCulture);
        var xml = contactString[2];
        // IsDeleted and CollectionName are not part of the row, so they are not assigned here.
        newContact.ItemId = int.Parse(contactString[3], CultureInfo.InvariantCulture);
        newContact.Manufacturer.Name = CNIcomponent.getStrFromXML(xml, "a");
        newContact.Series = CNIcomponent.getStrFromXML(xml, "b");
        newContact.Name = CNIcomponent.getStrFromXML(xml, "c");
        newContact.Material = CNIcomponent.getStrFromXML(xml, "e");
        newContact.SalePrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "o"));
        newContact.PurchasePrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "m"));
        newContact.ListPrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "n"));
        newContact.Notes = CNIcomponent.getStrFromXML(xml, "p");
        newContact.BaseCurve = CNIcomponent.getStrFromXML(xml, "f");
        newContact.Diameter = CNIcomponent.getStrFromXML(xml, "g");
        newContact.Sphere = CNIcomponent.getStrFromXML(xml, "h");
        var locXml = CNIcomponent.getStrFromXML(xml, "r");
        newContact.Manufacturer.SupplierType = SnapshotV1.ManTypeToSupplierType(CNIcomponent.getIntFromXML(xml, "t"));
        newContact.Manufacturer.SupplierId = CNIcomponent.getIntFromXML(xml, "u");
        // Only the stock quantity is seeded at location 1. Reorder quantities come only from the
        // location XML.
        newContact.Quantities.AddAtLocation(1, quantityA);
        SnapshotV1.AddQuantitiesFromLocXml(newContact.Quantities, newContact.ReorderQuantities, locXml);
        return newContact;
      } catch {}
      return null;
    }

    /// <summary>
    /// Fills the base legacy Contact, including collection and deleted state, which the CSV form
    /// leaves out. Location-1 quantity and reorder quantity are passed through setQuant and
    /// setReorder.
    /// </summary>
    public static normeto.libs.Contact ToLegacyContact(SnapshotV1Contact contact) {
      var convertedContact = new normeto.libs.Contact();
      var quantityA = contact.Quantities.GetAtLocation(1) ?? 0;
      var reorderQuantityA = contact.ReorderQuantities.GetAtLocation(1) ?? 0;
      var locXml = SnapshotV1.BuildLocXml(contact.Quantities, contact.ReorderQuantities);
      convertedContact.bbprice = SnapshotV1.DecimalToLong(contact.ListPrice);
      convertedContact.cniframeid = contact.ItemId;
      convertedContact.collection = contact.CollectionName;
      convertedContact.isDeleted = contact.IsDeleted;
      convertedContact.locxml = locXml;
      convertedContact.manid = contact.Manufacturer.SupplierId;
      convertedContact.manufacturer = contact.Manufacturer.Name;
      convertedContact.manufacturerType = SnapshotV1.SupplierTypeToManType(contact.Manufacturer.SupplierType);
      convertedContact.material = contact.Material;
      convertedContact.name = contact.Name;
      convertedContact.notes = contact.Notes;
      convertedContact.pprice = SnapshotV1.DecimalToLong(contact.PurchasePrice);
      convertedContact.setQuant(1, quantityA);
      convertedContact.setReorder(1, reorderQuantityA);
      convertedContact.sprice = SnapshotV1.DecimalToLong(contact.SalePrice);
      convertedContact.itemType = normeto.libs.InventoryItemType.Contact;
      convertedContact.UpcNum = contact.Upc;
      convertedContact.series = contact.Series;
      convertedContact.baseCurve = contact.BaseCurve;
      convertedContact.diameter = contact.Diameter;
      convertedContact.sphere = contact.Sphere;
      return convertedContact;
    }

    /// <summary>
    /// Reverse of ToLegacyContact. It seeds location 1 from getQuant and getReorder before merging
    /// the legacy location XML, then copies the shared fields and the lens fields.
    /// </summary>
    public static SnapshotV1Contact FromLegacyContact(normeto.libs.Contact contact) {
      var snapV1Contact = new SnapshotV1Contact();
      snapV1Contact.Quantities.AddAtLocation(1, contact.getQuant(1));
      snapV1Contact.ReorderQuantities.AddAtLocation(1, contact.getReorder(1));
      SnapshotV1.AddQuantitiesFromLocXml(snapV1Contact.Quantities, snapV1Contact.ReorderQuantities, contact.locxml);
      snapV1Contact.ListPrice = SnapshotV1.LongToDecimal(contact.bbprice);
      snapV1Contact.ItemId = contact.cniframeid;
      snapV1Contact.CollectionName = contact.collection;
      snapV1Contact.IsDeleted = contact.isDeleted;
      snapV1Contact.Manufacturer.SupplierId = contact.manid;
      snapV1Contact.Manufacturer.Name = contact.manufacturer;
      snapV1Contact.Manufacturer.SupplierType = SnapshotV1.ManTypeToSupplierType(contact.manufacturerType);
      snapV1Contact.Material = contact.material;
      snapV1Contact.Name = contact.name;
      snapV1Contact.Notes = contact.notes;
      snapV1Contact.PurchasePrice = SnapshotV1.LongToDecimal(contact.pprice);
      snapV1Contact.SalePrice = SnapshotV1.LongToDecimal(contact.sprice);
      snapV1Contact.ItemType = InventoryItemType.Contact;
      snapV1Contact.Upc = contact.UpcNum;
      snapV1Contact.Series = contact.series;
      snapV1Contact.BaseCurve = contact.baseCurve;
      snapV1Contact.Diameter = contact.diameter;
      snapV1Contact.Sphere = contact.sphere;
      return snapV1Contact;
    }

    public string CollectionName { get; set; } = string.Empty;

    public Supplier Manufacturer { get; } = new Supplier();

    public LocQuantityCollection Quantities { get; } = new LocQuantityCollection();

    public LocQuantityCollection ReorderQuantities { get; } = new LocQuantityCollection();

  }


  /// <summary>
  /// Snapshot form of a miscellaneous item. It has the shared price, manufacturer and quantity
  /// members, and none of the frame or lens measurements.
  /// </summary>
  public class SnapshotV1Misc : Misc {

    /// <summary>
    /// Uses the same five-column layout as frames, so the deleted flag sits at index 3 and the item
    /// id at index 4.
    /// </summary>
    public static string[] ToCsvString(SnapshotV1Misc misc) {
      var returnStrings = new string[5];
      string xml;
      int quantityA = misc.Quantities.GetAtLocation(1) ?? 0;
      int reorderQuantityA = misc.ReorderQuantities.GetAtLocation(1) ?? 0;
      var locXml = SnapshotV1.BuildLocXml(misc.Quantities, misc.ReorderQuantities);
      var elements = new string[] {"a", "b", "c", "e", "o", "m", "n", "p", "r", "t", "u", "v"};
      // Element "b" is always written as an empty string, even though FromCsvString reads "b" into
      // CollectionName.
      var values = new string[] {misc.Manufacturer.Name, "", misc.Name, misc.Material,
        SnapshotV1.DecimalToXmlString(misc.SalePrice), SnapshotV1.DecimalToXmlString(misc.PurchasePrice), SnapshotV1.DecimalToXmlString(misc.ListPrice), misc.Notes, locXml, SnapshotV1.SupplierTypeToXmlString(misc.Manufacturer.SupplierType),
        misc.Manufacturer.SupplierId.ToString(CultureInfo.InvariantCulture), reorderQuantityA.ToString(CultureInfo.InvariantCulture)};
      xml = CNIcomponent.newXML(elements, values);
      returnStrings[0] = misc.Upc.ToString(CultureInfo.InvariantCulture);
      returnStrings[1] = quantityA.ToString(CultureInfo.InvariantCulture);
      returnStrings[2] = normeto.opti.utilities.Utilities.validateStrCSV(xml);
      returnStrings[3] = normeto.opti.utilities.Utilities.validateStrCSV(Convert.ToInt16(misc.IsDeleted).ToString(CultureInfo.InvariantCulture));
      returnStrings[4] = misc.ItemId.ToString(CultureInfo.InvariantCulture);
      return returnStrings;
    }

    /// <summary>
    /// Same column positions as the frame reader. It returns null on any parse or index failure.
    /// </summary>
    public static SnapshotV1Misc FromCsvString(string[] miscString) {
      var newMisc = new SnapshotV1Misc();
      newMisc.ItemType = InventoryItemType.Misc;
      try {
        newMisc.Upc = long.Parse(miscString[0], CultureInfo.InvariantCulture);
        var quantityA = int.Parse(miscString[1], CultureInfo.InvariantCulture);
        var xml = miscString[2];
        newMisc.IsDeleted = Convert.ToBoolean(int.Parse(miscString[3], CultureInfo.InvariantCulture));
        newMisc.ItemId = int.Parse(miscString[4], CultureInfo.InvariantCulture);
        newMisc.Manufacturer.Name = CNIcomponent.getStrFromXML(xml, "a");
        // Because ToCsvString writes "b" empty, a round trip through CSV does not carry
        // CollectionName.
        newMisc.CollectionName = CNIcomponent.getStrFromXML(xml, "b");
        newMisc.Name = CNIcomponent.getStrFromXML(xml, "c");
        newMisc.Material = CNIcomponent.getStrFromXML(xml, "e");
        newMisc.SalePrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "o"));
        newMisc.PurchasePrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "m"));
        newMisc.ListPrice = SnapshotV1.LongToDecimal(CNIcomponent.getLongFromXML(xml, "n"));
        newMisc.Notes = CNIcomponent.getStrFromXML(xml, "p");
        var locXml = CNIcomponent.getStrFromXML(xml, "r");
        newMisc.Manufacturer.SupplierType = SnapshotV1.ManTypeToSupplierType(CNIcomponent.getIntFromXML(xml, "t"));
        newMisc.Manufacturer.SupplierId = CNIcomponent.getIntFromXML(xml, "u");
        var reorderQuantityA = CNIcomponent.getIntFromXML(xml, "v");
        newMisc.Quantities.AddAtLocation(1, quantityA);
        newMisc.ReorderQuantities.AddAtLocation(1, reorderQuantityA);
        SnapshotV1.AddQuantitiesFromLocXml(newMisc.Quantities, newMisc.ReorderQuantities, locXml);
        return newMisc;
      } catch {}
      return null;
    }

    /// <summary>
    /// Fills the legacy Misc with the shared inventory fields and location-1 quantities, and sets
    /// itemType to Misc.
    /// </summary>
    public static normeto.libs.Misc ToLegacyMisc(SnapshotV1Misc misc) {
      var convertedMisc = new normeto.libs.Misc();
      var quantityA = misc.Quantities.GetAtLocation(1) ?? 0;
      var reorderQuantityA = misc.ReorderQuantities.GetAtLocation(1) ?? 0;
      var locXml = SnapshotV1.BuildLocXml(misc.Quantities, misc.ReorderQuantities);
      convertedMisc.bbprice = SnapshotV1.DecimalToLong(misc.ListPrice);
      convertedMisc.cniframeid = misc.ItemId;
      convertedMisc.collection = misc.CollectionName;
      convertedMisc.isDeleted = misc.IsDeleted;
      convertedMisc.locxml = locXml;
      convertedMisc.manid = misc.Manufacturer.SupplierId;
      convertedMisc.manufacturer = misc.Manufacturer.Name;
      convertedMisc.manufacturerType = SnapshotV1.SupplierTypeToManType(misc.Manufacturer.SupplierType);
      convertedMisc.material = misc.Material;
      convertedMisc.name = misc.Name;
      convertedMisc.notes = misc.Notes;
      convertedMisc.pprice = SnapshotV1.DecimalToLong(misc.PurchasePrice);
      convertedMisc.setQuant(1, quantityA);
      convertedMisc.setReorder(1, reorderQuantityA);
      convertedMisc.sprice = SnapshotV1.DecimalToLong(misc.SalePrice);
      convertedMisc.itemType = normeto.libs.InventoryItemType.Misc;
      convertedMisc.UpcNum = misc.Upc;
      return convertedMisc;
    }

  /// <summary>
  /// The cast makes overload resolution pick the InventoryClass overload. Without it, this call
  /// would resolve back to this same method.
  /// </summary>
  public static SnapshotV1Misc FromLegacyMisc(normeto.libs.Misc misc) {return FromLegacyMisc((InventoryClass)misc);}
    /// <summary>
    /// Accepts any InventoryClass and reads only the shared fields, so the result is always typed
    /// as Misc whatever the source item was.
    /// </summary>
    public static SnapshotV1Misc FromLegacyMisc(InventoryClass misc) {
      var snapV1Misc = new SnapshotV1Misc();
      snapV1Misc.Quantities.AddAtLocation(1, misc.getQuant(1));
      snapV1Misc.ReorderQuantities.AddAtLocation(1, misc.getReorder(1));
      SnapshotV1.AddQuantitiesFromLocXml(snapV1Misc.Quantities, snapV1Misc.ReorderQuantities, misc.locxml);
      snapV1Misc.ListPrice = SnapshotV1.LongToDecimal(misc.bbprice);
      snapV1Misc.ItemId = misc.cniframeid;
      snapV1Misc.CollectionName = misc.collection;
      snapV1Misc.IsDeleted = misc.isDeleted;
      snapV1Misc.Manufacturer.SupplierId = misc.manid;
      snapV1Misc.Manufacturer.Name = misc.manufacturer;
      snapV1Misc.Manufacturer.SupplierType = SnapshotV1.ManTypeToSupplierType(misc.manufacturerType);
      snapV1Misc.Material = misc.material;
      snapV1Misc.Name = misc.name;
      snapV1Misc.Notes = misc.notes;
      snapV1Misc.PurchasePrice = SnapshotV1.LongToDecimal(misc.pprice);
      snapV1Misc.SalePrice = SnapshotV1.LongToDecimal(misc.sprice);
      snapV1Misc.ItemType = InventoryItemType.Misc;
      snapV1Misc.Upc = misc.UpcNum;
      return snapV1Misc;
    }

    public string CollectionName { get; set; } = string.Empty;

    public Supplier Manufacturer { get; } = new Supplier();

    public LocQuantityCollection Quantities { get; } = new LocQuantityCollection();

    public LocQuantityCollection ReorderQuantities { get; } = new LocQuantityCollection();

  }
}
