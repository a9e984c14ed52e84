/*
 * Builds contacts from an Outlook item collection. ImportContacts walks the items and hands each
 * contact item to GenerateContact, which reads the names and each mapped property by late-bound
 * reflection through GetProperty. Values are sorted into phone numbers or text fields according to
 * the two OutlookLookUp maps. Items that are not contacts, and contacts with no usable name, are
 * left out.
 */
namespace Pages.Contacts
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	using Microsoft.Office.Interop.Outlook;

	using Parser.Contact;
	using SafeTypesDB;

	public static class OutlookImport
	{
		public static IList<ContactDataInfo> ImportContacts(Microsoft.Office.Interop.Outlook.Items outlookItems)
		{
			List<ContactDataInfo> items = new List<ContactDataInfo>();

			if (outlookItems == null) return items;
			// On Outlook versions above 10 the collection is told which columns to load, using the
			// list kept in OutlookLookUp.
			if (Utilities.Extensions.ExOutlook.Version > 10) outlookItems.SetColumns(OutlookLookUp.ColumnsCommaSeparated);
			if (outlookItems.Count == 0) return items;

			int imCount = 0;
			int disCount = 0;
			// Outlook collections are 1-based, hence the loop from 1 to Count inclusive.
			for (int i = 1; i <= outlookItems.Count; i++)
			{
				if (outlookItems[i] is _ContactItem)
				{
					_ContactItem contactItem = (_ContactItem)outlookItems[i];
					ContactDataInfo item = GenerateContact(contactItem);
					if (item != null)
					{
						// A contact is kept only if it has a full name or at least one phone
						// number or text field.
						if (!string.IsNullOrEmpty(item.FullName) || 0 < item.PhoneNums.Count || 0 < item.TextFields.Count)
							items.Add(item);
					}
					contactItem = null;
					imCount++;
				}
				else if (outlookItems[i] is DistListItem) disCount++;
			}
			return items;
		}

		private static ContactDataInfo GenerateContact(Microsoft.Office.Interop.Outlook._ContactItem cItem)
		{
			if (cItem == null) return null;
			string firstName = null;
			string lastName = null;
			string fullName = null;

			object curProperty = GetProperty(cItem, "FirstName");
			if (curProperty != null) firstName = curProperty.ToString();
			curProperty = GetProperty(cItem, "LastName");
			if (curProperty != null) lastName = curProperty.ToString();

			curProperty = GetProperty(cItem, "FullName");
			if (curProperty != null) fullName = curProperty.ToString();
			// The full name is split only when both first and last names are empty; if the full
			// name is empty too, the contact is discarded.
			if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
			{
				if (!string.IsNullOrEmpty(fullName)) ReadParser.SplitName(fullName, ref firstName, ref lastName);
				else return null;
			}

			ContactDataInfo data = new ContactDataInfo(firstName, lastName);

			if (OutlookLookUp.OutlookImportNumber != null)
			{
				foreach (KeyValuePair<string, FieldType> typePair in OutlookLookUp.OutlookImportNumber)
				{
					curProperty = GetProperty(cItem, typePair.Key);
					// Properties that are missing, fail to read or are empty are skipped, so no
					// empty entries are added.
					if (curProperty != null && !string.IsNullOrEmpty(curProperty.ToString()))
						data.PhoneNums.Add(new Entry(typePair.Value, (string)curProperty));
				}
			}
			if (OutlookLookUp.OutlookImportText != null)
			{
				foreach (KeyValuePair<string, FieldType> typePair in OutlookLookUp.OutlookImportText)
				{
					curProperty = GetProperty(cItem, typePair.Key);
					if (curProperty != null && !string.IsNullOrEmpty(curProperty.ToString()))
						data.TextFields.Add(new Entry(typePair.Value, (string)curProperty));
				}
			}

			return data;
		}

		/// <summary>
		/// Gets a property by the name. (like Outlook)
		/// </summary>
		/// <param name="targetObject">The target object.</param>
		/// <param name="propName">Name of the prop.</param>
		private static object GetProperty(object targetObject, string propName)
		{
			Type type = targetObject.GetType();
			if (type == null) return null;
			try
			{
				// Any exception from the lookup, such as a property this item type lacks, yields
				// null instead of propagating.
				return type.InvokeMember(propName, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, targetObject, null);
			}
			catch
			{
				return null;
			}
		}
	}
}
