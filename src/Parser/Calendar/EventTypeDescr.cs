/*
 * Maps each event subtype to fixed drawing settings built once in a static table. The border
 * colour is always derived from the background colour.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Parser.Calendar
{
    /// <summary>
    /// How the appointments of an event subtype look: colours, font and their image in the calendar's
    /// image list.
    /// </summary>
    public class EventTypeDescr
    {
        /// <summary>
        /// Image indexes run 0 to 6 in subtype order. Only this table sets the font flags, so
        /// strikeout and underline are false for every subtype.
        /// </summary>
        public static readonly IDictionary<EventSubType, EventTypeDescr> EventTypesDescrDict = new Dictionary<EventSubType, EventTypeDescr>
        {
            { EventSubType.Default, new EventTypeDescr(Color.LightSteelBlue, 0) },
            { EventSubType.GeneralEvent, new EventTypeDescr(Color.LightSkyBlue, 1) },
            { EventSubType.Meeting, new EventTypeDescr(Color.LightGreen, 2) },
            { EventSubType.PhoneCall, new EventTypeDescr(Color.Khaki, 3) },
            { EventSubType.Birthday, new EventTypeDescr(Color.LightPink, 4) { FontBold = true } },
            { EventSubType.Anniversary, new EventTypeDescr(Color.Plum, 5) { FontBold = true } },
            { EventSubType.Reminder, new EventTypeDescr(Color.NavajoWhite, 6) { FontItalic = true } },
        };

        private EventTypeDescr(Color back, int imageIndex)
        {
            BackColor = back;
            // Each channel of the border is half the background's, with integer division. For
            // example, LightSkyBlue (135, 206, 250) gives (67, 103, 125).
            BorderColor = Color.FromArgb(back.R / 2, back.G / 2, back.B / 2);
            ForeColor = Color.Black;
            ImageIndex = imageIndex;
        }

        public Color BackColor { get; private set; }
        public Color BorderColor { get; private set; }
        public Color ForeColor { get; private set; }
        public bool FontBold { get; private set; }
        public bool FontItalic { get; private set; }
        public bool FontStrikeout { get; private set; }
        public bool FontUnderline { get; private set; }
        public int ImageIndex { get; private set; }
    }
}
