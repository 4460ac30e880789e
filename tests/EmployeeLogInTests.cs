using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003 Admin > Employees (adminPage_emp): an employee made on the page (New, name, password, two-factor, Save as the
    // Admin tab's Save button stores it through createEmp) logs in at the main window's log-in with user-level
    // security: a wrong password is asked again, the right one and his two-factor code sign him in.
    public class EmployeeLogInTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void AnEmployeeMadeOnTheEmployeesPageLogsInWithHisPasswordAndCode()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string password = "pw" + DateTime.Now.Ticks % 100000, secret = "SECRET" + DateTime.Now.Ticks % 1000;
            using (Form host = new Form())
            {
                adminPage page = new adminPage(admin, new MainPage(admin));
                page.Dock = DockStyle.Fill;
                host.Controls.Add(page);
                host.Show();
                ListBox pageList = Field<ListBox>(page, "pageList");
                pageList.SelectedIndex = pageList.Items.IndexOf("Employees");
                adminPage_emp emps = Field<Panel>(page, "pagePanel").Controls.OfType<adminPage_emp>().Single();
                Field<Panel>(emps, "fields").Controls.OfType<Button>().Single(b => b.Text == "New").PerformClick();
                Field<TextBox>(emps, "first").Text = "Nora";
                Field<TextBox>(emps, "last").Text = "Quill";
                Field<TextBox>(emps, "password").Text = password;
                Field<CheckBox>(emps, "require2Factor").Checked = true;
                Field<TextBox>(emps, "secretKey").Text = secret;
                Field<Button>(page, "saveButton").PerformClick();
            }

            // User-level security on (Admin > Company's security level 1), read at the next start.
            FieldInfo isInit = typeof(NORMETOAdmin).GetField("security_access_isInit", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static);
            Company comp = admin.getComp();
            int before = comp.security_access;
            comp.security_access = 1;
            Assert.True(admin.updateComp(comp));
            isInit.SetValue(isInit.IsStatic ? null : admin, false);
            Employee empBefore = admin.currentEmp;
            Queue<string> answers = new Queue<string>(new[] { "wrong", password, "code" });
            HashSet<Form> answered = new HashSet<Form>();
            Timer prompter = new Timer { Interval = 100 };
            prompter.Tick += (s, e) =>
            {
                foreach (admin_pu pu in Application.OpenForms.OfType<admin_pu>().Where(f => f.Visible && !answered.Contains(f)).ToList())
                {
                    answered.Add(pu);
                    // Once the answers run out the prompt is cancelled, which ends the log-in unsigned.
                    if (answers.Count == 0) { pu.button2.PerformClick(); continue; }
                    string answer = answers.Dequeue();
                    pu.textBox1.Text = answer == "code" ? new Google.Authenticator.TwoFactorAuthenticator().GetCurrentPIN(secret) : answer;
                    pu.button1.PerformClick();
                }
            };
            MainPage mp = new MainPage(admin);
            try
            {
                prompter.Start();
                Assert.True(mp.logIn());
                Assert.Empty(answers);
                Assert.Equal("Quill", admin.currentEmp.last);
                Assert.True(admin.currentEmp.empid > 0);
            }
            finally
            {
                prompter.Dispose();
                mp.Dispose();
                comp.security_access = before;
                admin.updateComp(comp);
                isInit.SetValue(isInit.IsStatic ? null : admin, false);
                admin.currentEmp = empBefore;
            }
        }
    }
}
