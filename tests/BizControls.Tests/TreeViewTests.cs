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
            BizTreeView tree = new BizTreeView();
            tree.ChangeCursor = true;
            tree.OnNodesCursol = Cursors.Hand;
            tree.Size = new Size(200, 100);
            TreeNode node = tree.Nodes.Add("本社");
            using (Ui.Show(new Form(), new TextBox(), tree))
            {
                tree.Select();
                Cursor before = tree.Cursor;
                Rectangle bounds = node.Bounds;
                Ui.Call(tree, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, bounds.Left + 2, bounds.Top + 2, 0));
                Assert.Equal(Cursors.Hand, tree.Cursor);
                Ui.Call(tree, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, bounds.Right + 20, bounds.Top + 2, 0));
                Assert.Equal(before, tree.Cursor);
            }
        }
    }
}
