namespace Parser.Contact
{
    /// <summary>
    /// Where a contact is kept. CSV export names the two places Phone and SIM, Excel export FromPhone and
    /// FromSIM, Excel import User and Custom: the names of each place are one value.
    /// </summary>
    public enum EntrySource
    {
        Unknown = -1,
        Phone = 0,
        SIM = 1,
        FromPhone = Phone,
        FromSIM = SIM,
        User = Phone,
        Custom = SIM,
    }
}
