/*
 * Adds behavior to the generated order data classes: date selection, sort comparers, value
 * equality, display text and factory methods. BasicOrder's static date helpers choose between a
 * caller-supplied file date and the order's own dates, and getEndDate builds on getStartDate. Each
 * comparer is created on its first request and cached in a static field, so later callers share
 * that instance. TimePeriod turns an occurrence count and a period word into several text forms
 * and a TimeSpan. BasicOrder.ToString and Equals2 branch on which kind of object Item holds.
 */
using System;
using System.Collections.Generic;
using System.Text;

using normeto.opti.utilities;


namespace normeto.libs
{
    public partial class BasicOrder
    {

        /// <summary>
        /// The supplied file date wins, and the order's Date is used only when the file date fails
        /// DateTimeHelpers.isValid; a null order, or neither date valid, gives null.
        /// </summary>
        public static System.Nullable<System.DateTime> getEntryDate(System.Nullable<System.DateTime> fileDate, BasicOrder bo)
        {
            if (bo == null) return null;
            if (DateTimeHelpers.isValid(fileDate, false)) return fileDate;
            else if (DateTimeHelpers.isValid(bo.Date)) return bo.Date;
            else return null;
        }

        /// <summary>
        /// Precedence is the reverse of getEntryDate: the order's own Date wins and the file date
        /// is the fallback, so the two helpers can return different dates for the same inputs.
        /// </summary>
        public static DateTime? getStartDate(DateTime? fileDate, BasicOrder bo)
        {
            if (bo == null) return null;
            else if (DateTimeHelpers.isValid(bo.Date)) return bo.Date;
            else if (DateTimeHelpers.isValid(fileDate, false)) return fileDate;
            else return null;
        }

        /// <summary>
        /// EndDate is used only when it passes isValid and also isValidRange against the computed
        /// start; otherwise the end collapses to the start. The result is therefore non-null
        /// whenever a start exists. Example: a valid Date with an EndDate that fails either check
        /// returns Date itself.
        /// </summary>
        public static DateTime? getEndDate(DateTime? fileDate, BasicOrder bo)
        {
            if (bo == null) return null;
            DateTime? startDate = getStartDate(fileDate, bo);
            if (startDate == null) return null;
            DateTime? endDate = null;
            if (DateTimeHelpers.isValid(bo.EndDate) && DateTimeHelpers.isValidRange(startDate, bo.EndDate, false, false)) endDate = bo.EndDate;
            if (endDate == null) endDate = startDate;
            return endDate;
        }


        #region Comparer
        /// <summary>
        /// Creates the shared comparer on the first call and returns that cached instance on every
        /// later call.
        /// </summary>
        public static IComparer<BasicOrder> ComparePlacerOrderId()
        {
            if (PlacerOrderIdComparer == null)
            {
                PlacerOrderIdComparer = new ComparerClasses.ComparePlacerOrderId();
            }
            return PlacerOrderIdComparer;
        }
        /// <summary>
        /// Cache filled by ComparePlacerOrderId; the attributes keep it out of binary and XML
        /// serialization.
        /// </summary>
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private static IComparer<BasicOrder> PlacerOrderIdComparer = null;

        #region Comparer Classes
        /// <summary>
        /// Same lazy caching as ComparePlacerOrderId, for ordering by the medication's Rx code.
        /// </summary>
        public static IComparer<BasicOrder> CompareRxCode()
        {
            if (RxCodeComparer == null)
            {
                RxCodeComparer = new ComparerClasses.CompareRxCode();
            }
            return RxCodeComparer;
        }
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private static IComparer<BasicOrder> RxCodeComparer = null;

        /// <summary>
        /// Cached comparer that orders by the stored Date field.
        /// </summary>
        public static IComparer<BasicOrder> CompareStartDate()
        {
            if (StartDateComparer == null)
            {
                StartDateComparer = new ComparerClasses.CompareStartDate();
            }
            return StartDateComparer;
        }
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private static IComparer<BasicOrder> StartDateComparer = null;

