namespace SafeTypesDB
{
    /// <summary>
    /// The type of a contact's entry: phone number types are below 0x10000, text types from it on.
    /// </summary>
    public enum FieldType
    {
        None = -1,
        PhoneNumber = 0,
        TextField = 0x10000,
    }
}
