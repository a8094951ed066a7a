/*
 * Checks that the tree shows its node cursor while the mouse is over a node and goes back to the
 * earlier cursor elsewhere. Each test calls the protected OnMouseMove with points taken from the
 * node's bounds.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace BizControls.Tests
{
    public class TreeViewTests
    {
        [Fact]
        public void CursorChangesOverNode()
        {
            BizTreeView tree = NewTree();
            TreeNode node = tree.Nodes[0];
            using (Ui.Show(new Form(), new TextBox(), tree))
            {
                tree.Select();
                Cursor before = tree.Cursor;
                Rectangle bounds = node.Bounds;
                Ui.Call(tree, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, bounds.Left + 2, bounds.Top + 2, 0));
                Assert.Equal(Cursors.Hand, tree.Cursor);
                // A point 20 pixels right of the node lies outside its bounds, so the cursor must
                // return to the one held before.
                Ui.Call(tree, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, bounds.Right + 20, bounds.Top + 2, 0));
                Assert.Equal(before, tree.Cursor);
            }
        }

        [Fact]
        public void CursorBeforeFirstChangeIsKeptWhenEnteredByClick()
        {
            BizTreeView tree = NewTree();
            TreeNode node = tree.Nodes[0];
            using (Ui.Show(new Form(), new TextBox(), tree))
            {
                Cursor before = tree.Cursor;
                Rectangle bounds = node.Bounds;
                Ui.Call(tree, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, bounds.Left + 2, bounds.Top + 2, 0));
                tree.Select();
                // The cursor was changed over the node before the tree had focus; after focusing,
                // a point near the bottom left, away from the only node, must still bring back the
                // cursor from before that first change.
                Ui.Call(tree, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, tree.ClientSize.Height - 5, 0));
                Assert.Equal(before, tree.Cursor);
            }
        }

        /// <summary>
        /// ノード上で手の形のカーソルにするツリーを、ノード 1 つで作成します。
        /// </summary>
        private static BizTreeView NewTree()
        {
            BizTreeView tree = new BizTreeView();
            tree.ChangeCursor = true;
            tree.OnNodesCursol = Cursors.Hand;
            tree.Size = new Size(200, 100);
            tree.Nodes.Add("本社");
            return tree;
        }
    }
}
