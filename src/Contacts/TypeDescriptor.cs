using Parser.Localize;
using SafeTypesDB;

namespace Pages.Contacts
{
    /// <summary>
    /// One type of TypesDB. It is declared here, where EditContactForm finds it before the
    /// System.ComponentModel.TypeDescriptor that the form's usings also bring in.
    /// </summary>
    public class TypeDescriptor
    {
        public TypeDescriptor(FieldType type, int iconIndex, string shortName)
        {
            Type = type;
            IconIndex = iconIndex;
            ShortName = shortName;
        }

        public FieldType Type { get; private set; }

        public int IconIndex { get; private set; }

        /// <summary>
        /// The type as the user reads it; Excel's header of the type's column.
        /// </summary>
        public string Name
        {
            get { return Type.ToLocalized(); }
        }

        /// <summary>
        /// What is written before a value of the type in CSV files and on the clipboard, such as "Mob:".
        /// </summary>
        public string ShortName { get; private set; }
    }
}
