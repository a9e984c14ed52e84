using System.Xml.Serialization;

namespace Parser.Calendar
{
    /// <summary>
    /// How an event repeats. OrderedWeekly: on the nth weekday of the month; OrderedMonthly: on the nth
    /// weekday of a month of the year. The Every* names are other spellings of the same values.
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
        [XmlIgnore] EveryDay = Daily,
        [XmlIgnore] EveryWeek = Weekly,
        [XmlIgnore] EveryMonth = Monthly,
        [XmlIgnore] EveryYear = Yearly,
        [XmlIgnore] EveryWeekDay = OrderedWeekly,
        [XmlIgnore] EveryYearDay = OrderedMonthly,
    }
}
