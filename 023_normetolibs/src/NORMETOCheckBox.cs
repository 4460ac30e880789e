/*
 * A checkbox that colors its background from a status level and its checked state, repaints its
 * grandparent control after each recolor, and keeps arrow keys for itself.
 */
using System;
using System.Windows.Forms;

namespace normeto.libs
{
    public class NORMETOCheckBox : CheckBox
    {
        //0=none
        //1= suggested
        //2= required
        public int status = 0;

        protected override void OnCheckedChanged(EventArgs e)
        {
            // Status 0 skips both recoloring and repaint. When checked it takes the filled color;
            // when unchecked it takes the suggested color (1) or the required color (2), and any
            // other status keeps the old color.
            if (status != 0)
            {
                if (Checked)
                {
                    BackColor = RecForProc.filledColor;
                }
                else
                {
                    if (status == 1)
                        BackColor = RecForProc.suggestedColor;
                    else if (status == 2)
                        BackColor = RecForProc.requiredColor;
                }
                Parent.Parent.Invalidate();
            }

            base.OnCheckedChanged(e);
        }

        protected override bool IsInputKey(Keys key)
        {
            if (Keys.Up.Equals(key) || Keys.Down.Equals(key) || Keys.Right.Equals(key) || Keys.Left.Equals(key))
                return true;
            else
                return base.IsInputKey(key);
        }
    }
}
