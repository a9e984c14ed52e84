/*
 * Keeps an ordered, bindable list of wrapped contacts, numbered by position from 1, and tracks the
 * largest phone-number count and text-field count across them. Add, Replace and Merge put entries
 * in and raise those maxima; Remove renumbers what is left and recomputes them. Merge folds
 * incoming contacts into an existing entry with the same first and last name, or else appends a
 * copy.
 */
namespace Pages.Contacts
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Parser.Contact;
    using Wpf.Other;

    public class ContactsContainer
    {
        private BindingList<Aggregated<ContactDataInfo>> _Entries;
        public BindingList<Aggregated<ContactDataInfo>> Entries
        {
            // Created on first read, so every member that goes through Entries sees a list and
            // never null.
            get
            {
                if (_Entries == null)
                {
                    _Entries = new BindingList<Aggregated<ContactDataInfo>>();
                }

                return _Entries;
            }
        }

        private int _MaxNumbers;
        public int Count { get { return Entries.Count; } }
        public int MaxNumbers { get { return _MaxNumbers; } }

        private int _MaxTexts;
        public int MaxTexts { get { return _MaxTexts; } }

        public Aggregated<ContactDataInfo> this[int index]
        {
            get
            {
                // The check reads Entries, which creates the list, so _Entries is not null on the
                // next line.
                if (0 > index || Entries.Count <= index) throw new Exception("Invalid index");
                return _Entries[index];
            }
            set
            {
                if (0 > index || Entries.Count <= index) throw new Exception("Invalid index");
                if (value == null) throw new Exception("Invalid data type assignment attempt");
                _Entries[index] = value;
            }
        }

        public ContactsContainer()
        {
        }
        /// <summary>
        /// Copies each Item through the ContactDataInfo copy constructor and renumbers by order
        /// (first copy gets seed.Count + 1 = 1), while the maxima are copied as they stand rather
        /// than recomputed.
        /// </summary>
        public ContactsContainer(ContactsContainer contactsCnt)
        {
            contactsCnt.Entries.Aggregate(this.Entries, (seed, entry) =>
            {
                seed.Add(new Aggregated<ContactDataInfo>()
                {
                    Item = new ContactDataInfo(entry.Item),
                    Index = seed.Count + 1,
                    IsChecked = entry.IsChecked,
                    IsSelected = entry.IsSelected
                });
                return seed;
            });

            this._MaxNumbers = contactsCnt._MaxNumbers;
            this._MaxTexts = contactsCnt._MaxTexts;
        }

        /// <summary>
        /// A null argument is ignored; SetMax runs before the add, so it counts the new contact on
        /// top of the current entries, and with 3 entries the new one gets Index 4.
        /// </summary>
        public void Add(Aggregated<ContactDataInfo> aggContact)
        {
            if (aggContact == null) return;
            this.SetMax(aggContact);

            aggContact.Index = this.Count + 1;
            this.Entries.Add(aggContact);
        }
        /// <summary>
        /// Does nothing if either argument is null, the Item is already contact2, or aggContact1 is
        /// not in the list; otherwise a new checked and selected wrapper takes the old position and
        /// Index.
        /// </summary>
        public void Replace(Aggregated<ContactDataInfo> aggContact1, ContactDataInfo contact2)
        {
            if (aggContact1 == null || contact2 == null || aggContact1.Item == contact2) return;

            int index = this.Entries.IndexOf(aggContact1);
            if (0 > index) return;

            this.Entries.RemoveAt(index);

            var inst = new Aggregated<ContactDataInfo>()
                {
                    Item = contact2,
                    IsChecked = true,
                    IsSelected = true,
                    Index = aggContact1.Index
                };
            // Runs after RemoveAt, so the removed entry's counts no longer affect the maxima.
            this.SetMax(inst);
            this.Entries.Insert(index, inst);
        }
        /// <summary>
        /// Reuses the aggContact2 object itself, overwriting its flags and Index.
        /// </summary>
        public void Replace(Aggregated<ContactDataInfo> aggContact1, Aggregated<ContactDataInfo> aggContact2)
        {
            if (aggContact1 == null || aggContact2 == null || aggContact1 == aggContact2) return;
            
            int index = this.Entries.IndexOf(aggContact1);
            if (0 > index) return;

            this.Entries.RemoveAt(index);

            aggContact2.IsChecked = true;
            aggContact2.IsSelected = true;
            aggContact2.Index = aggContact1.Index;
            this.SetMax(aggContact2);
            this.Entries.Insert(index, aggContact2);
        }
        public void Clear()
        {
            this.Entries.Clear();
            this._MaxNumbers = this._MaxTexts = 0;
        }
        public void RemoveAt(int index)
        {
            // Indexes out of range are ignored instead of throwing.
            if (0 > index || this.Entries.Count <= index) return;
            
            this.Remove(this.Entries[index]);
        }
        public void Remove(Aggregated<ContactDataInfo> aggContact)
        {
            if (this.Entries.Remove(aggContact))
            {
                // Update index
                for (int i = 0; i < Count; i++)
                {
                    // Keeps Index equal to position + 1, so removing entry 2 of 4 turns the old 3
                    // and 4 into 2 and 3.
                    this.Entries[i].Index = i + 1;
                }

                this.UpdateMax();
            }
        }
        public void RemoveAll()
        {
            this.Entries.Clear();
            this._MaxNumbers = this._MaxTexts = 0;
        }

        /// <summary>
        /// Walks the input from last to first, so unmatched contacts [A, B] are appended B then A;
        /// Count is reread on each pass, so a later contact can merge into one appended earlier in
        /// the same call.
        /// </summary>
        public void Merge(IList<ContactDataInfo> contacts)
        {
            if (contacts == null || contacts.Count == 0) return;

            for (int t1 = contacts.Count - 1; 0 <= t1; t1--)
            {
                bool isMerged = false;
                for (int t2 = 0, cnt = Count; t2 < cnt; t2++)
                {
                    // Only the first entry with an equal first and last name receives the merge.
                    if ((0 == string.Compare(this[t2].Item.FirstName, contacts[t1].FirstName)) &&
                        (0 == string.Compare(this[t2].Item.LastName, contacts[t1].LastName)))
                    {
                        // Merge numbers
                        contacts[t1].PhoneNums.Aggregate(this[t2].Item.PhoneNums, (seed, num1) =>
                        {
                            // A number is added only when no existing one is equal by ==, so
                            // repeated merges don't duplicate it.
                            if (!seed.Any(num2 => num2 == num1))
                            {
                                seed.Add(new Entry(num1));
                            }
                            return seed;
                        });

                        // Merge text fields
                        contacts[t1].TextFields.Aggregate(this[t2].Item.TextFields, (seed, txt1) =>
                        {
                            if (!seed.Any(txt2 => txt2 == txt1))
                            {
                                seed.Add(new Entry(txt1));
                            }
                            return seed;
                        });

                        isMerged = true;
                        break;
                    }
                }

                if (!isMerged)
                {
                    // The Index set here is replaced by Add with the same value.
                    this.Add(new Aggregated<ContactDataInfo>()
                    {
                        IsChecked = true,
                        Index = Count + 1,
                        Item = new ContactDataInfo(contacts[t1])
                    });
                }
            }

            // Needed because merged numbers and texts grow existing entries without passing
            // through SetMax.
            this.UpdateMax();
        }

        private void UpdateMax()
        {
            // Max throws on an empty sequence, hence the explicit 0 when there are no entries.
            this._MaxTexts = Count > 0 ? Entries.Max(cnt => cnt.Item.TextFields.Count) : 0;
            this._MaxNumbers = Count > 0 ? Entries.Max(cnt => cnt.Item.PhoneNums.Count) : 0;
        }
        /// <summary>
        /// The contact may not be in the list yet, so the maxima are first recomputed from the
        /// entries and then raised to its counts: entries with 2 and 5 numbers plus a new one with
        /// 7 give MaxNumbers 7.
        /// </summary>
        private void SetMax(Aggregated<ContactDataInfo> aggContact)
        {
            if (aggContact == null) return;

            this.UpdateMax();

            if (this._MaxTexts < aggContact.Item.TextFields.Count)
            {
                this._MaxTexts = aggContact.Item.TextFields.Count;
            }
            if (this._MaxNumbers < aggContact.Item.PhoneNums.Count)
            {
                this._MaxNumbers = aggContact.Item.PhoneNums.Count;
            }
        }
    }
}
