namespace Pages.Contacts
{
	using Pages.BaseForms;

	/// <summary>
	/// Search criteria for contacts: the text to find and how it must match.
	/// </summary>
	public class ContactSearchData : SearchData
	{
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [text match case].
		/// </summary>
		/// <value><c>true</c> if [text match case]; otherwise, <c>false</c>.</value>
		public bool TextMatchCase { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [text match whole].
		/// </summary>
		/// <value><c>true</c> if [text match whole]; otherwise, <c>false</c>.</value>
		public bool TextMatchWhole { get; set; }
	}
}
