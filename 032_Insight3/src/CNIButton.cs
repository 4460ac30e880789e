namespace Insight3;

using System.Windows.Forms;

/**
* A button which treats the arrow keys as input keys.
*/
internal class CNIButton : Button {
    /// <summary>
    /// Arrow keys reach this button's key handlers instead of moving focus.
    /// </summary>
    protected override bool IsInputKey(Keys keyData) => keyData switch
    {
        Keys.Up or Keys.Down or Keys.Left or Keys.Right => true,
        _ => base.IsInputKey(keyData),
    };
}
