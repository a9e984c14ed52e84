using System.ComponentModel;
using System.Linq;

namespace Parser.Contact
{
    /// <summary>
    /// A contact of the phone: its name and its numbers and texts.
    /// </summary>
    public class ContactDataInfo
    {
        public ContactDataInfo()
        {
            PhoneNums = new BindingList<Entry>();
            TextFields = new BindingList<Entry>();
        }

        public ContactDataInfo(ContactDataInfo other)
        {
            FirstName = other.FirstName;
            LastName = other.LastName;
            PhoneNums = new BindingList<Entry>(other.PhoneNums.Select(entry => new Entry(entry)).ToList());
            TextFields = new BindingList<Entry>(other.TextFields.Select(entry => new Entry(entry)).ToList());
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public BindingList<Entry> PhoneNums { get; set; }
        public BindingList<Entry> TextFields { get; set; }
    }
}
