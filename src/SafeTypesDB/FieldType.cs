namespace SafeTypesDB
{
    /// <summary>
    /// The type of a contact's entry: phone number types are below 0x10000, text types from it on.
    /// PhoneNumber and TextField are the types of a number or a text whose kind is not given.
    /// </summary>
    public enum FieldType
    {
        None = -1,
        PhoneNumber = 0,
        Primary,
        Mobile,
        GSM,
        Office1,
        Residense1,
        Fax1,
        Fax2,
        Fax3,
        Pager,
        SpInt1,
        SpInt2,
        SpInt3,
        TextField = 0x10000,
        WebPage,
        SpChar1,
        SpChar2,
        Email1,
        Email2,
        Email3,
        Residense2,
        Notes,
    }
}
