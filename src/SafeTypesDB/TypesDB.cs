using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pages.Contacts;

namespace SafeTypesDB
{
    /// <summary>
    /// The types a contact's entries can have, in the order they are offered and exported: the phone
    /// number types, then the text types.
    /// </summary>
    public class TypesDB
    {
        public static readonly TypesDB DB = new TypesDB();

        private readonly List<TypeDescriptor> _All = new List<TypeDescriptor>();

        private TypesDB()
        {
            Icons = new ImageList();
            PhoneNumTypes = Describe(FieldType.PhoneNumber, "Tel", "Prim", "Mob", "GSM", "Off", "Home", "Fax", "Fax2", "Fax3", "Pager", "Sp1", "Sp2", "Sp3");
            TextFieldTypes = Describe(FieldType.TextField, "Text", "Web", "Ch1", "Ch2", "Mail", "Mail2", "Mail3", "Addr", "Note");
        }

        /// <summary>
        /// The types from first on, one for each short name, each with a (blank) icon of its own.
        /// </summary>
        private IList<TypeDescriptor> Describe(FieldType first, params string[] shortNames)
        {
            var types = shortNames.Select((shortName, i) => new TypeDescriptor(first + i, _All.Count + i, shortName + ":")).ToList();
            foreach (var type in types)
                Icons.Images.Add(new Bitmap(16, 16));
            _All.AddRange(types);
            return types;
        }

        public ImageList Icons { get; private set; }

        public IList<TypeDescriptor> PhoneNumTypes { get; private set; }

        public IList<TypeDescriptor> TextFieldTypes { get; private set; }

        /// <summary>
        /// The type's descriptor; a type that is not described throws.
        /// </summary>
        public TypeDescriptor this[FieldType type]
        {
            get { return _All.First(t => t.Type == type); }
        }

        /// <summary>
        /// The type of that name, in any case; None when no type has it.
        /// </summary>
        public FieldType this[string name]
        {
            get
            {
                var type = _All.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.CurrentCultureIgnoreCase));
                return type == null ? FieldType.None : type.Type;
            }
        }

        /// <summary>
        /// The type's place among all the types: phone number types first, then text types.
        /// </summary>
        public static int EnumPosition(FieldType type)
        {
            return DB._All.FindIndex(t => t.Type == type);
        }
    }
}
