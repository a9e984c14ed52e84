namespace Parser.Calendar
{
    /// <summary>
    /// Which of its weekdays in the month an event falls on; kept in the high byte of RepeatPosition.
    /// </summary>
    public enum RepeatOrder
    {
        First = 0x100,
        Second = 0x200,
        Third = 0x300,
        Fourth = 0x400,
        Last = 0x500,
    }
}
