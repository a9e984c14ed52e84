/*
 * Creates one Outlook contact in the given folder items for each parsed contact and sets its first
 * and last name. Each phone number and text field is copied to an Outlook property chosen by its
 * field type through OutlookLookUp.OutlookExport. Every created contact is saved one at a time.
 * The method returns false only when the items collection is null. Exceptions from Outlook calls
 * are not caught here.
 */
using System.Collections.Generic;
using Parser.Contact;
using SafeTypesDB;
using Utilities.Extensions;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Pages.Contacts
{
    public static class OutlookExport
    {
        public static bool ExportContacts(Outlook.Items _CFolderItems, IList<ContactDataInfo> items)
        {
            if (_CFolderItems == null) return false;
            // SetColumns is called only when ExOutlook.Version is above 10.
            if (ExOutlook.Version > 10)
            {
                _CFolderItems.SetColumns(OutlookLookUp.ColumnsCommaSeparated);
            }

            // Write the names and Address
            for (int n = 0; n < items.Count; n++)
            {
                Outlook.ContactItem _NewEntry = (Outlook.ContactItem)_CFolderItems.Add(Outlook.OlItemType.olContactItem);
                // If Add returns null, the contact is skipped without stopping the loop.
                if (_NewEntry != null)
                {
                    _NewEntry.ItemProperties["FirstName"].Value = items[n].FirstName;
                    _NewEntry.ItemProperties["LastName"].Value = items[n].LastName;
                    List<string> _SubArray = null;
                    if (items[n].PhoneNums != null)
                    {
                        // Counts how many values of each type have been seen in this contact. The
                        // first value of a type uses property name index 0, the second uses index
                        // 1, and so on.
                        Dictionary<FieldType, int> _Counter = new Dictionary<FieldType, int>();
                        int _iValue;
                        for (int m = 0; m < items[n].PhoneNums.Count; m++)
                        {
                            // Field types with no entry in the lookup are not exported.
                            if (OutlookLookUp.OutlookExport.TryGetValue(items[n].PhoneNums[m].Type, out _SubArray))
                            {
                                if (_Counter.TryGetValue(items[n].PhoneNums[m].Type, out _iValue))
                                {
                                    _Counter[items[n].PhoneNums[m].Type] = ++_iValue;
                                }
                                else
                                {
                                    _iValue = 0;
                                    _Counter.Add(items[n].PhoneNums[m].Type, _iValue);
                                }

                                // Values beyond the number of property names are dropped. If a
                                // type maps to two names, its third value is not written.
                                if (_SubArray.Count > _iValue)
                                {
                                    _NewEntry.ItemProperties[_SubArray[_iValue]].Value = items[n].PhoneNums[m].Value;
                                }
                            }
                        }
                    }
                    if (items[n].TextFields != null)
                    {
                        // Text fields use their own counter. A type that appears in both lists
                        // starts again at index 0 here.
                        Dictionary<FieldType, int> _Counter = new Dictionary<FieldType, int>();
                        int _iValue;
                        for (int m = 0; m < items[n].TextFields.Count; m++)
                        {
                            if (OutlookLookUp.OutlookExport.TryGetValue(items[n].TextFields[m].Type, out _SubArray))
                            {
                                if (_Counter.TryGetValue(items[n].TextFields[m].Type, out _iValue))
                                {
                                    _Counter[items[n].TextFields[m].Type] = ++_iValue;
                                }
                                else
                                {
                                    _iValue = 0;
                                    _Counter.Add(items[n].TextFields[m].Type, _iValue);
                                }
                                if (_SubArray.Count > _iValue)
                                {
                                    _NewEntry.ItemProperties[_SubArray[_iValue]].Value = items[n].TextFields[m].Value;
                                }
                            }
                        }
                    }
                    // Saving here persists each contact as soon as it is filled. An exception on
                    // one contact stops the loop, and earlier contacts stay saved.
                    _NewEntry.Save();
                }
            }

            return true;
        }
    }
}
