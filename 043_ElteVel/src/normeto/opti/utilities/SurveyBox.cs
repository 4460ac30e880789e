using normeto.libs;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public partial class SurveyBox : Form
    {
      
    }
}
