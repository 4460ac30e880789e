/*
 * Flips inventory settings through the Admin page's check boxes and checks that save() stores
 * them. It then checks that a newly built page shows the stored values again. The settings are
 * read before and after through readInventorySettings on the shared admin object.
 */
using System.Linq;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Admin > Inventory (adminPage.createPage(9): new adminPage_inventory(admin)): the settings ticked on the
    // page are stored by the Admin tab's Save (page.save()), read back (readInventorySettings) and shown again by
    // the page opened anew.
    public class InventoryAdminTests
    {
        /// <summary>
        /// Find searches nested controls too; Single throws if the name is missing or appears more
        /// than once.
        /// </summary>
        static CheckBox box(Control page, string name)
        {
            return (CheckBox)page.Controls.Find(name, true).Single();
        }

        [Fact]
        public void SettingsTickedOnThePageAreStoredAndShownAgain()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            InventorySettings before = admin.readInventorySettings();
            adminPage_inventory page = new adminPage_inventory(admin);
            box(page, "checkWarn").Checked = !before.warnAboutQuantity;
            box(page, "checkTrackItems").Checked = !before.trackItems;
            // This box is set to the current value, yet the stored setting is expected to flip, so
            // the box holds the opposite of createTransAfterEdit.
            box(page, "checkAskEditFrame").Checked = before.createTransAfterEdit;

            Assert.True(page.save());
            page.Dispose();

            InventorySettings after = admin.readInventorySettings();
            Assert.Equal(!before.warnAboutQuantity, after.warnAboutQuantity);
            Assert.Equal(!before.trackItems, after.trackItems);
            Assert.Equal(!before.createTransAfterEdit, after.createTransAfterEdit);
            // Only two of the three boxes are checked on the reopened page.
            adminPage_inventory again = new adminPage_inventory(admin);
            Assert.Equal(after.trackItems, box(again, "checkTrackItems").Checked);
            Assert.Equal(after.warnAboutQuantity, box(again, "checkWarn").Checked);
            again.Dispose();
        }
    }
}
