using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
namespace normeto.libs
{
    /// <summary>
    /// The grid that holds TreeGridColumns; its rows are TreeGridNodes. rClosed draws the closed
    /// tree glyph where visual styles are available.
    /// </summary>
    public class TreeGridView : DataGridView
    {
        private VisualStyleRenderer _rClosed;

        public TreeGridView()
        {
            this.RowTemplate = new TreeGridNode();
        }

        internal VisualStyleRenderer rClosed
        {
            get
            {
                if (_rClosed == null)
                    _rClosed = new VisualStyleRenderer(VisualStyleElement.TreeView.Glyph.Closed);
                return _rClosed;
            }
        }
    }

    /// <summary>
    /// The cell of a TreeGridColumn.
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
    }

    /// <summary>
    /// A row of a TreeGridView.
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
    }
}