        /// <summary>
        /// Cached comparer that orders by Date, with Rx code deciding ties.
        /// </summary>
        public static IComparer<BasicOrder> CompareStartDateAndRxCode()
        {
            if (StartDateAndRxCodeComparer == null)
            {
                StartDateAndRxCodeComparer = new ComparerClasses.CompareStartDateAndRxCode();
            }
            return StartDateAndRxCodeComparer;
        }
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private static IComparer<BasicOrder> StartDateAndRxCodeComparer = null;

        /// <summary>
        /// Each comparer type also exposes a static CompareStatic, so the combined comparer can
        /// reuse the single-key rules without creating instances.
        /// </summary>
        public class ComparerClasses
        {

            public class ComparePlacerOrderId : IComparer<BasicOrder>
            {
                public int Compare(BasicOrder a, BasicOrder b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(BasicOrder a, BasicOrder b)
                {
                    // Culture-sensitive comparison of OrderID; a null OrderID sorts before any
                    // non-null one, and two nulls tie.
                    return string.Compare(a.OrderID, b.OrderID);
                }
            }

            public class CompareRxCode : IComparer<BasicOrder>
            {
                public int Compare(BasicOrder a, BasicOrder b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(BasicOrder a, BasicOrder b)
                {
                    // A null Item counts the same as a non-medication Item. Such orders sort ahead
                    // of orders that carry a MedicationOrder, and two of them tie at 0.
                    if (a.itemField == null || ! (a.itemField is MedicationOrder))
                    {
                        //there is not Medication order in a               
                        if ( b.itemField == null || ! (b.itemField is MedicationOrder))
                        {
                            //there is not Medicaition order in a or b -- the answer is the same 
                            return 0;
                        }
                        else
                        {
                            // there is not Medicaiton order in a, but there is in b 
                            return -1;
                        }
                    }
                    if (b.itemField == null || ! (b.itemField is MedicationOrder))
                    {
                        //there is not Medicaiton order in b, but there is in a 
                        return 1;
                    }
                    else
                    {
                        //fall through to Medication Order comparison 
                        return MedicationOrder.CompareRxCode().Compare((MedicationOrder)a.itemField, (MedicationOrder)b.itemField);
                    }
                }
            }

            public class CompareStartDate : IComparer<BasicOrder>
            {
                public int Compare(BasicOrder a, BasicOrder b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(BasicOrder a, BasicOrder b)
                {
                    // Compares the raw Date field, not getStartDate, so the file-date fallback
                    // plays no part in this ordering.
                    return DateTime.Compare(a.dateField, b.dateField);
                }
            }

            public class CompareStartDateAndRxCode : IComparer<BasicOrder>
            {

                public int Compare(BasicOrder a, BasicOrder b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(BasicOrder a, BasicOrder b)
                {
                    // Date is the primary key and Rx code only breaks ties. On the same Date, a
                    // non-medication order comes before a medication order, and two medication
                    // orders follow their Rx codes.
                    int startDateResult = CompareStartDate.CompareStatic(a, b);
                    if (startDateResult != 0) return startDateResult;
                    return CompareRxCode.CompareStatic(a, b);
                }
            }


        } // ComparerClasses
        #endregion Comparer Classes
        #endregion Comparer
    }


