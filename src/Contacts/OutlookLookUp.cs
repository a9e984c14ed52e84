/*
 * Holds fixed mappings between Outlook contact property names and FieldType values. Two import
 * tables map a property name to the FieldType it fills, often with several names sharing one type,
 * and OutlookExport maps a FieldType to the property names it is written to. The static
 * constructor fills all three tables and then builds ColumnsCommaSeparated from three name columns
 * plus every import key. Import and export are separate tables, so one FieldType can read from and
 * write to different properties.
 */
using System.Collections.Generic;
using System.Linq;
using SafeTypesDB;
using Localization.Properties;

namespace Pages.Contacts
{
	public static class OutlookLookUp
	{
		static OutlookLookUp()
		{
			FillTable();
			ColumnsCommaSeparated = "FirstName, LastName, FullName";
			// FillTable has to run first because these folds read the import tables. The result
			// starts with "FirstName, LastName, FullName", then appends ", " and each text key,
			// then each number key, in the dictionaries' enumeration order.
			ColumnsCommaSeparated = OutlookImportText.Aggregate(ColumnsCommaSeparated, (col, pair) => col + ", " + pair.Key);
			ColumnsCommaSeparated = OutlookImportNumber.Aggregate(ColumnsCommaSeparated, (col, pair) => col + ", " + pair.Key);
		}

		#region Outlook stuffs

		public static readonly string ColumnsCommaSeparated;
		/// <summary>
		/// Static field initializers run before the static constructor body, so these dictionaries
		/// exist when FillTable adds to them.
		/// </summary>
		public static readonly Dictionary<string, FieldType> OutlookImportText = new Dictionary<string, FieldType>();
		public static readonly Dictionary<string, FieldType> OutlookImportNumber = new Dictionary<string, FieldType>();
		public static readonly Dictionary<FieldType, List<string>> OutlookExport = new Dictionary<FieldType, List<string>>();

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so listing a property name twice in an import
		/// table, or a FieldType twice in OutlookExport, makes the type fail to initialize on first
		/// use.
		/// </summary>
		static void FillTable()
		{
			#region Numbers

			OutlookImportNumber.Add("CarTelephoneNumber", FieldType.Primary);
			OutlookImportNumber.Add("OtherTelephoneNumber", FieldType.Primary);
			OutlookImportNumber.Add("RadioTelephoneNumber", FieldType.Primary);
			OutlookImportNumber.Add("PrimaryTelephoneNumber", FieldType.Primary);
			OutlookImportNumber.Add("CallbackTelephoneNumber", FieldType.Primary);
			OutlookImportNumber.Add("AssistantTelephoneNumber", FieldType.Primary);
			// Six properties import as Primary, but export writes Primary only to these two.
			OutlookExport.Add(FieldType.Primary, new List<string> { "PrimaryTelephoneNumber", "OtherTelephoneNumber" });

			OutlookImportNumber.Add("MobileTelephoneNumber", FieldType.Mobile);
			OutlookExport.Add(FieldType.Mobile, new List<string> { "MobileTelephoneNumber" });
			// Mobile, GSM and, further down, SpInt2 all export to the same mobile property, while
			// only Mobile is filled on import.
			OutlookExport.Add(FieldType.GSM, new List<string> { "MobileTelephoneNumber" });

			OutlookImportNumber.Add("BusinessTelephoneNumber", FieldType.Office1);
			OutlookImportNumber.Add("Business2TelephoneNumber", FieldType.Office1);
			OutlookImportNumber.Add("CompanyMainTelephoneNumber", FieldType.Office1);
			OutlookExport.Add(FieldType.Office1, new List<string> { "BusinessTelephoneNumber", "Business2TelephoneNumber" });

			OutlookImportNumber.Add("HomeTelephoneNumber", FieldType.Residense1);
			OutlookImportNumber.Add("Home2TelephoneNumber", FieldType.Residense1);
			OutlookExport.Add(FieldType.Residense1, new List<string> { "HomeTelephoneNumber", "Home2TelephoneNumber" });

			OutlookImportNumber.Add("TelexNumber", FieldType.Fax1);
			OutlookImportNumber.Add("OtherFaxNumber", FieldType.Fax1);
			OutlookExport.Add(FieldType.Fax1, new List<string> { "TelexNumber", "OtherFaxNumber" });

			OutlookImportNumber.Add("BusinessFaxNumber", FieldType.Fax2);
			OutlookExport.Add(FieldType.Fax2, new List<string> { "BusinessFaxNumber" });

			OutlookImportNumber.Add("HomeFaxNumber", FieldType.Fax3);
			OutlookExport.Add(FieldType.Fax3, new List<string> { "HomeFaxNumber" });

			OutlookImportNumber.Add("PagerNumber", FieldType.Pager);
			OutlookExport.Add(FieldType.Pager, new List<string> { "PagerNumber" });

			OutlookImportNumber.Add("TTYTDDTelephoneNumber", FieldType.SpInt1);
			OutlookExport.Add(FieldType.SpInt1, new List<string> { "TTYTDDTelephoneNumber" });

			OutlookExport.Add(FieldType.SpInt2, new List<string> { "MobileTelephoneNumber" });

			#endregion

			#region Text

			// WebPage is filled from both WebPage and BusinessHomePage on import but exports only
			// to BusinessHomePage, and the WebPage property is written from SpChar1 instead.
			OutlookImportText.Add("WebPage", FieldType.WebPage);
			OutlookExport.Add(FieldType.SpChar1, new List<string> { "WebPage" });
			OutlookImportText.Add("BusinessHomePage", FieldType.WebPage);
			OutlookExport.Add(FieldType.WebPage, new List<string> { "BusinessHomePage" });
			OutlookImportText.Add("PersonalHomePage", FieldType.SpChar2);
			OutlookExport.Add(FieldType.SpChar2, new List<string> { "PersonalHomePage" });

			OutlookImportText.Add("Email1Address", FieldType.Email1);
			OutlookImportText.Add("Email2Address", FieldType.Email1);
			OutlookImportText.Add("Email3Address", FieldType.Email1);
			// Email1 exports to all three addresses, while Email2 and Email3 each export to one,
			// and no import key maps to Email2 or Email3.
			OutlookExport.Add(FieldType.Email1, new List<string> { "Email1Address", "Email2Address", "Email3Address" });
			OutlookExport.Add(FieldType.Email2, new List<string> { "Email2Address" });
			OutlookExport.Add(FieldType.Email3, new List<string> { "Email3Address" });

			OutlookImportText.Add("HomeAddress", FieldType.Residense2);
			OutlookImportText.Add("OtherAddress", FieldType.Residense2);
			OutlookImportText.Add("MailingAddress", FieldType.Residense2);
			OutlookImportText.Add("BusinessAddress", FieldType.Residense2);
			// Four address properties import as Residense2, and export writes it back only to the
			// business and other addresses.
			OutlookExport.Add(FieldType.Residense2, new List<string> { "BusinessAddress", "OtherAddress" });

			OutlookImportText.Add("CompanyName", FieldType.Notes);
			OutlookExport.Add(FieldType.Notes, new List<string> { "CompanyName" });

			// SpInt3 shares its export target with SpInt1, and neither SpInt3 nor SpInt2 has an
			// import key.
			OutlookExport.Add(FieldType.SpInt3, new List<string> { "TTYTDDTelephoneNumber" });

			#endregion
		}

		#endregion
	}
}
