namespace Parser.Calendar
{
    /// <summary>
    /// What an event is about; Default is an event whose kind the device did not tell.
    /// </summary>
    public enum EventSubType
    {
        Default,
        GeneralEvent,
        Meeting,
        PhoneCall,
        Birthday,
        Anniversary,
        Reminder,
    }
}
