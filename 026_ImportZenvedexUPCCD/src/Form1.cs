/*
 * Windows form whose constructor only runs the designer-generated initialization.
 */
using System.Windows.Forms;

namespace ImportZenvedexUPCCD
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

           
    }
}
