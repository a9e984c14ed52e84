// Stand-in for the Outlook host program's interop (Microsoft.Office.Interop.Outlook): a contact item and
// its property bag, and the distribution-list item type. A contact's fields are real string properties, and
// ItemProperties["Name"] reaches the same properties by reflection, so a value written one way reads back
// the other way (the program writes through ItemProperties and reads with Type.InvokeMember).
using System.Reflection;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _ContactItem
    {
    }

    public class ContactItem : _ContactItem
    {
        readonly Items _Folder;

        internal ContactItem(Items folder)
        {
            _Folder = folder;
        }

        public ItemProperties ItemProperties
        {
            get { return new ItemProperties(this); }
        }

        /// <summary>Stores the item in its folder (the first time; later saves keep the same item).</summary>
        public void Save()
        {
            if (!_Folder.Saved.Contains(this))
                _Folder.Saved.Add(this);
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }

        /// <summary>First and last name, separated by a space.</summary>
        public string FullName
        {
            get { return (FirstName + " " + LastName).Trim(); }
        }

        public string CarTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string OtherFaxNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string PagerNumber { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }

        public string WebPage { get; set; }
        public string BusinessHomePage { get; set; }
        public string PersonalHomePage { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string Email3Address { get; set; }
        public string HomeAddress { get; set; }
        public string OtherAddress { get; set; }
        public string MailingAddress { get; set; }
        public string BusinessAddress { get; set; }
        public string CompanyName { get; set; }
    }

    public class DistListItem
    {
    }

    public class ItemProperties
    {
        readonly object _Item;

        internal ItemProperties(object item)
        {
            _Item = item;
        }

        /// <summary>The item's property of that name, or null when the item has none.</summary>
        public ItemProperty this[string name]
        {
            get
            {
                PropertyInfo property = _Item.GetType().GetProperty(name);
                return property == null ? null : new ItemProperty(_Item, property);
            }
        }
    }

    public class ItemProperty
    {
        readonly object _Item;
        readonly PropertyInfo _Property;

        internal ItemProperty(object item, PropertyInfo property)
        {
            _Item = item;
            _Property = property;
        }

        public object Value
        {
            get { return _Property.GetValue(_Item, null); }
            set { _Property.SetValue(_Item, value, null); }
        }
    }
}
