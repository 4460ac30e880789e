// Stand-in for Aga.Controls (TreeViewAdv): the tree-model types the code implements and reads.
using System;
using System.Collections;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// The path from the root to one node; an empty path stands for the root of the model.
    /// </summary>
    public class TreePath
    {
        private readonly object[] _path;

        public TreePath()
        {
            _path = new object[0];
        }

        public TreePath(params object[] path)
        {
            _path = path ?? new object[0];
        }

        public object LastNode
        {
            get { return _path.Length > 0 ? _path[_path.Length - 1] : null; }
        }

        public bool IsEmpty()
        {
            return _path.Length == 0;
        }
    }

    public class TreePathEventArgs : EventArgs
    {
    }

    public class TreeModelEventArgs : TreePathEventArgs
    {
    }

    /// <summary>
    /// The model a tree view reads its nodes from.
    /// </summary>
    public interface ITreeModel
    {
        IEnumerable GetChildren(TreePath treePath);
        bool IsLeaf(TreePath treePath);

        event EventHandler<TreeModelEventArgs> NodesChanged;
        event EventHandler<TreeModelEventArgs> NodesInserted;
        event EventHandler<TreeModelEventArgs> NodesRemoved;
        event EventHandler<TreePathEventArgs> StructureChanged;
    }
}
