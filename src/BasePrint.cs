namespace Pages
{
    using System.Collections.Generic;
    using System.Drawing;

    using ExtendedPrint;

    /// <summary>
    /// Generic item for the grid to display
    /// </summary>
    public class ThreadData<T>
    {
        /// <summary>
        /// Payload handed to a worker; callers read Result and ErrMsg afterwards to learn whether
        /// the work succeeded.
        /// </summary>
        public T Data { get; set; }
        public bool Result { get; set; }
        public string ErrMsg { get; set; }
        public System.Globalization.CultureInfo CultInfo { get; set; }

        /// <summary>
        /// Starts out as success with an empty message, so a worker only has to set these fields
        /// when something fails.
        /// </summary>
        public ThreadData()
        {
            this.Result = true;
            this.ErrMsg = string.Empty;
        }
    }

    /// <summary>
    /// Row for a table
    /// </summary>
    public class Row
    {
        private List<Cell> CellsList;

        /// <summary>
        /// Height of the tallest cell added so far, starting at 0; it only ever grows, because
        /// there is no way to remove a cell.
        /// </summary>
        private float m_RequiredHeight;

        /// <summary>
        /// Returns required height of the row
        /// </summary>
        public float RequiredHeight
        {
            get { return this.m_RequiredHeight; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Row()
        {
            this.CellsList = new List<Cell>();
        }

        /// <summary>
        /// Adds new cell
        /// </summary>
        /// <param name="_Cell">New cell</param>
        public void Add(
            Cell _Cell)
        {
            this.CellsList.Add(_Cell);
            // Every cell in the row is drawn at this shared height, so the tallest cell decides
            // it. For example, cells of height 12 and 30 give a row height of 30.
            if (this.m_RequiredHeight < _Cell.fHeight)
            {
                this.m_RequiredHeight = _Cell.fHeight;
            }
        }

        /// <summary>
        /// Inserts cell in position
        /// </summary>
        /// <param name="_Index">Position</param>
        /// <param name="_Cell">New cell</param>
        public void Insert(
            int _Index,
            Cell _Cell)
        {
            // Inserting changes the left-to-right order of drawing but not the height rule, which
            // is still the maximum over all cells.
            this.CellsList.Insert(_Index, _Cell);
            if (this.m_RequiredHeight < _Cell.fHeight)
            {
                this.m_RequiredHeight = _Cell.fHeight;
            }
        }

        /// <summary>
        /// Draws row with borders and texts
        /// </summary>
        /// <param name="_Pen">Borders pen</param>
        /// <param name="_Brush">Texts brush</param>
        /// <param name="_Point">Row left-upper corner coordinates</param>
        /// <param name="graphics">Page graphics</param>
        /// <returns></returns>
        public float DrawRow(
            Pen _Pen,
            Brush _Brush,
            PointF _Point,
            Graphics graphics)
        {
            // A return of -1 means nothing was drawn, so callers must check for it before moving
            // the Y position down.
            if (_Pen == null || _Brush == null)
            {
                return -1;
            }

            // Cells are laid out left to right. _Point is a copy of the struct, so moving X here
            // leaves the caller's point unchanged.
            for (int i = 0; i < this.CellsList.Count; i++)
            {
                // The text is drawn before the border so that the rectangle outline stays on top
                // of any text that overflows the cell.
                this.CellsList[i].DrawString(_Brush, _Point, this.m_RequiredHeight, graphics);
                this.CellsList[i].DrawRectangle(_Pen, _Point, this.m_RequiredHeight, graphics);
                _Point.X += this.CellsList[i].fWidth;
            }

            // The caller adds this value to Y to place the next row; an empty row returns 0.
            return this.m_RequiredHeight;
        }
    }

    /// <summary>
    /// Base print class
    /// </summary>
    public class BasePrint
    {
        #region Methods

        /// <summary>
        /// Draws title and returns its height
        /// </summary>
        /// <param name="_Title">Title text</param>
        /// <param name="_fX">Title left-upper X coordinate</param>
        /// <param name="_fY">Title left-upper Y coordinate</param>
        /// <param name="_fWidth">Title width</param>
        /// <param name="graphics">Page graphics</param>
        /// <returns></returns>
        public static float DrawPageTitle(
            string _Title,
            float _fX,
            float _fY,
            float _fWidth,
            Graphics graphics)
        {
            // A return of -1 signals that nothing was drawn; the drawing calls below need a
            // Graphics object.
            if (graphics == null)
            {
                return -1;
            }

            // Measures title height
            float _fHeight = graphics.MeasureString(_Title, ExtendedPrint.ExPrint.TitleFont).Height;

            // Draws text
            RectangleF _Rect = new RectangleF(_fX, _fY, _fWidth, _fHeight);
            // The height is measured without a width limit, so a long title that wraps inside
            // _fWidth may be clipped to a single line.
            graphics.DrawString(_Title, ExtendedPrint.ExPrint.TitleFont, ExtendedPrint.ExPrint.TextBrush, _Rect, ExtendedPrint.ExPrint.TitleFormat);

            return _fHeight;
        }

        /// <summary>
        /// Draws footer and returns its height
        /// </summary>
        /// <param name="_Title">Footer text</param>
        /// <param name="_fX">Footer left-upper X coordinate</param>
        /// <param name="_fY">Footer left-upper Y coordinate</param>
        /// <param name="_fWidth">Footer width</param>
        /// <param name="graphics">Page graphics</param>
        /// <returns></returns>
        public static float DrawPageFooter(
            string _Title,
            float _fX,
            float _fY,
            float _fWidth,
            Graphics graphics)
        {
            // A return of -1 signals that nothing was drawn, the same as in DrawPageTitle.
            if (graphics == null)
            {
                return -1;
            }

            // Measures footer height
            float _fHeight = graphics.MeasureString(_Title, ExtendedPrint.ExPrint.TitleFont).Height;

            // Draws text
            RectangleF _Rect = new RectangleF(_fX, _fY, _fWidth, _fHeight);
            // The footer uses the title font and format, so the footer and title heights match for
            // the same text.
            graphics.DrawString(_Title, ExtendedPrint.ExPrint.TitleFont, ExtendedPrint.ExPrint.TextBrush, _Rect, ExtendedPrint.ExPrint.TitleFormat);

            return _fHeight;
        }
        #endregion
    }
}
