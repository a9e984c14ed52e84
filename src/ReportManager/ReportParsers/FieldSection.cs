using System.ComponentModel;
using System.Linq;

namespace ReportManager.ReportParsers
{
    /// <summary>
    /// The kind of a report field: B a text, E a choice from a list (Combo is E).
    /// </summary>
    public enum FieldType
    {
        B,
        E,
        Combo = E
    }

    public static class FieldTypeEnum
    {
        /// <summary>
        /// The type's name as the user reads it.
        /// </summary>
        public static string ToLocalized(FieldType type)
        {
            return type == FieldType.B ? Localization.Properties.Resources.g_strTextField : "List";
        }
    }

    /// <summary>
    /// One item of a list field; IsSelected marks the list's default.
    /// </summary>
    public class ComboItem
    {
        public ComboItem()
            : this(string.Empty, false)
        { }

        public ComboItem(string name, bool isSelected)
        {
            Name = name;
            IsSelected = isSelected;
        }

        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// A field of the report's fields section: its name, its value (Info) and how it is filled in.
    /// </summary>
    public class FieldSection
    {
        private BindingList<ComboItem> _ComboValuesList;

        public FieldSection()
        {
            Name = Info = string.Empty;
            Visible = true;
        }

        public FieldSection(FieldSection field)
        {
            Name = field.Name;
            Info = field.Info;
            Type = field.Type;
            Mandatory = field.Mandatory;
            Visible = field.Visible;
            foreach (var item in field.ComboValuesList)
                ComboValuesList.Add(new ComboItem(item.Name, item.IsSelected));
        }

        public string Name { get; set; }
        public string Info { get; set; }
        public FieldType Type { get; set; }
        public bool Mandatory { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// The items of a list field; set to null, it starts again empty.
        /// </summary>
        public BindingList<ComboItem> ComboValuesList
        {
            get { return _ComboValuesList ?? (_ComboValuesList = new BindingList<ComboItem>()); }
            set { _ComboValuesList = value; }
        }

        /// <summary>
        /// The names of the list's items.
        /// </summary>
        public object[] ComboToArray()
        {
            return ComboValuesList.Select(item => (object)item.Name).ToArray();
        }

        internal static bool Same(FieldSection a, FieldSection b)
        {
            return a.Name == b.Name && a.Info == b.Info && a.Type == b.Type && a.Mandatory == b.Mandatory && a.Visible == b.Visible
                && a.ComboValuesList.Select(i => i.Name + "\n" + i.IsSelected).SequenceEqual(b.ComboValuesList.Select(i => i.Name + "\n" + i.IsSelected));
        }
    }

    /// <summary>
    /// The report's fields section: a title and its fields, as a list a grid can show and edit.
    /// </summary>
    public class FieldSectWrapper : BindingList<FieldSection>
    {
        public FieldSectWrapper()
        {
            Title = string.Empty;
        }

        public FieldSectWrapper(FieldSectWrapper fields)
        {
            Title = fields.Title;
            foreach (var field in fields)
                Add(new FieldSection(field));
        }

        public string Title { get; set; }

        /// <summary>
        /// Empties every field's value.
        /// </summary>
        public void ClearInfo()
        {
            foreach (var field in this)
                field.Info = string.Empty;
        }

        /// <summary>
        /// False when a mandatory field is empty.
        /// </summary>
        public bool IsDataValid()
        {
            return this.All(field => !field.Mandatory || !string.IsNullOrEmpty(field.Info));
        }

        public override bool Equals(object obj)
        {
            var other = obj as FieldSectWrapper;
            return other != null && (Title ?? string.Empty) == (other.Title ?? string.Empty) && Count == other.Count
                && this.Zip(other, FieldSection.Same).All(same => same);
        }

        public override int GetHashCode()
        {
            return Count;
        }
    }
}
