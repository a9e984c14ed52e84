/*
 * Priority of a calendar entry, from low to high.
 */
namespace Parser.Calendar
{
    public enum Priority
    {
        Low,
        Normal,
        High,
    }
}
