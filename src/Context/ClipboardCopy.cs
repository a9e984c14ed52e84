/*
 * Copies a list of aggregated message items to the Windows clipboard as plain text. Each item
 * becomes one tab-separated row of its visible column values, followed by labelled blocks for its
 * To, Cc and Bcc contacts and its attachments. The rows are built in a single StringBuilder by an
 * Aggregate pass, and the result is wrapped in a DataObject. Any exception raised while building
 * or setting the text is written to the event log rather than passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;


using Behaviours;
using Localization.Properties;

using Parser;
using Parser.Context;

using Utilities;
using Utilities.Extensions;
using Wpf.Other;

namespace Pages.Context
{
	public static class ClipboardCopy
	{
		/// <summary>
		/// The clipboard is cleared before the input is checked, so a null or empty list leaves the
		/// clipboard empty. Clear runs outside the try block, so only failures after it are logged.
		/// </summary>
		public static void ClipboardExport(IList<Aggregated<MMsDataInfo>> items, ObservableCollection<ColumnDescriptor> columns)
		{
			//clear the clipboard
			Clipboard.Clear();

			if (items == null || items.Count==0)
				return;

			try
			{
				var copyData = new DataObject();

				// Aggregate reuses one StringBuilder as the seed across all items, so the rows are
				// appended in list order into a single string.
				copyData.SetData(DataFormats.Text, items.Aggregate(new StringBuilder(), (seed, item) =>
				                                                                        	{
																								object value = null;
				                            													foreach (var info in columns)
				                            														{
				                            															var name = info.Property;
				                            															// The Index column is never copied, whatever
				                            															// position it has among the columns.
				                            															if (name == "Index")
				                            																continue;

				                            															value = item.GetNestedProperty(name);

                                                                                                        // A null value adds nothing, not even a tab, so
                                                                                                        // later values shift left. For example, with the
                                                                                                        // columns Index, Subject and Date, Subject "Hi" and
                                                                                                        // Date null, the row is "Hi\t".
                                                                                                        if (value != null)
																										{
                                                                                                            seed.AppendFormat("{0}\t", value);
                                                                                                        }
				                            														}
																								seed.Append(Environment.NewLine);

																								// Each recipient block is added only when the nested
																								// value is an IList of Contact. Any other type, or
																								// null, skips the block along with its label.
																								value = item.GetNestedProperty("Item.To");
																								var to = value as IList<Contact>;
																								if(to!=null)
																								{
																									seed.Append(string.Format("{0}: ", Resources.g_strTo));
                                                                                                    seed.Append(Environment.NewLine);
																									to.AppendItems(seed);
																									seed.Append(Environment.NewLine);
																								}

																								value = item.GetNestedProperty("Item.Cc");
																								var cc = value as IList<Contact>;
																								if (cc != null)
																								{
																									seed.Append(string.Format("{0}: ", Resources.g_strCc));
                                                                                                    seed.Append(Environment.NewLine);
																									cc.AppendItems(seed);
																									seed.Append(Environment.NewLine);
																								}

																								value = item.GetNestedProperty("Item.Bcc");
																								var bcc = value as IList<Contact>;
																								if (bcc != null)
																								{
																									seed.Append(string.Format("{0}: ", Resources.g_strBcc));
                                                                                                    seed.Append(Environment.NewLine);
																									bcc.AppendItems(seed);
																									seed.Append(Environment.NewLine);
																								}

																								value = item.GetNestedProperty("Item.Attachment");
																								var attachments = value as IList<Attachment>;
																								if (attachments != null)
																								{
																									seed.Append(string.Format("{0}: ", Resources.g_strAttachments));
                                                                                                    seed.Append(Environment.NewLine);
																									attachments.AppendItems(seed);
																									seed.Append(Environment.NewLine);
																								}

																								return seed;
																        						}).ToString()
				                         );

				// Passing true asks Windows to keep the data on the clipboard after this
				// application exits.
				Clipboard.SetDataObject(copyData, true);
			}
			catch (Exception ex)
			{
				Logger.EventLogger.WriteEntry("CM/ RM", "Message:\r\n" + ex.Message + "\r\nStackTrace:\r\n" + ex.StackTrace);
			}
		}
	}
}
