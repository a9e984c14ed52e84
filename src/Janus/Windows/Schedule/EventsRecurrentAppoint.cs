/*
 * Converts calendar parser enums into the schedule control's enums through extension methods, and
 * defines a flags value covering all seven weekdays. Values without a case fall back to a fixed
 * default.
 */
using Janus.Windows.Schedule;
using Parser.Calendar;

namespace Janus.Windows.Schedule
{
	public static class AllDaysOfWeek
	{
		/// <summary>
		/// Bitwise OR of all seven day flags.
		/// </summary>
		public static readonly ScheduleDayOfWeek All = ScheduleDayOfWeek.Monday | ScheduleDayOfWeek.Tuesday | ScheduleDayOfWeek.Wednesday | ScheduleDayOfWeek.Thursday | ScheduleDayOfWeek.Friday | ScheduleDayOfWeek.Saturday | ScheduleDayOfWeek.Sunday;
	}

	public static class RecurrenceTypeEnum
	{
		public static RepeatType ToRepeatType(this RecurrenceType _Type)
		{
            RepeatType type = RepeatType.None;
			switch (_Type)
			{
				case RecurrenceType.Daily: type = RepeatType.Daily; break;
				case RecurrenceType.Weekly: type = RepeatType.Weekly; break;
				case RecurrenceType.Yearly: type = RepeatType.Yearly; break;
				case RecurrenceType.Monthly: type = RepeatType.Monthly; break;
				// Nth-weekday monthly maps to OrderedWeekly and nth-weekday yearly to
				// OrderedMonthly; any value without a case yields None.
				case RecurrenceType.MonthNth: type = RepeatType.OrderedWeekly; break;
				case RecurrenceType.YearNth: type = RepeatType.OrderedMonthly; break;
			}

			return type;
		}
	}

	public static class OccurrenceInMonthEnum
	{
		public static RepeatOrder ToRepeatOrder(this OccurrenceInMonth _Type)
		{
            // First is the default, so First and any value without a case both give First.
            RepeatOrder order = RepeatOrder.First;
			switch (_Type)
			{
				case OccurrenceInMonth.Second: order = RepeatOrder.Second; break;
				case OccurrenceInMonth.Third: order = RepeatOrder.Third; break;
				case OccurrenceInMonth.Fourth: order = RepeatOrder.Fourth; break;
				case OccurrenceInMonth.Last: order = RepeatOrder.Last; break;
			}

			return order;
		}
	}
}
