/*
 * Property bag holding the call-log search criteria that CallLogFindForm fills from its controls,
 * with no logic of its own. The range values are always filled in, so SearchCallTime and
 * SearchCallDuration tell whether each range should apply.
 */
using System;
using Pages.BaseForms;

namespace Pages.CallsLog
{
    public class CallLogSearchData : SearchData
    {
         #region Properties

         public DateTime CallTimeTo { get; set; }

         public DateTime CallTimeFrom { get; set; }

         public bool SearchCallTime { get; set; }

         public string PhoneNumber { get; set; }

         public string Name { get; set; }   

         public bool NameMatchCase { get; set; }

         public bool NameMatchWhole  { get; set; }

         public TimeSpan CallDurationTo { get; set; }

         public TimeSpan CallDurationFrom { get; set; }

         public bool SearchCallDuration { get; set; }

         public bool DialedCallsMatch { get; set; } 

         public bool MissedCallsMatch  { get; set; }

         public bool ReceivedCallsMatch { get; set; }

        #endregion         
    }
}
