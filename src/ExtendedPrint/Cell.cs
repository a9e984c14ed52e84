/*
 * Measures a table cell's text when the cell is built, so the cell's height is known before the
 * row is drawn. The drawing methods then place the text and border at a given point using the
 * row's height.
 */
using System.Drawing;

namespace ExtendedPrint
{
    /// <summary>
    /// One cell of a printed table: its text, wrapped to its width, sets its height.
    /// </summary>
    public class Cell
    {
        private const float Padding = 2f;
        private readonly string _Text;
        private readonly StringFormat _Format;
        private readonly Font _Font;

        public float fWidth;
        public float fHeight;

        public Cell(float width, string text, StringFormat format, Graphics graphics, Font font)
        {
            fWidth = width;
            _Text = text ?? string.Empty;
            _Format = format;
            _Font = font;
            // The text is measured inside the width minus padding on both sides, at least 1, with
            // no height limit, and then the padding is added back. For example, width 50 gives a
            // layout width of 46, and a 14-high text gives an fHeight of 18.
            fHeight = graphics.MeasureString(_Text, font, new SizeF(System.Math.Max(1f, width - 2 * Padding), float.MaxValue), format).Height + 2 * Padding;
        }

        public void DrawString(Brush brush, PointF point, float rowHeight, Graphics graphics)
        {
            // Uses the row height passed in rather than fHeight, so every cell of a row fills the
            // same height.
            graphics.DrawString(_Text, _Font, brush, new RectangleF(point.X + Padding, point.Y + Padding, fWidth - 2 * Padding, rowHeight - 2 * Padding), _Format);
        }

        public void DrawRectangle(Pen pen, PointF point, float rowHeight, Graphics graphics)
        {
            graphics.DrawRectangle(pen, point.X, point.Y, fWidth, rowHeight);
        }
    }
}
