/*
 * Carries an Outlook payload and a culture, plus an Export flag that the constructor sets once and
 * nothing can change afterward.
 */
namespace Pages.Data
{
	using System;
	using System.Globalization;

	[Serializable()]
	internal class OutlookThreadData<T> : ThreadData<T>
	{
		#region Public Fields
		
		public readonly bool Export;
		
		#endregion
		
		#region Constructors
		
		public OutlookThreadData(bool export, T data, CultureInfo cultInfo)
		{
			this.Data = data;
			this.Export = export;
			this.CultInfo = cultInfo;
		}
		
		#endregion
	}
}
