namespace Parser.Calendar
{
    /// <summary>
    /// An event (or a note) as read from the device.
    /// </summary>
    public class EventParseInfo : CalendarBase
    {
    }
}
