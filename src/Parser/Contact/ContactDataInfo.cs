using System.ComponentModel;
using System.Linq;

namespace Parser.Contact
{
    /// <summary>
    /// A contact of the phone: its name and its numbers and texts.
    /// </summary>
    public class ContactDataInfo
    {
        private string _FirstName = string.Empty;
        private string _LastName = string.Empty;

        public ContactDataInfo()
        {
            PhoneNums = new BindingList<Entry>();
            TextFields = new BindingList<Entry>();
            EntrySource = EntrySource.Unknown;
        }

        public ContactDataInfo(ContactDataInfo other)
        {
            FirstName = other.FirstName;
            LastName = other.LastName;
            EntrySource = other.EntrySource;
            PhoneNums = new BindingList<Entry>(other.PhoneNums.Select(entry => new Entry(entry)).ToList());
            TextFields = new BindingList<Entry>(other.TextFields.Select(entry => new Entry(entry)).ToList());
        }

        public ContactDataInfo(string firstName, string lastName)
            : this()
        {
            FirstName = firstName;
            LastName = lastName;
        }

        public ContactDataInfo(BindingList<Entry> phoneNums, BindingList<Entry> textFields, string firstName, string lastName, EntrySource entrySource)
        {
            PhoneNums = phoneNums;
            TextFields = textFields;
            FirstName = firstName;
            LastName = lastName;
            EntrySource = entrySource;
        }

        /// <summary>
        /// Never null, so that contacts read from different places compare by their names.
        /// </summary>
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value ?? string.Empty; }
        }

        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value ?? string.Empty; }
        }

        /// <summary>
        /// First and last name with a space between; ReadParser.SplitName splits it again.
        /// </summary>
        public string FullName
        {
            get { return (FirstName + " " + LastName).Trim(); }
        }

        public EntrySource EntrySource { get; set; }

        /// <summary>
        /// The place as the user reads it; empty when unknown.
        /// </summary>
        public string LocEntrySource
        {
            get { return EntrySource == EntrySource.Phone ? "Phone" : EntrySource == EntrySource.SIM ? "SIM" : string.Empty; }
        }

        public BindingList<Entry> PhoneNums { get; set; }
        public BindingList<Entry> TextFields { get; set; }
    }
}
