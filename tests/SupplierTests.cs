using System;
using System.Linq;
using IxdaVo.ViewModels;
using normeto.libs;
using normeto.libs.Inventory;
using Xunit;

namespace Crystal.Tests
{
    // 070 Suppliers: a lab added in the supplier list window (SupplierListView's view model: New, fill in, Save all)
    // and found again when the window is opened anew and the lab is selected by name (SelectByName loads it).
    public class SupplierTests
    {
        [Fact]
        public void LabAddedInTheSupplierListIsReloadedWithItsDetails()
        {
            string name = "Lens Lab " + Guid.NewGuid().ToString("N").Substring(0, 8);
            SupplierListViewModel list = new SupplierListViewModel(SupplierType.Lab);
            list.NewSupplierCommand.Execute(null);
            SupplierViewModel lab = list.SupplierSelected;
            lab.Name = name;
            lab.AccountNumber = "AC-4471";
            lab.Phone1 = "5550101";
            lab.ContactName = "Ida Mann";
            list.SaveAllSuppliersCommand.Execute(null);

            SupplierListViewModel reopened = new SupplierListViewModel(SupplierType.Lab);
            Assert.True(reopened.SelectByName(name));
            SupplierViewModel found = reopened.SupplierSelected;
            Assert.True(found.IsLoaded);
            Assert.True(found.SupplierId > 0);
            Assert.Equal("AC-4471", found.AccountNumber);
            Assert.Equal("5550101", found.Phone1);
            Assert.Equal("Ida Mann", found.ContactName);
            Assert.False(reopened.GetIsModified());
        }

        // 070 Suppliers: a saved lab marked deleted in the supplier list (Delete selected) is removed from the
        // database by Save all, so it is no longer listed when the window is opened again.
        [Fact]
        public void LabDeletedInTheSupplierListIsGoneAfterSaveAll()
        {
            string name = "Old Lab " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(NORMETOAdmin.Admin.createLab(new Manufacturer(0, name, "")));

            SupplierListViewModel list = new SupplierListViewModel(SupplierType.Lab);
            Assert.True(list.SelectByName(name));
            list.DeleteSelectedSupplierCommand.Execute(null);
            list.SaveAllSuppliersCommand.Execute(null);

            Assert.False(new SupplierListViewModel(SupplierType.Lab).SelectByName(name));
        }

        // 070 Suppliers: typing in the supplier list's filter box narrows the list to the names that contain the
        // text, whatever its case.
        [Fact]
        public void FilterTextFindsALabByPartOfItsNameInAnyCase()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            Assert.True(NORMETOAdmin.Admin.createLab(new Manufacturer(0, "Optic Lab " + tag, "")));

            SupplierListViewModel list = new SupplierListViewModel(SupplierType.Lab);
            list.FilterText = "lab " + tag.ToLowerInvariant();
            Assert.Equal("Optic Lab " + tag, Assert.Single(list.SuppliersFiltered).Name);
            list.FilterText = "";
            Assert.Equal(list.Suppliers.Count, list.SuppliersFiltered.Count);
        }
    }
}
