/*
 * Kinds of calendar entry: an event or a task.
 */
namespace Parser.Calendar
{
    public enum EventType
    {
        Event,
        Task,
    }
}
