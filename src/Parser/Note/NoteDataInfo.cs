using Parser.Calendar;

namespace Parser.Note
{
    /// <summary>
    /// A note as the notes page lists it.
    /// </summary>
    public class NoteDataInfo : CalendarBase
    {
    }
}
