// Stand-in for the Janus Windows Forms GridEX control's edit controls (Janus.Windows.GridEX.EditControls), written
// from the project's calls: RingTonesPage only imports the namespace. It holds the drop-down the grid edits its
// value-list cells and filter cells with.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
    /// <summary>
    /// A combo box shown over a cell. A value-list choice (DropDownList) is passed on as soon as it is selected; a
    /// filter (DropDown) as its text changes. Items that are value-list items are drawn with their image.
    /// </summary>
    internal class DropDownEditor : ComboBox
    {
        private Action<object> _commit;

        public DropDownEditor()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            Visible = false;
            SelectedIndexChanged += (s, e) => { if (DropDownStyle == ComboBoxStyle.DropDownList) _commit?.Invoke(SelectedItem); };
            TextChanged += (s, e) => { if (DropDownStyle == ComboBoxStyle.DropDown) _commit?.Invoke(Text); };
            SelectionChangeCommitted += (s, e) =>
            {
                var commit = DropDownStyle == ComboBoxStyle.DropDown ? _commit : null;
                Close();
                commit?.Invoke(SelectedItem);
            };
            Leave += (s, e) => Close();
        }

        public ImageList Images { get; set; }

        public void Show(Rectangle bounds, ComboBoxStyle style, object[] items, object selected, string text, Action<object> commit)
        {
            _commit = null;
            DropDownStyle = style;
            Items.Clear();
            Items.AddRange(items);
            SelectedItem = selected;
            if (text != null)
                Text = text;
            Bounds = bounds;
            Visible = true;
            Focus();
            _commit = commit;
            DroppedDown = true;
        }

        /// <summary>Hides the editor and gives the focus back to the grid it is over.</summary>
        public void Close()
        {
            if (!Visible)
                return;
            _commit = null;
            bool focused = ContainsFocus;
            Visible = false;
            if (focused)
                Parent.Focus();
            Parent.Invalidate();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData != Keys.Enter && keyData != Keys.Escape)
                return base.ProcessCmdKey(ref msg, keyData);
            Close();
            return true;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            object item = Items[e.Index];
            Rectangle bounds = e.Bounds;
            if (item is GridEXValueListItem listItem && Images != null && listItem.ImageIndex >= 0 && listItem.ImageIndex < Images.Images.Count)
            {
                Size size = Images.ImageSize;
                Images.Draw(e.Graphics, bounds.X + 1, bounds.Y + (bounds.Height - size.Height) / 2, listItem.ImageIndex);
                bounds = new Rectangle(bounds.X + size.Width + 3, bounds.Y, bounds.Width - size.Width - 3, bounds.Height);
            }
            TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}
