using SafeTypesDB;

namespace Parser.Contact
{
    /// <summary>
    /// One number or text of a contact with its type; two entries are equal when both are.
    /// </summary>
    public class Entry
    {
        /// <summary>
        /// For XmlSerializer, which sets the type and value afterwards.
        /// </summary>
        public Entry()
            : this(FieldType.None)
        {
        }

        public Entry(FieldType type)
            : this(type, string.Empty)
        {
        }

        public Entry(FieldType type, string value)
        {
            Type = type;
            Value = value;
        }

        public Entry(Entry other)
            : this(other.Type, other.Value)
        {
        }

        public FieldType Type { get; set; }
        public string Value { get; set; }

        public static bool operator ==(Entry e1, Entry e2)
        {
            if (ReferenceEquals(e1, e2))
                return true;
            if (ReferenceEquals(e1, null) || ReferenceEquals(e2, null))
                return false;
            return e1.Type == e2.Type && e1.Value == e2.Value;
        }

        public static bool operator !=(Entry e1, Entry e2)
        {
            return !(e1 == e2);
        }

        public override bool Equals(object obj)
        {
            return this == obj as Entry;
        }

        public override int GetHashCode()
        {
            return Type.GetHashCode() ^ (Value ?? string.Empty).GetHashCode();
        }
    }
}