    public partial class TimePeriod
    {
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // A null argument or one that is not a TimePeriod is unequal; anything else goes to
            // the typed overload.
            if (obj == null || !(obj is TimePeriod)) return false;
            return this.Equals((TimePeriod)obj);
        }
        public bool Equals(TimePeriod other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Value equality: two nulls are equal and one null is not. Otherwise Occurances and Period
        /// must both match, with Period compared ordinally and case-sensitively, so "day" and "Day"
        /// differ.
        /// </summary>
        public static bool Equals(TimePeriod a, TimePeriod b)
        {
            if (a == null && b == null) return true;
            if (a == null && b != null || a != null && b == null) return false;
            if (!a.occurancesField.Equals(b.occurancesField)) { return false; }
            if (!string.Equals(a.periodField, b.periodField)) { return false; }
            return true;
        }

        /// <summary>
        /// Compact form. A null Period with zero count gives empty text, and a null Period with
        /// three occurrences gives "x 3". "PRN" passes through unchanged. Any other period's
        /// display text from SelectableObject is cut to its first character, so a count of 2 with
        /// display text starting with h gives "x 2h".
        /// </summary>
        public string ToShortString()
        {
            if (Period == null && Occurances == 0) return string.Empty;
            if (Period == null) return "x " + Occurances.ToString();
            if (Period.Equals("PRN")) return "PRN";
            string p = Period;
            p = SelectableObject.ToString(SelectableItem.times, p);
            if (p != null && !string.Empty.Equals(p) && p.Length > 0) p = p.Substring(0, 1);
            return "x " + Occurances.ToString() + p;
        }

        /// <summary>
        /// Long form: "for N" followed by the period's display text. Only the exact spelling PRN
        /// becomes "as needed".
        /// </summary>
        public override string ToString()
        {
            if (Period == null && Occurances == 0) return string.Empty;
            if (Period == null) return "for " + Occurances.ToString();
            if (Period.Equals("PRN")) return "as needed";
            string p = Period;
            p = SelectableObject.ToString(SelectableItem.times, p);
            // For a single occurrence, a trailing s is removed whatever its case, so display text
            // "days" yields "for 1 day".
            if (Occurances.Equals(1)) if (p.EndsWith("s", true, System.Globalization.CultureInfo.CurrentCulture)) p = p.Remove(p.Length - 1);
            return "for " + Occurances.ToString() + " " + p;
        }

        /// <summary>
        /// Spoken rate. The count sets a prefix, "Once" for 1 and "Every N" otherwise, and isValid
        /// records that singular case. The period switch then either extends the prefix or, for the
        /// abbreviations, replaces it whatever the count.
        /// </summary>
        public string rateString()
        {
            if (Period == null && Occurances == 0) return string.Empty;
            string res = string.Empty;
            bool isValid = false;
            switch (Occurances)
            {
                case 1:
                    res = "Once";
                    isValid = true;
                    break;
                default:
                    res = "Every " + Occurances.ToString();
                    break;
            }
            switch (Period)
            {
                case "minute":
                    // Count 1 with "minute" gives "Once a minute", and count 5 gives "Every 5
                    // minutes".
                    if (isValid) { res += " a minute"; }
                    else { res += " minutes"; }
                    break;
                case "hour":
                    if (isValid) { res += " an hour"; }
                    else { res += " hours"; }
                    break;
                case "day":
                    if (isValid) { res += " a day"; }
                    else { res += " days"; }
                    break;
                case "everyotherday":
                    if (isValid) { res += " every other day"; }
                    else { res = "Every " + Occurances.ToString() + " days"; }
                    break;
                case "week":
                    if (isValid) { res += " weekly"; }
                    else { res += " weeks"; }
                    break;
                case "month":
                    if (isValid) { res += " monthly"; }
                    else { res += " months"; }
                    break;
                case "year":
                    if (isValid) { res += " yearly"; }
                    else { res += " years"; }
                    break;
                // The abbreviation cases accept only all-lower or all-upper spellings; a
                // mixed-case spelling such as "Bid" falls to default and keeps the prefix.
                case "BID":
                case "bid":
                    res = "Twice a day";
                    break;
                case "TID":
                case "tid":
                    res = "Three times a day";
                    break;
                case "QID":
                case "qid":
                    res = "Four times a day";
                    break;
                case "AM":
                case "am":
                    res = "Every Morning";
                    break;
                case "PM":
                case "pm":
                    res = "Every Afternoon/Evening";
                    break;
                case "HS":
                case "hs":
                case "QHS":     //qhs 1/ day
                case "qhs":
                    res = "Just before Bedtime";
                    break;
                case "qod":
                case "QOD":     //qod 1/ day
                    res = "Every other day";
                    break;
                case "QD":
                case "qd":
                    res = "Once a day";
                    break;
                case "prn":
                case "PRN":
                    res = "As needed";
                    break;
                // An unrecognized or null period keeps only the prefix, so count 2 with
                // "fortnight" returns "Every 2".
                default:
                    break;
            }
            return res;
        }

        /// <summary>
        /// Short rate code. Known abbreviations match in any case and come back upper-cased, and
        /// everyotherday maps to QOD. Any other period starting with q is upper-cased as-is, so q6h
        /// gives Q6H. Anything else becomes count plus period, such as "2 week".
        /// </summary>
        public string rateShortString()
        {
            if (Period == null && Occurances == 0) return string.Empty;
            string res = string.Empty;
            switch (Period.ToLower())
            {
                case "everyotherday": return "QOD";
                case "bid":
                case "tid":
                case "qid":
                case "am":
                case "pm":
                case "qam":
                case "qpm":
                case "hs":
                case "qhs":
                case "qod":
                case "qd":
                case "prn":
                    return Period.ToUpper();
                default:
                    break;
            }

            if (Period.ToLower().StartsWith("q")) return Period.ToUpper();
            else return Occurances.ToString() + " " + Period;
        }

        /// <summary>
        /// Medication rate code. Count 1 with exactly "day" gives QD before any other check. Known
        /// abbreviations then behave as in rateShortString.
        /// </summary>
        public string medRateString()
        {
            if (Period == null && Occurances == 0) return string.Empty;
            if (1 == Occurances && "day" == Period)
            {
                return "QD";
            }
            switch (Period.ToLower())
            {
                case "everyotherday": return "QOD";
                case "bid":
                case "tid":
                case "qid":
                case "am":
                case "pm":
                case "qam":
                case "qpm":
                case "hs":
                case "qhs":
                case "qod":
                case "qd":
                case "prn":
                    return Period.ToUpper();
                default:
                    break;
            }

            // Count 4 with "hour" gives "Q4H", and count 2 with "day" gives "Q2D". Unlike the
            // abbreviation switch above, this switch is case-sensitive.
            string res = "Q" + Occurances.ToString();
            switch (Period)
            {
                case "minute":
                    res += "M";
                    break;
                case "hour":
                    res += "H";
                    break;
                case "day":
                    res += "D";
                    break;
                case "week":
                    res += "W";
                    break;
                default:
                    // Other periods, such as month, are handed to rateShortString, and the Q
                    // prefix built above is discarded.
                    res = rateShortString();
                    break;

            }
            return res;
        }

        /// <summary>
        /// Instance shortcut to the static overload.
        /// </summary>
        public TimeSpan? getTimeSpan()
        {
            return getTimeSpan(this);
        }

        /// <summary>
        /// Each case sets a per-unit day or hour count, and the final constructor multiplies both
        /// counts by Occurances.
        /// </summary>
        public static TimeSpan? getTimeSpan(TimePeriod period)
        {
            int day = 0, hour = 0;

            if (period.periodField != null)
            {
                switch (period.Period.ToLower())
                {
                    // As-needed has no fixed span, so null is returned before any arithmetic.
                    case "prn":
                        return null;
                    case "everyotherday":
                    case "qod":
                        day = 2;
                        break;
                    // Times-per-day codes set the hour gap, so bid with count 1 yields 12 hours.
                    case "bid":
                        hour = 12;
                        break;
                    case "tid":
                        hour = 8;
                        break;
                    case "qid":
                        hour = 6;
                        break;
                    case "am":
                    case "pm":
                    case "hs":
                    case "qhs":
                    case "qd":
                    case "day":
                    case "days":
                        day = 1;
                        break;
                    case "week":
                    case "weeks":
                        day = 7;
                        break;
                    // A month is counted as a flat 30 days.
                    case "month":
                    case "months":
                        day = 30;
                        break;
                    case "hour":
                    case "hours":
                        hour = 1;
                        break;
                    default:
                        // Fallback for three-character codes made of q, one digit, and h or d, in
                        // either case: q4h sets hour to 4 and Q2D sets day to 2. Longer codes such
                        // as q12h, and any other unmatched text, leave both counts at zero.
                        char[] state = period.periodField.ToCharArray();
                        if (state != null && 3 == state.Length) // expect some thing like q1d or q2h
                            if ('q'.Equals(state[0]) || 'Q'.Equals(state[0]))
                                if (Char.IsDigit(state[1]))
                                {
                                    if ('h'.Equals(state[2]) || 'H'.Equals(state[2])) int.TryParse(state[1].ToString(), out hour);
                                    if ('d'.Equals(state[2]) || 'D'.Equals(state[2])) int.TryParse(state[1].ToString(), out day);
                                }
                        break;
                }
            }

            // Both units scale by the count: "week" with count 2 gives 14 days, and q4h with count
            // 3 gives 12 hours. An unmatched or null period gives TimeSpan.Zero.
            return new TimeSpan(day * period.Occurances, hour * period.Occurances, 0, 0);

        }
    }
    public partial class Amount
    {
        /// <summary>
        /// Uses the same null and type checks as TimePeriod.Equals before handing off to the typed
        /// overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Amount)) return false;
            return this.Equals((Amount)obj);
        }
        public bool Equals(Amount other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Equal when Value and Units both match. Decimal equality ignores trailing zeros, so 1.0
        /// and 1.00 match, while Units compare ordinally and case-sensitively.
        /// </summary>
        public static bool Equals(Amount a, Amount b)
        {
            if (a == null && b == null) return true;
            if (a == null && b != null || a != null && b == null) return false;
            if (!decimal.Equals(a.valueField, b.valueField)) { return false; }
            if (!string.Equals(a.unitsField, b.unitsField)) { return false; }
            return true;
        }

        /// <summary>
        /// The value is formatted with the current culture, then followed by the units' display
        /// text from SelectableObject when Units is non-empty.
        /// </summary>
        public override string ToString()
        {
            if (this == null) return "";
            string res = Value.ToString() ?? "";
            if (Units != null & !string.Empty.Equals(Units))
            {
                res += " " + (SelectableObject.ToString(SelectableItem.unitsRxNorm, Units));
            }
            return res;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public partial class BasicOrder
    {
        /// <summary>
        /// Starts with Name, then adds detail for the item kind: frequency and duration text for
        /// lab orders, or the indication for radiology orders. A medication order replaces the
        /// builder with its own text, so Name is dropped. A CANCELED status in any case adds a
        /// marker, so a canceled order named "Panel" gives "Panel  (** Canceled **)".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Name);
            if (Item is BasicOrderLabOrder)
            {
                sb.Append(", " + MedicationOrder.rateString(((BasicOrderLabOrder)Item).Frequency));
                sb.Append(" for " + MedicationOrder.timeString(((BasicOrderLabOrder)Item).Duration));
            }
            if (Item is BasicOrderRadOrder)
            {
                sb.Append(", " + ((BasicOrderRadOrder)Item).Indication);
            }
            if (Item is MedicationOrder)
            {
                MedicationOrder medOrder = (MedicationOrder)Item;
                sb = new StringBuilder(medOrder.ToString());
            }
            if (null != Status && "CANCELED" == Status.ToUpper())
            {
                sb.Append("  (** Canceled **)");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a bare order dated today, with empty strings instead of nulls in its text fields,
        /// no Item, and Lab left at 0.
        /// </summary>
        public static BasicOrder createBasic()
        {
            BasicOrder bo = new BasicOrder();
            bo.Date = DateTime.Today;
            bo.Status = string.Empty;
            bo.Type = string.Empty;
            bo.Name = string.Empty;
            bo.OrderID = string.Empty;
            // Every order built by createBasic carries this fixed provider ID.
            bo.ProviderEmpID = 99999;
            bo.ReasonNotDoneCode = string.Empty;
            return bo;
        }

        /// <summary>
        /// Shortcut for create with ItemizedGroup.Lab.None.
        /// </summary>
        public static BasicOrder create()
        {
            return create(ItemizedGroup.Lab.None);
        }
        /// <summary>
        /// Builds a medication order shell. Item holds a new MedicationOrder whose Drug has empty
        /// strings, an empty ingredient list and a default Amount, so each field set here starts
        /// empty rather than null.
        /// </summary>
        public static BasicOrder create(ItemizedGroup.Lab lab)
        {
            BasicOrder bo = new BasicOrder();
            // The enum value is stored as its integer, matching the int Lab property.
            bo.Lab = (int)lab;
            MedicationOrder mo = new MedicationOrder();
            bo.Item = mo;
            bo.Date = DateTime.Today;
            bo.ReasonNotDoneCode = string.Empty;

            Medication med = new Medication();
            med.BrandName = string.Empty;
            med.FreeText = string.Empty;
            med.Generic = string.Empty;
            med.Ingredients = new List<MedicationIngredient>();
            med.NotAClass = true;
            med.Route = string.Empty;
            med.RxCode = string.Empty;
            med.Strength = new Amount();
            mo.Drug = med;
            mo.AsWritten = false;
            mo.Refills = 0;
            mo.Site = string.Empty;
            mo.Type = string.Empty;
            mo.ID = string.Empty;
            mo.ReasonDoneCode = string.Empty;
            mo.ReasonNotDoneCode = string.Empty;
            return bo;
        }

        /// <summary>
        /// Field-by-field equality. Strings compare ordinally, value fields by value, lists through
        /// ValneVo.ListEquals, and provider and location objects through their own Equals.
        /// PerformingLab and LastModifiedDate are not part of the comparison.
        /// </summary>
        public bool Equals2(BasicOrder other)
        {
            if (other == null) return false;
            if (!object.Equals(this.labField, other.labField)) return false;
            if (!object.Equals(this.providerEmpIDField, other.providerEmpIDField)) return false;
            if (!object.Equals(this.typeField, other.typeField)) return false;
            if (!String.Equals(this.statusField, other.statusField)) return false;
            if (!String.Equals(this.orderIDField, other.orderIDField)) return false;
            if (!String.Equals(this.fillerOrderNumberField, other.fillerOrderNumberField)) return false;
            if (!String.Equals(this.nameField, other.nameField)) return false;
            // Item must be null on both sides or on neither. A deep check runs only when both are
            // MedicationOrder, so two lab items, two radiology items, or items of different kinds
            // pass with no further comparison.
            if ((this.itemField == null && other.itemField != null) || (this.itemField != null && other.itemField == null)) return false;
            if (this.itemField != null && other.itemField != null)
            {
                if (this.itemField is MedicationOrder && other.itemField is MedicationOrder)
                {
                    MedicationOrder meA = (MedicationOrder)this.itemField;
                    MedicationOrder meB = (MedicationOrder)other.itemField;
                    if (!meA.Equals2(meB)) return false;
                }
            }
            if (!DateTime.Equals(this.dateField, other.dateField)) return false;
            if (!DateTime.Equals(this.endDateField, other.endDateField)) return false;
            if (!String.Equals(this.codeField, other.codeField)) return false;
            if (!ValneVo.ListEquals<string>(this.notesField, other.notesField)) return false;
            if (!ValneVo.ListEquals<ObservationRequest>(this.obsRequestsField, other.obsRequestsField)) return false;
            if (!object.Equals(this.providerField, other.providerField)) return false;
            if (!object.Equals(this.enteredByField, other.enteredByField)) return false;
            if (!object.Equals(this.enterersLocationField, other.enterersLocationField)) return false;
            // Compared through the property, which returns the same field the other checks read
            // directly.
            if (!String.Equals(this.ReasonNotDoneCode, other.ReasonNotDoneCode)) return false;
            return true;
        }
    }

}
