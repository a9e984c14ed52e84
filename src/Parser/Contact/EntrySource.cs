namespace Parser.Contact
{
    /// <summary>
    /// Where a contact is kept.
    /// </summary>
    public enum EntrySource
    {
        Unknown = -1,
        Phone = 0,
        SIM = 1,
    }
}
