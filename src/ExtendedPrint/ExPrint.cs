using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ExtendedPrint
{
    /// <summary>
    /// Prints or previews a page's document, drawn by the page's handlers, with the shared fonts,
    /// pens and formats of all printouts.
    /// </summary>
    public class ExPrint
    {
        public static Font TitleFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
        public static Font CaptionFont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
        public static Font TextFont = new Font(FontFamily.GenericSansSerif, 8f);
        public static Brush TextBrush = Brushes.Black;
        public static Pen LinePen = Pens.Black;
        public static StringFormat TitleFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Near };
        public static StringFormat CaptionFormat = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near, Trimming = StringTrimming.Word };

        /// <summary>
        /// How the documents are printed; by default the printer's.
        /// </summary>
        public PrintController PrintController { get; set; }

        /// <summary>
        /// Prints the document, after the print dialog if asked.
        /// </summary>
        public void Print(PrintEventHandler beginPrint, PrintPageEventHandler printPage, bool showPrintDialog, bool landscape = false)
        {
            using (var doc = CreateDocument(beginPrint, printPage, landscape))
            {
                if (showPrintDialog)
                    using (var dlg = new PrintDialog { Document = doc, UseEXDialog = true })
                        if (dlg.ShowDialog() != DialogResult.OK)
                            return;
                doc.Print();
            }
        }

        public void PrintPreview(PrintEventHandler beginPrint, PrintPageEventHandler printPage, bool landscape = false)
        {
            using (var doc = CreateDocument(beginPrint, printPage, landscape))
            using (var dlg = new PrintPreviewDialog { Document = doc, WindowState = FormWindowState.Maximized })
                dlg.ShowDialog();
        }

        private PrintDocument CreateDocument(PrintEventHandler beginPrint, PrintPageEventHandler printPage, bool landscape)
        {
            var doc = new PrintDocument { DocumentName = ContentManager.Configuration.AppConfig.Title };
            doc.DefaultPageSettings.Landscape = landscape;
            if (PrintController != null)
                doc.PrintController = PrintController;
            doc.BeginPrint += beginPrint;
            doc.PrintPage += printPage;
            return doc;
        }

        public static void NothingToPrintMsg(string caption)
        {
            MessageBox.Show("There is nothing to print.", caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Draws the text centred across the margins, with its top at y.
        /// </summary>
        public static void DrawStringInTheMiddleOfTheLine(Brush brush, Graphics graphics, Rectangle margins, string text, Font font, float y)
        {
            graphics.DrawString(text, font, brush, new RectangleF(margins.Left, y, margins.Width, graphics.MeasureString(text, font).Height), TitleFormat);
        }

        /// <summary>
        /// Draws the text centred just below the bottom margin.
        /// </summary>
        public static void DrawStringInTheMiddleOfTheBottomLine(Brush brush, Graphics graphics, Rectangle margins, string text, Font font)
        {
            DrawStringInTheMiddleOfTheLine(brush, graphics, margins, text, font, margins.Bottom + 10);
        }
    }
}
