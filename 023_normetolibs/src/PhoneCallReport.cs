/*
 * Wraps one phone-call task of a numeric type together with the patient and the schedule, frame
 * data or contact order that type uses, and formats its date, time and label for display. getDate
 * picks its source by type, so the matching object must be non-null: types 1–2 read the schedule,
 * 3–4 the frame page data, and any other value the contact order. The two getSchedStatus overloads
 * map between status labels and array positions, with position 0 holding the shared "(No Change)"
 * label set once by the static constructor.
 */
using System;
using System.Xml.Serialization;

namespace normeto.libs
{
    public class PhoneCallReport
    {
        public ContactOrder co;
        public FramePageData fpd;
        public static string nochange;
        public Patient p;
        public Schedule s;
        public string status;
        public int type;

        /*
		 * 1 - schedule confirm
		 * 2 - Schedule Reminder
		 * 3 - Frame Order
		 * 4 - Frames Fitting
		 * 5 - Contact Order
		 * 6 - Contact Fitting
		 * 
		 */

        static PhoneCallReport()
        {
            try
            {
                // Assigned once before first use, so getSchedStatus can place it at index 0.
                nochange = "(No Change)";
            }
            catch (Exception e)
            {
            }
        }

        public PhoneCallReport(int _type, Patient _p, Schedule _s, FramePageData _fpd, ContactOrder _co)
        {
            type = _type;
            p = _p;
            s = _s;
            fpd = _fpd;
            co = _co;
        }

        public virtual string getDate()
        {
            if (type == 1 || type == 2)
            {
                return NORMETOAdmin.displayDate(s.date);
            }
            else if (type == 3 || type == 4)
            {
                // Types 3 and 4 need fpd; a null fpd here throws.
                return NORMETOAdmin.displayDate(fpd.day);
            }
            else
                return NORMETOAdmin.displayDate(co.orderDt);
        }

        /// <summary>
        /// A new array is built on each call, so callers may change it without affecting other
        /// callers.
        /// </summary>
        public static string[] getSchedStatus()
        {
            string[] status = new string[6];
            status[0] = nochange;
            status[1] = "None (Unconfirmed)";
            status[2] = "Confirmed";
            status[3] = "Missed";
            status[4] = "Signed-In";
            status[5] = "Signed-Out";
            return status;
        }

        /// <summary>
        /// Exact, case-sensitive match. An unknown label returns 0, the same as "(No Change)"; e.g.
        /// "Confirmed" gives 2 and "confirmed" gives 0.
        /// </summary>
        public static int getSchedStatus(string status)
        {
            string[] stat = getSchedStatus();
            for (int i = 0; i < stat.Length; i++)
            {
                if (String.Equals(stat[i], status))
                {
                    return i;
                }
            }
            return 0;
        }

        public virtual string getTime()
        {
            // Only type 1 shows a time; type 2 also has a schedule but returns an empty string.
            if (type == 1)
            {
                return NORMETOAdmin.displayTime(s.time);
            }
            else
                return "";
        }

        /// <summary>
        /// Any type outside 1–5, including 6 and invalid values such as 0, is labeled "Contact
        /// Fitting".
        /// </summary>
        public virtual string getType()
        {
            if (type == 1)
            {
                return "Confirm Appt";
            }
            else if (type == 2)
            {
                return "Reminder Appt";
            }
            else if (type == 3)
            {
                return "Frame Order";
            }
            else if (type == 4)
            {
                return "Frame Fitting";
            }
            else if (type == 5)
            {
                return "Contact Order";
            }
            else
                return "Contact Fitting";
        }
    }
}
