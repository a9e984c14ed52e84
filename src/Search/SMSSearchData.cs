/*
 * Criteria for searching messages: text with case and whole-word options, a phone number, and a
 * date range that SearchDate switches on.
 */
using System;
using Pages.BaseForms;

namespace Pages.Search
{
    public class SMSSearchData : SearchData
    {
        public string Text { get; set; }

        public bool TextMatchCase { get; set; }

        public bool TextMatchWhole { get; set; }

        public string PhoneNumber { get; set; }

        public bool SearchDate { get; set; }

        public DateTime DateTimeFrom { get; set; }

        public DateTime DateTimeTo { get; set; }
    }
}
