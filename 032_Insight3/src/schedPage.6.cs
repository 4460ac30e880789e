using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;

namespace Insight3 {
    public partial class schedPage : Callaren.mainPage_win, normeto.libs.Interface.ISchedPage {
    }
}
