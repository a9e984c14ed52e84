namespace Parser.Contact
{
    public static class ReadParser
    {
        /// <summary>
        /// Splits a full name at its first space: "Mary Ann Smith" gives "Mary" and "Ann Smith", "Bob"
        /// gives "Bob" and an empty last name; the inverse of ContactDataInfo.FullName.
        /// </summary>
        public static void SplitName(string fullName, ref string firstName, ref string lastName)
        {
            var parts = (fullName ?? string.Empty).Trim().Split(new[] { ' ' }, 2);
            firstName = parts[0];
            lastName = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        }
    }
}
