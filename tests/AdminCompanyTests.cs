using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003 Admin > Company (adminPage_comp): the Admin tab (shown as its tab shows it, then closed) lists the Company page; its name, address and
    // phone typed in are stored by the tab's Save button (adminPage.save → adminPage_comp.save → updateComp) and read
    // back with getComp.
    public class AdminCompanyTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void CompanyFieldsSavedByTheAdminTabAreReadBack()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            MainPage mp = new MainPage(admin);
            string name = "Lakeside Eye Care " + DateTime.Now.Ticks % 100000;
            using (Form host = new Form())
            {
                adminPage page = new adminPage(admin, mp);
                page.Dock = DockStyle.Fill;
                host.Controls.Add(page);
                host.Show();
                Field<ListBox>(page, "pageList").SelectedIndex = 0;
                adminPage_comp comp = Field<Panel>(page, "pagePanel").Controls.OfType<adminPage_comp>().Single();

                Field<TextBox>(comp, "txtCompanyName").Text = name;
                Field<TextBox>(comp, "txtAddress").Text = "12 Harbour Road";
                Field<TextBox>(comp, "txtPhone").Text = "555-0142";
                Field<Button>(page, "saveButton").PerformClick();
            }

            Company back = admin.getComp();
            Assert.Equal(name, back.name);
            Assert.Equal("12 Harbour Road", back.address);
            Assert.Equal("555-0142", back.phone);
        }
    }
}
