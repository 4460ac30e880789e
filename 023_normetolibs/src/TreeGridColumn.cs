/*
 * Provides the column parts and event-argument types for a tree-shaped grid built on the Windows
 * Forms DataGridView. TreeGridColumn makes every cell it creates a TreeGridCell and installs a
 * TreeGridColumnHeader, which paints the normal header and then draws an extra glyph over it. Each
 * event argument class carries the affected TreeGridNode. The Expanding and Collapsing variants
 * derive from CancelEventArgs so a handler can stop the change, while the Expanded and Collapsed
 * variants share a read-only base.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using normeto.libs;
using System.Drawing.Drawing2D;
namespace normeto.libs
{
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        internal System.Drawing.Image _defaultNodeImage;
        protected bool allExpanded = false;
        // Constructors
        public TreeGridColumn()
        {
            // The cell template sets the type of every cell the grid creates in this column, so
            // cells here are TreeGridCell instances.
            this.CellTemplate = new TreeGridCell();
            this.HeaderCell = new TreeGridColumnHeader();            
        }

        // Overridden methods
        public override object Clone()
        {
            // base.Clone copies only the standard column settings. The default node image is a
            // field of this subclass and has to be copied by hand, or a cloned column would come
            // back without it.
            TreeGridColumn c=(TreeGridColumn)base.Clone();
            c._defaultNodeImage=this._defaultNodeImage;
            return c;
        }

        // Public properties
        public System.Drawing.Image DefaultNodeImage
        {
            get { return _defaultNodeImage; }
            set { _defaultNodeImage = value; }
        }
    }

    public class TreeGridColumnHeader : DataGridViewColumnHeaderCell
    {
        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, System.Windows.Forms.DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, System.Windows.Forms.DataGridViewCellStyle cellStyle, System.Windows.Forms.DataGridViewAdvancedBorderStyle advancedBorderStyle, System.Windows.Forms.DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // With visual styles enabled, the glyph is drawn by the rClosed renderer of the
            // hosting grid. Because of the cast, this header works only inside a TreeGridView; in
            // any other grid it throws InvalidCastException.
            if (VisualStyleRenderer.IsSupported)
                ((TreeGridView)this.DataGridView).rClosed.DrawBackground(graphics, cellBounds);
            else
            {
                Image img = Properties.Resources.MinusBitmap;
                // The container saves the graphics state, so the clip set to cellBounds is undone
                // by EndContainer. This keeps the unscaled bitmap inside the header without
                // affecting later painting.
                GraphicsContainer cont = graphics.BeginContainer();
                graphics.SetClip(cellBounds);                
                graphics.DrawImageUnscaled(img, cellBounds);
                graphics.EndContainer(cont);                
            }
        }
    }
public class TreeGridNodeEventBase
{
    private TreeGridNode _node;

    public TreeGridNodeEventBase(TreeGridNode node)
    {
        _node = node;
    }

    public TreeGridNode Node
    {
        get { return _node; }
    }
}

public class CollapsingEventArgs : System.ComponentModel.CancelEventArgs
{
    private TreeGridNode _node;

    /// <summary>
    /// With the parameterless constructor private, callers must always pass a node.
    /// </summary>
    private CollapsingEventArgs() { }

    public CollapsingEventArgs(TreeGridNode node)
    {
        _node = node;
    }

    public TreeGridNode Node
    {
        get { return _node; }
    }
}

public class CollapsedEventArgs : TreeGridNodeEventBase
{
    public CollapsedEventArgs(TreeGridNode node)
        : base(node)
    { }
}

public class ExpandingEventArgs : System.ComponentModel.CancelEventArgs
{
    private TreeGridNode _node;

    /// <summary>
    /// As with the collapsing arguments, the private parameterless constructor forces callers to
    /// supply a node.
    /// </summary>
    private ExpandingEventArgs() { }

    public ExpandingEventArgs(TreeGridNode node)
    {
        _node = node;
    }

    public TreeGridNode Node
    {
        get { return _node; }
    }
}

public class ExpandedEventArgs : TreeGridNodeEventBase
{
    public ExpandedEventArgs(TreeGridNode node)
        : base(node)
    { }
}
}
