/*
 * Progress state of a calendar entry: not started, in progress, or completed.
 */
namespace Parser.Calendar
{
    public enum Status
    {
        NotStarted,
        InProgress,
        Completed,
    }
}
