namespace Parser.Calendar
{
    /// <summary>
    /// How an event repeats. OrderedWeekly: on the nth weekday of the month; OrderedMonthly: on the nth
    /// weekday of a month of the year.
    /// </summary>
    public enum RepeatType
    {
        None,
        Daily,
        Weekly,
        Monthly,
        Yearly,
        OrderedWeekly,
        OrderedMonthly,
    }
}
