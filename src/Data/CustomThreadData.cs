/*
 * Carries a payload, a culture and the DataPage it belongs to, for work handed to another thread.
 * The two-argument constructor leaves Data at its default.
 */
namespace Pages.Data
{
	using System;
	using System.Globalization;

	[Serializable()]
	internal class CustomThreadData<T> : ThreadData<T>
	{
		#region Public Properties

		public DataPage DataPage { get; set; }

		#endregion

		#region Constructors

		private CustomThreadData() { }

		public CustomThreadData(DataPage customPage, CultureInfo cultInfo)
		{
			this.CultInfo = cultInfo;
			this.DataPage = customPage;
		}

		public CustomThreadData(T data, DataPage customPage, CultureInfo cultInfo)
		{
			this.Data = data;
			this.CultInfo = cultInfo;
			this.DataPage = customPage;
		}

		#endregion
	}
}
