// Stand-in for System.Windows.Window of WPF (Mono run time only): NORMETOAdmin.admin_emp_login is of this type.
namespace System.Windows
{
    public class Window
    {
    }
}
