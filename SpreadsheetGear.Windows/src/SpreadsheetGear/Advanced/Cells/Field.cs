using System;
using System.Collections.Generic;

namespace SpreadsheetGear.Advanced.Cells
{
    // this class is used to develop a list of unique values from
    // cells values.
    internal class Field : IComparable, IEquatable<Field>
    {
        // the IValue properties are stored indirectly here for memory footprint sake
        private ValueType type;
        private FieldType fieldType;
        private double number;
        private ValueError error;
        private DateTime date;
        private string text;
        private int listPosition; // this is the original order of the Field in the list
        /// <summary>
        /// Each field keeps a reference to the list that owns it.
        /// </summary>
        private readonly FieldList valueList; // embed a FieldList object for shared access to the unique value detection dictionary

        internal Field(FieldList fl)
        {
            valueList = fl;
        }

        bool IEquatable<Field>.Equals(Field other)
        {
            // date values compare by their date/time while everything else
            // compares by its formatted text
            if (fieldType == FieldType.Date || other.fieldType == FieldType.Date)
                return fieldType == other.fieldType && date == other.date;
            else
                return String.Equals(text, other.text, StringComparison.CurrentCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Dates hash by their date/time and everything else by its case-insensitive text,
            // matching Equals, so that equal fields land in the same dictionary bucket.
            if (fieldType == FieldType.Date)
                return (int)fieldType ^ date.GetHashCode();
            else
                return StringComparer.CurrentCultureIgnoreCase.GetHashCode(text);
        }

        internal FieldType Type { get { return fieldType; } }
        internal DateTime DateTime { get { return date; } }
        internal int Year { get { return date.Year; } }
        internal int Month { get { return date.Month; } }
        internal int Day { get { return date.Day; } }
        internal int Hour { get { return date.Hour; } }
        internal int Minute { get { return date.Minute; } }
        internal int Second { get { return date.Second; } }
        internal String Text { get { return text; } }
        internal double Number { get { return number; } }
        internal int ListPosition { get { return listPosition; } set { listPosition = value; } }
        internal ValueError Error { get { return error; } }
        internal ValueType CellType { get { return type; } }
        internal bool IsError { get { return type == ValueType.Error; } }
        internal bool HasTime { get { return Hour > 0 || Minute > 0 || Second > 0; } }
        internal bool IsEmpty { get { return String.IsNullOrEmpty(text); } }

        // format the value of this field into its hour, minute and second parts
        internal void GetTimeParts(IRange range, out string hour, out string minute, out string second)
        {
            // Each part is formatted by writing into the supplied range, so the range's value and
            // number format are overwritten. Pass a scratch cell.
            range.Value = Number;
            range.NumberFormat = "HH AM/PM";
            hour = range.Text;
            range.NumberFormat = "SS";
            second = range.Text;
            // The minute is written as a plain integer and padded to two digits by the "00"
            // format, for example 5 becomes "05".
            range.Value = Minute;
            range.NumberFormat = "00";
            minute = range.Text;
        }

        // format the value of this field into its year, month and day parts
        internal void GetDateParts(IRange range, out string year, out string month, out string day)
        {
            // Like GetTimeParts, this overwrites the value and number format of the supplied
            // range.
            range.Value = Number;
            range.NumberFormat = "YYYY";
            year = range.Text;
            range.NumberFormat = "MMMM";
            month = range.Text;
            range.NumberFormat = "DD";
            day = range.Text;
        }

        /// <summary>
        /// Set this field from an IRange object with a value.
        /// NOTE: this constructor requires that the Workbook already be calc'ed!
        /// </summary>
        /// <param name="range"></param>
        /// <param name="value"></param>
        internal void SetFromRange(IRange range, IValue value)
        {
            // SetFromRange expects range.Worksheet to be a BookBase, so the cast throws an
            // InvalidCastException for any other worksheet object.
            var workbook = (BookBase)range.Worksheet;

            // get the value type first
            this.type = value.Type;

            // initialize the text by formatting the actual cell value
            CellTextFormatter formatter = default;
            // The text is the cell as the workbook displays it, so it depends on the number format
            // and the current culture. It is also the key used for uniqueness.
            workbook.GetCellTextFormatter(range.Row, range.Column, ref formatter);
            formatter.Format();
            text = formatter.ToString();

            // retrieve the type-specific data
            switch (type)
            {
                default:
                    break;
                case ValueType.Error:
                    this.error = value.Error;
                    this.fieldType = FieldType.Text;
                    break;
                case ValueType.Logical:
                    this.fieldType = FieldType.Number;
                    // Logical values sort and count as numbers, with true as 1 and false as 0.
                    this.number = value.Logical ? 1 : 0;
                    break;
                case ValueType.Number:
                    this.number = value.Number;
                    IWorkbook wb;
                    switch (range.NumberFormatType)
                    {
                        case NumberFormatType.Date:
                        case NumberFormatType.DateTime:
                            wb = workbook.Workbook;
                            // A number in a date format becomes a Date only when it is a valid
                            // serial date for the workbook's 1900 or 1904 date system. Otherwise
                            // it stays a Number.
                            if (NumberHelpers.IsSerialDate(number, wb.Date1904))
                            {
                                date = wb.NumberToDateTime(number);
                                fieldType = FieldType.Date;
                            }
                            else
                            {
                                fieldType = FieldType.Number;
                            }
                            break;
                        default:
                            fieldType = FieldType.Number;
                            break;
                    }
                    break;
                case ValueType.Text:
                    fieldType = FieldType.Text;
                    break;
            }
        }

        // IComparable's CompareTo
        int IComparable.CompareTo(object obj)
        {
            // Throws an InvalidCastException when obj is not a Field. The sort order is field type
            // first, then non-errors before errors, then error code, then value, then original
            // position.
            Field field = (Field)obj;

            // first compare the field types
            FieldType thatType = field.Type;

            // return -1/0/1 if this type is less than, equal to, or greater than that type
            if (fieldType < thatType)
                return -1;
            else if (fieldType > thatType)
                return 1;

            // ok ... since the type is the same ... what about error values?
            bool isError = this.IsError;
            bool thatIsError = field.IsError;

            // error values always come last
            if (isError && !thatIsError)
                return 1;
            else if (thatIsError && !isError)
                return -1;

            // both are errors: compare the error codes to guarantee the same order everywhere
            if (isError)
            {
                ValueError thatError = field.Error;
                if (error < thatError)
                    return -1;
                else if (error > thatError)
                    return 1;
            }

            // sort dates and numbers by value, text by its textual compare
            switch (fieldType)
            {
                case FieldType.Date:
                case FieldType.Number:
                    // Dates compare by their serial number, because number keeps the raw cell
                    // value that the date was converted from.
                    double thatNumber = field.Number;
                    if (number < thatNumber)
                        return -1;
                    else if (number > thatNumber)
                        return 1;
                    break;
                case FieldType.Text:
                    // Text returns here without reaching the position tie-break, so texts that
                    // differ only by case compare as equal.
                    return String.Compare(text, field.Text, StringComparison.CurrentCultureIgnoreCase);
            }

            // otherwise keep the original order of the fields in the list
            int thatPosition = field.ListPosition;
            // This keeps equal values in their insertion order, which List.Sort alone does not
            // guarantee.
            if (listPosition < thatPosition)
                return -1;
            else if (listPosition > thatPosition)
                return 1;
            return 0;
        }

        internal class FieldList
        {
            private readonly List<Field> fields;
            private readonly Dictionary<Field, Field> uniqueValues;

            // counters for number of fields with each type
            // used to calc max type in the Type property
            private int totalDates;
            private int totalFractional;
            private int totalNumbers;
            private int totalText;

            // special flag for the case where columns are all the same but there are also blanks
            // skipped from the 'fields' list
            private bool hasBlanks;

            internal FieldList()
            {
                this.fields = new List<Field>();
                this.uniqueValues = new Dictionary<Field, Field>();
            }

            internal Field this[int i]
            {
                get { return fields[i]; }
            }

            internal FieldType Type
            {
                get
                {
                    FieldType type = FieldType.Text;
                    // Each kind must hold a strict majority over the others to win, and ties fall
                    // to Text. For example, 3 dates, 3 numbers and 1 text give Number, while 2
                    // numbers and 2 texts give Text.
                    if (totalDates > totalNumbers && totalDates > totalText)
                    {
                        type = FieldType.Date;
                    }
                    else if (totalNumbers > totalText)
                    {
                        type = FieldType.Number;
                    }
                    return type;
                }
            }

            internal int Count { get { return fields.Count; }}

            // return true if any fields were added to this object
            internal bool HasFields { get { return Count > 0; } }

            // return true if any fields were real dates
            internal bool HasDates { get { return totalDates > 0; } }

            // return true only if all fields identified were real dates types
            internal bool IsAllDates { get { return HasDates && totalDates == Count; } }

            // return true if any dates carry a time of day
            internal bool HasFractional { get { return totalFractional > 0; } }

            // return true if any fields were number types
            internal bool HasNumbers { get { return totalNumbers > 0; } }

            // return true if any fields were text
            internal bool HasText { get { return totalText > 0; } }

            // return true only if all fields identified were text
            internal bool IsAllText { get { return HasText && totalText == Count; } }

            // return true if any blank cells were skipped
            internal bool HasBlanks { get { return hasBlanks;  } }

            // since headers can only pass once through the filter, this should be the
            // simplest implementation
            internal void Clear()
            {
                fields.Clear();
                uniqueValues.Clear();
                // Resets every counter together so that the Type and Has… properties start again
                // from an empty list.
                totalDates = totalFractional = totalNumbers = totalText = 0;
                hasBlanks = false;
            }

            // add a Field object to this FieldList
            internal void Add(IRange range, IValue cell)
            {
                if (cell != null)
                {
                    Field field = new Field(this);
                    field.SetFromRange(range, cell);

                    bool add = true;

                    if (!field.IsEmpty)
                    {
                        // Uniqueness relies on the Equals and GetHashCode overrides, so two cells
                        // whose text differs only by case count as one value, and the first one
                        // added is kept.
                        if (!uniqueValues.ContainsKey(field))
                        {
                            // ListPosition is the index in the list before sorting, and CompareTo
                            // uses it as the final tie-breaker. For example, if two distinct texts
                            // already sit in the list, the third unique field gets position 2.
                            field.ListPosition = Count;
                            fields.Add(field);
                            uniqueValues.Add(field, field);
                        }
                        else
                        {
                            // key is already in the list - do nothing else
                            add = false;
                        }
                    }
                    else
                    {
                        // A field with empty formatted text is never stored in the list or the
                        // dictionary, but the list records that a blank was seen.
                        hasBlanks = true;
                        add = false;
                    }

                    // Duplicates are not counted, so the totals count unique values per kind, not
                    // cells. Errors are stored as Text fields but never counted.
                    if (add && !field.IsError)
                    {
                        // do counting
                        switch (field.Type)
                        {
                            case FieldType.Date:
                                totalDates++;
                                // HasTime is true when any of hour, minute or second is above
                                // zero, so a date at exactly midnight is not counted as
                                // fractional.
                                if (field.HasTime)
                                    totalFractional++;
                                break;
                            case FieldType.Number:
                                totalNumbers++;
                                break;
                            case FieldType.Text:
                                totalText++;
                                break;
                        }
                    }
                }
                else
                {
                    // A null cell is counted as a blank and no field is created for it.
                    hasBlanks = true;
                }
            }

            // quicksort the fields once they've all been added
            // this should go very fast and make it much easier to add new records
            // into the PivotCache later on
            internal void Sort()
            {
                // Uses the Field IComparable implementation, so the order is by kind, then value,
                // then original position.
                fields.Sort();
            }
        }
    }
}
