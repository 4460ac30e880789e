/*
 * Describes one inventory transaction: its type, location, effective and last-modified dates,
 * employee, patient and invoice links, purchase cost and invoice, quantity, and the
 * InventoryObject entries it covers. Every property passes straight through to its backing field
 * without checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace normeto.libs.Inventory
{
    public class InventoryTrans
    {
        DateTimeOffset _effectiveDate;
        int _employeeId;
        int _invoiceId;
        DateTimeOffset _lastModified;
        int _locationId;
        string _notes;
        int _patientId;
        decimal _purchaseCost;
        string _purchaseInvoice;
        int _quantity;
        InventoryTransType _type;

        /// <summary>
        /// Created with the object and exposed without a setter, so callers add and remove entries
        /// in place but cannot replace the list.
        /// </summary>
        public List<InventoryObject> Items { get; } = new List<InventoryObject>();

        public DateTimeOffset EffectiveDate { get => _effectiveDate; set => _effectiveDate = value; }
        public int EmployeeId { get => _employeeId; set => _employeeId = value; }
        public int InvoiceId { get => _invoiceId; set => _invoiceId = value; }
        public DateTimeOffset LastModified { get => _lastModified; set => _lastModified = value; }
        public int LocationId { get => _locationId; set => _locationId = value; }
        public string Notes { get => _notes; set => _notes = value; }
        public int PatientId { get => _patientId; set => _patientId = value; }
        public decimal PurchaseCost { get => _purchaseCost; set => _purchaseCost = value; }
        public string PurchaseInvoice { get => _purchaseInvoice; set => _purchaseInvoice = value; }
        /// <summary>
        /// Stored on its own and not derived from Items.Count, so the two can differ.
        /// </summary>
        public int Quantity { get => _quantity; set => _quantity = value; }
        public InventoryTransType Type { get => _type; set => _type = value; }

        public decimal CalcSalePrice()
        {
            return 0.0m;
        }
    }
}
