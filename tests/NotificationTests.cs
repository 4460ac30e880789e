using System.Linq;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 051 WelneVex in-app notifications: the notices that qualify for the employee at the desk, picked as the
    // notification task picks them (NotificationShownRecord.Task.getQualifiedNotifications over
    // Notification.getNotificationList): a doctor gets the doctors' notices whose dates have begun, not the
    // master administrators' audit-log notice.
    public class NotificationTests
    {
        [Fact]
        public void DoctorGetsTheDoctorsNoticesOnly()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Employee before = admin.currentEmp;
            Employee dr = new Employee();
            dr.first = "Ida";
            dr.last = "Mann";
            dr.doctor = true;
            dr.master_admin = false;
            try
            {
                admin.currentEmp = dr;
                var data = new NotificationShownRecord.Task.TaskData(NotificationShownRecord.Task.getQualifiedNotifications,
                    null, NotificationShownRecord.Task.TaskType.GetQualifiedNotifications);
                new NotificationShownRecord.Task().runTask(data);

                Assert.Equal(new long[] { 3, 4 }, data.notificationList.Select(n => n.id).OrderBy(i => i).ToArray());
                Assert.All(data.notificationList, n => Assert.Contains(WelneVex.Notification.RecipientType.Doctor, n.recipientTypeList));
            }
            finally { admin.currentEmp = before; }
        }
    }
}
