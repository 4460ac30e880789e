/*
 * Converts the practice system's records (schedule statuses, employees, patients, appointment
 * types, insurance, work schedules and locations) into the objects the online scheduler uses, and
 * converts some of them back. It also holds helpers that sync depends on. Every method is static.
 * Most converters build a fresh online object, copy the matching fields, and fill defaults where
 * the source type has no data. The schedule converters turn working hours and lunch into "HH:mm"
 * day and break objects. JSON helpers serialize and parse payloads with Newtonsoft. Status info is
 * an XML string kept in an INI data field. The saveStatusInfo overloads read it through
 * readStatusInfo, update one tag and write it back while waiting on the shared changingStatus
 * semaphore. Repeated empty reads end in turnOffClient, which unregisters both sync hooks and
 * throws.
 */
using normeto.libs;
using normeto.opti.utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace normeto.opti.easyappt
{
    public partial class EasyApptManager : normeto.libs.IExternalAppointmentSync, IExternalProviderScheduleSync
    {
        /// <summary>
        /// template and blockout both become Unavailable, and unconfirmed and any unlisted status
        /// become Active, so the online status cannot always be turned back into the original.
        /// </summary>
        public static OnlineAppointment.Status toOnlineAppointmentStatus(Schedule.SchedStatus s)
        {
            switch(s)
            {
                case Schedule.SchedStatus.blockout:
                    return OnlineAppointment.Status.Unavailable;
                case Schedule.SchedStatus.canceled:
                    return OnlineAppointment.Status.Canceled;
                case Schedule.SchedStatus.confirmed:
                    return OnlineAppointment.Status.Confirmed;
                case Schedule.SchedStatus.leftmessage:
                    return OnlineAppointment.Status.Notified;
                case Schedule.SchedStatus.missed:
                    return OnlineAppointment.Status.Missed;
                case Schedule.SchedStatus.signedin:
                    return OnlineAppointment.Status.SignedIn;
                case Schedule.SchedStatus.signedout:
                    return OnlineAppointment.Status.SignedOut;
                case Schedule.SchedStatus.template:
                    return OnlineAppointment.Status.Unavailable;
                case Schedule.SchedStatus.unconfirmed:
                    return OnlineAppointment.Status.Active;
                default:
                    return OnlineAppointment.Status.Active;
            }
        }

        /// <summary>
        /// Convert an OnlinePerson to a normeto.libs.Employee
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static Employee toEmployee(OnlinePerson p)
        {
            throw new ApplicationException("not implemented yet");
        }

        /// <summary>
        /// Convert a normeto.libs.Employee to an OnlineProvider
        /// </summary>
        /// <param name="emp"></param>
        /// <returns></returns>
        public static OnlineProvider toOnlineProvider(Employee emp)
        {
            // The provider is created before the null check, so a null employee yields an empty
            // OnlineProvider rather than null. Callers cannot treat a non-null result as proof
            // that an employee was given.
            OnlineProvider newDoc = new OnlineProvider();
            if(emp == null) return newDoc;

            // Online-only fields that have no counterpart in Employee are set to empty strings or
            // false, so the serialized provider carries blanks rather than nulls for them.
            newDoc.googleCal = string.Empty;
            newDoc.googleSync = false;
            newDoc.googleToken = string.Empty;
            newDoc.notify = false;
            newDoc.providerImageURL = string.Empty;
            newDoc.providerDescription = string.Empty;

            // The online id is the local empid, so the provider can be matched back to the
            // employee by that number.
            newDoc.id = emp.empid;
            newDoc.first_name = string.Empty;
            newDoc.last_name = emp.getSchedName(); //m_FirstName and m_LastName are never set by OPTI, so get short name
            newDoc.email = emp.email;
            newDoc.mobile_number = string.Empty;
            newDoc.phone_number = string.Empty;
            newDoc.address = string.Empty;
            newDoc.city = string.Empty;
            newDoc.state = string.Empty;
            newDoc.zip = string.Empty;
            newDoc.notes = null;
            // Every converted provider gets the Provider role, the Default language and sort order
            // 1, whatever the employee's own data.
            newDoc.id_roles = OnlinePerson.User_Roles.Provider;
            newDoc.id_languages = OnlinePerson.User_Languages.Default;
            newDoc.sortOrder = 1;
            // Each call draws a new random salt from generate_hash, so converting the same
            // employee twice gives two different salts. The password on the next line is copied as
            // stored and is not combined with this salt here.
            newDoc.salt = generate_hash();
            newDoc.password = emp.password;
            string tempUserName = string.Empty;
            // With no email, the username falls back to first_name + "_" + last_name. Since
            // first_name was set to empty above, the result is "_" followed by the schedule name,
            // e.g. "_DRS". An empty but non-null email is kept as the username.
            if (emp.email != null)
                tempUserName = emp.email;
            else
                tempUserName = newDoc.first_name + "_" + newDoc.last_name;

            newDoc.username = tempUserName;
            return newDoc;
        }

        /// <summary>
        /// Convert ScheduleApptType[] to List<One2Many.ManyItem>, skipping all exams with inactive flag set
        /// </summary>
        /// <param name="exams">Array of schedule appt types</param>
        /// <returns>Returns a list of ManyItem exams</returns>
        public static List<One2Many.ManyItem> convertExamsToItems(ScheduleApptType[] exams)
        {
            // The result keeps the input order, minus the inactive types. A null array throws at
            // the foreach.
            List<One2Many.ManyItem> examItems = new List<One2Many.ManyItem>();
            foreach(ScheduleApptType st in exams)
            {
                if(st.inactive)
                {
                    continue; //next, don't add this item
                }

                // typeid is shifted by one, so a type with typeid 0 becomes item id "1" and typeid
                // 4 becomes "5". toOnlineApptType applies the same +1, so these item ids match the
                // online appointment type ids.
                One2Many.ManyItem item = new One2Many.ManyItem
                {
                    id = (st.typeid + 1).ToString(), //id should start at 1, not 0
                    label = st.text,
                    enabled = true
                };

                examItems.Add(item);
            }

            return examItems;
        }

        /// <summary>
        /// Generating a random salt and db password
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private static string randomChars(int size)
        {
            // 62 characters: upper and lower case letters plus digits. Both the shuffle and the
            // output draw only from these.
            string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            List<char> pool = new List<char>(chars.ToCharArray());
            List<char> shuffle = new List<char>(chars.Length);
            char[] random = new char[size];
            Random r = new Random();

            // Each pass takes one random character out of pool and appends it to shuffle. The loop
            // stops once shuffle holds all 62 characters, each exactly once, in random order.
            do
            {
                int pos = r.Next(pool.Count);
                if(!shuffle.Contains(pool[pos]))
                {
                    shuffle.Add(pool[pos]);
                    pool.RemoveAt(pos);
                }
            }
            while(shuffle.Count < chars.Length);

            // The output samples shuffle with replacement, so characters may repeat and size may
            // exceed 62. A size of 0 gives an empty string.
            for(int i = 0; i < random.Length; i++) random[i] = shuffle[r.Next(shuffle.Count)];

            return new string(random);
        }

        /// <summary>
        /// Generating a new salt result in String 64 chars
        /// </summary>
        /// <returns></returns>
        public static string generate_hash()
        {
            // DATA_SIZE random characters are encoded as UTF-8 and hashed. The 32-byte SHA-256
            // digest becomes 64 lowercase hex characters through getStrFromByte, which is where
            // the 64-character salt length comes from.
            byte[] data = Encoding.UTF8.GetBytes(randomChars(DATA_SIZE));
            SHA256 sha = new SHA256Managed();

            return getStrFromByte(sha.ComputeHash(data));
        }

        /// <summary>
        /// Get the Hash/Password result in String 64 chars
        /// </summary>
        /// <param name="password">40 characters</param>
        /// <param name="salt">64 characters</param>
        /// <returns></returns>
        public static string sha256(string password, string salt)
        {
            SHA256Managed sha = new SHA256Managed();
            // The password is inserted in the middle of the salt. A 64-character salt gives its
            // first 32 characters, then the password, then the last 32. For an odd length, integer
            // division gives the extra character to the second half, e.g. length 5 splits 2 + 3.
            int firstHalfSalt = salt.Length / 2;
            string data = salt.Substring(0, firstHalfSalt) + password + salt.Substring(firstHalfSalt);
            StringBuilder hash = new StringBuilder();
            byte[] babyMonkeyStepByStep = null;

            // Round one hashes the salted password. Every later round hashes the UTF-8 bytes of
            // the previous round's 64-character hex string, and the last round's hex string is
            // returned. The one StringBuilder is reused each round, and getStrFromByte empties it
            // first.
            for(int i = 0; i < 58; i++) //since hash is fixed, user 58 instead of 64
            {
                // The byte count from GetByteCount equals the length of the freshly encoded array,
                // so the whole string is hashed each round.
                babyMonkeyStepByStep = sha.ComputeHash(Encoding.UTF8.GetBytes(data), 0, Encoding.UTF8.GetByteCount(data));
                data = getStrFromByte(babyMonkeyStepByStep, hash);
            }
            return data;
        }

        /// <summary>
        /// convert Byte[] to String
        /// </summary>
        /// <param name="crypto">byte[]</param>
        /// <param name="hash">empty StringBuilder</param>
        /// <returns></returns>
        private static string getStrFromByte(byte[] crypto, StringBuilder hash = null)
        {
            // A caller-supplied builder is emptied first, so earlier content never reaches the
            // result. "x2" writes each byte as two lowercase hex digits, e.g. 0x0A becomes "0a",
            // so the output is twice the input length.
            if(hash == null) hash = new StringBuilder();
            else hash.Length = 0;

            foreach(byte x in crypto) {
                hash.Append(x.ToString("x2"));
            }

            return hash.ToString();
        }

        /// <summary>
        /// Looks for the employee whose eppointid equals the online person's id and returns that
        /// employee's empid, or -1 when none matches. The employee list is loaded into the static
        /// allemps on first use, and later calls reuse that list instead of reloading it.
        /// </summary>
        private static int getEmployeeID(OnlinePerson doc)
        {
            if(allemps == null) allemps = NORMETOAdmin.Admin.getAllEmps();

            foreach(Employee e in allemps)
                if(doc.id.Equals(e.eppointid)) return e.empid;

            return -1;
        }

        private static int getEmployeeID(string name)
        {
            throw new ApplicationException("not implemented yet");
        }

        /// <summary>
        /// Convert an OnlinePerson to a Patient
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
        public static Patient toPatient(OnlinePerson customer)
        {
            // A null customer gives an empty Patient rather than null. The online id becomes
            // acctid, mirroring toOnlinePatient.
            Patient pat = new Patient();
            if(customer != null) {
                pat.acctid = customer.id;
                pat.patient_first_name = customer.first_name;
                pat.patient_last_name = customer.last_name;
                pat.patient_address1 = customer.address;
                pat.patient_city = customer.city;
                pat.patient_state = customer.state;
                pat.patient_zip = customer.zip;
                pat.birthday = customer.birthdate;
                // Both phone numbers go through Utilities.displayPhone before storage, so the
                // patient record gets the display form rather than the raw online value.
                pat.patient_home_phone = Utilities.displayPhone(customer.phone_number);
                pat.setPatValue(Patient.pfields.cellPhone, Utilities.displayPhone(customer.mobile_number));
                pat.setPatValue(Patient.pfields.Email_Address, customer.email);
                // The Email and TextMessage flags are set to "Y" for every converted customer,
                // whether or not an email address or mobile number is present.
                pat.setPatValue(Patient.pfields.Email, "Y");
                pat.setPatValue(Patient.pfields.TextMessage, "Y");
            }

            return pat;
        }

        /// <summary>
        /// Convert userLanguage to integer
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static int toLanguageInt(OnlinePerson.User_Languages lang)
        {
            //if language is default, set it to English
            if(lang.Equals(OnlinePerson.User_Languages.Default)) lang = OnlinePerson.User_Languages.English;

            // Each language maps to one less than its enum value. Default is first swapped for
            // English, so both give the same number. Through toUserLanguage, which adds the one
            // back, every value round-trips except Default, which comes back as English.
            return (int)lang - 1;
        }

        public static OnlinePerson.User_Languages toUserLanguage(int r)
        {
            // There is no range check, so any int is cast, and values beyond the defined languages
            // produce enum values with no named member.
            return (OnlinePerson.User_Languages)(r + 1);
        }

        public static OnlinePerson toOnlinePatient(Patient pat)
        {
            // A null patient gives an empty OnlinePerson. Otherwise acctid becomes the online id,
            // and the role is always Customer.
            OnlinePerson newClient = new OnlinePerson();
            if(pat != null) {
                newClient.id = pat.acctid;
                newClient.id_roles = OnlinePerson.User_Roles.Customer;
                // The language comes from the patient's last medical record through getLanguage,
                // which may show a message box when the admin object is missing.
                newClient.id_languages = getLanguage(pat);
                newClient.first_name = pat.patient_first_name;
                newClient.last_name = pat.patient_last_name;
                newClient.address = pat.patient_address1;
                newClient.city = pat.patient_city;
                newClient.email = pat.getEmailAddress();
                newClient.phone_number = pat.patient_home_phone;
                newClient.mobile_number = pat.getCellPhone();
                newClient.state = pat.patient_state;
                newClient.zip = pat.patient_zip;
                newClient.birthdate = pat.birthday;
            }

            return newClient;
        }

        /// <summary>
        /// Get the Customer Language field from last med comp record (Crystal ID: 45r, EasyApptDB: eppointid48)
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static OnlinePerson.User_Languages getLanguage(Patient p)
        {
            AuditLog_RecordAction.AddWrapper wrapper = null;

            if(NORMETOAdmin.Admin != null) {
                // Only the most recent medical record is read, so a language recorded on an older
                // record is not considered.
                MedComp m = NORMETOAdmin.Admin.getLastMedComp(p.acctid, null, out wrapper);

                if(m != null) {
                    // The field key is the integer value of CustomerLanguage followed by "r".
                    string lang = m.getValue(((int)MedCompValues.MedInfo.CustomerLanguage).ToString() + "r");
                    if(lang != null) {
                        // Square brackets are stripped before matching, so "[spa]" and "spa" both
                        // give Spanish. An unlisted code gives Default, as do a missing record or
                        // a missing value.
                        string trimLang = lang.Replace("[", string.Empty).Replace("]", string.Empty);
                        switch(trimLang) 
                        {
                            case "eng": return OnlinePerson.User_Languages.English;
                            case "spa": return OnlinePerson.User_Languages.Spanish;
                            case "zho": return OnlinePerson.User_Languages.Chinese;
                            case "dan": return OnlinePerson.User_Languages.Danish;
                            case "nld": return OnlinePerson.User_Languages.Dutch;
                            case "fin": return OnlinePerson.User_Languages.Finnish;
                            case "fra": return OnlinePerson.User_Languages.French;
                            case "deu": return OnlinePerson.User_Languages.German;
                            case "ell": return OnlinePerson.User_Languages.Greek;
                            case "hun": return OnlinePerson.User_Languages.Hungarian;
                            case "ita": return OnlinePerson.User_Languages.Italian;
                            case "jpn": return OnlinePerson.User_Languages.Japanese;
                            case "ltz": return OnlinePerson.User_Languages.Luxomourgish;
                            case "pol": return OnlinePerson.User_Languages.Polish;
                            case "por": return OnlinePerson.User_Languages.Portuguese;
                            case "slk": return OnlinePerson.User_Languages.Slovak;
                            default: return OnlinePerson.User_Languages.Default;
                        }
                    }
                }
            } else {
                // With no admin object, the user sees a message box and the method falls through
                // to Default.
                Logger.MessageBoxShow("NORMETOAdmin.admin is null");
            }

            return OnlinePerson.User_Languages.Default;
        }
        
        /// <summary>
        /// Convert ScheduleApptType to OnlineApptType
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static OnlineApptType toOnlineApptType(ScheduleApptType s)
        {
            OnlineApptType newApptType = new OnlineApptType();

            // The same +1 shift as convertExamsToItems keeps online type ids starting at 1.
            newApptType.id = s.typeid + 1;
            newApptType.name = s.text;
            newApptType.duration = s.duration;
            // Price is always zero and currency is always "USD", since ScheduleApptType supplies
            // neither.
            newApptType.price = default(decimal);
            newApptType.currency = "USD";

            // Only EA_Service carries description, active flag, sort order and weekly slots. Other
            // types get an empty description, active true and sort order 1, and weeklyTimeSlots
            // keeps whatever OnlineApptType starts with.
            if(s is EA_Service)
            {
                EA_Service service = (EA_Service)s;
                newApptType.description = service.description;
                newApptType.active = service.active;
                newApptType.sortOrder = service.sortOrder;
                newApptType.weeklyTimeSlots = service.slots;
            } else {
                newApptType.description = string.Empty;
                newApptType.active = true;
                newApptType.sortOrder = 1;
            }

            // Every type is placed in service category 1.
            newApptType.id_service_categories = 1;  //default

            return newApptType;
        }

        public static OnlineInsurance toOnlineInsurance(Insurance i)
        {
            // An object that is already an OnlineInsurance is returned as the same instance, so
            // the defaults below are not applied to it.
            if(i is OnlineInsurance) return (OnlineInsurance)i;

            // Other insurance is copied through the OnlineInsurance constructor, then the four
            // extra text fields are cleared, and active and sort order are set for every such
            // record.
            OnlineInsurance newInsurance = new OnlineInsurance(i);
            newInsurance.text1 = string.Empty;
            newInsurance.text2 = string.Empty;
            newInsurance.text3 = string.Empty;
            newInsurance.text4 = string.Empty;
            newInsurance.active = true;
            newInsurance.sortOrder = 1;
            newInsurance.type = 0; //default to medical
            return newInsurance;
        }

        public static OnlineProviderSchedule toOnlineProviderSchedule(EmpSched s)
        {
            OnlineProviderSchedule eps = new OnlineProviderSchedule();
            if(s != null)
            {
                eps.interval = s.interval;
                // i runs 0 to 6, matched by the switch below to Sunday through Saturday. A
                // non-working or skipped day leaves that weekday property as
                // OnlineProviderSchedule's default.
                for(int i = 0; i < 7; i++)
                {
                    EmpSchedDay schedday = s.getDay(i);
                    if(schedday.isWorking())
                    {
                        DateTime? lunchStart = schedday.getlTime();
                        DateTime? startTime = schedday.getsTime();
                        DateTime? endTime = schedday.geteTime();
                        // A day whose end is earlier than its start is dropped entirely.
                        if(endTime.HasValue && startTime.HasValue && (endTime.Value < startTime.Value)) continue;

                        OnlineDay day = toOnlineDay(startTime, endTime);
                        int lunchMinutes = schedday.getlmin();
                        // Lunch is only handled when it has a start and a positive length. For
                        // example, work 08:00–17:00 with lunch at 12:00 for 60 minutes gives
                        // lunchEnd 13:00. Since that day begins before lunch and ends after it,
                        // the result is 08:00–17:00 with a 12:00–13:00 break.
                        if(lunchStart.HasValue && (lunchMinutes > 0))
                        {
                            DateTime lunchEnd = lunchStart.Value.AddMinutes((double)lunchMinutes);
                            // A day lying wholly inside lunch is dropped, e.g. 12:15–12:45 with
                            // lunch 12:00–13:00.
                            if(startTime.HasValue && (startTime.Value > lunchStart.Value) && endTime.HasValue && (endTime.Value < lunchEnd)) continue;

                            // A start inside lunch moves to the end of lunch, so 12:30–17:00
                            // becomes 13:00–17:00, with no break added.
                            if(startTime.HasValue && (startTime.Value > lunchStart.Value))
                            {
                                if(startTime.Value < lunchEnd)
                                {
                                    startTime = lunchEnd;
                                    day = toOnlineDay(startTime, endTime);
                                }
                            }

                            // An end inside lunch is cut back to lunch start, so 08:00–12:30
                            // becomes 08:00–12:00. An end before lunch even begins leaves the
                            // times unchanged. In both cases the day is rebuilt from the current
                            // startTime.
                            if(endTime.HasValue && (endTime.Value < lunchEnd))
                            {
                                if(endTime.Value > lunchStart.Value) endTime = lunchStart.Value;
                                day = toOnlineDay(startTime, endTime);
                            }

                            // A break is added only when lunch falls strictly inside the day. All
                            // comparisons are strict, so a time exactly on a lunch boundary counts
                            // as neither inside nor around it.
                            if(startTime.HasValue && (startTime.Value < lunchStart.Value) && endTime.HasValue && (endTime.Value > lunchEnd))
                                day.breaks.Add(toTimeSpan(lunchStart, lunchMinutes));
                        }

                        switch(i)
                        {
                            case 0:
                                eps.sunday = day;
                                break;
                            case 1:
                                eps.monday = day;
                                break;
                            case 2:
                                eps.tuesday = day;
                                break;
                            case 3:
                                eps.wednesday = day;
                                break;
                            case 4:
                                eps.thursday = day;
                                break;
                            case 5:
                                eps.friday = day;
                                break;
                            case 6:
                                eps.saturday = day;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return eps;
        }

        /// <summary>
        /// Builds a schedule holding only the one weekday taken from date. The interval comes from
        /// the day itself. Unlike the weekly overload, it does not check isWorking and adds the
        /// full lunch as a break without clipping. A null day gives an empty schedule.
        /// </summary>
        public static OnlineProviderSchedule toOnlineProviderSchedule(EmpSchedDay schedday, DateTime date)
        {
            OnlineProviderSchedule eps = new OnlineProviderSchedule();
            if(schedday != null)
            {
                OnlineDay day;
                day = toOnlineDay(schedday.getsTime(), schedday.geteTime());

                eps.interval = schedday.interval;
                DateTime? lunchStart = schedday.getlTime();
                int lunchMinutes = schedday.getlmin();
                if(lunchStart.HasValue && (lunchMinutes > 0))
                {
                    day.breaks.Add(toTimeSpan(lunchStart, lunchMinutes));
                }

                switch(date.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        eps.sunday = day;
                        break;
                    case DayOfWeek.Monday:
                        eps.monday = day;
                        break;
                    case DayOfWeek.Tuesday:
                        eps.tuesday = day;
                        break;
                    case DayOfWeek.Wednesday:
                        eps.wednesday = day;
                        break;
                    case DayOfWeek.Thursday:
                        eps.thursday = day;
                        break;
                    case DayOfWeek.Friday:
                        eps.friday = day;
                        break;
                    case DayOfWeek.Saturday:
                        eps.saturday = day;
                        break;
                    default:
                        break;
                }
            }
            return eps;
        }

        /// <summary>
        /// Applies the same lunch rule as the single-day overload, returning just the OnlineDay.
        /// </summary>
        private static OnlineDay toOnlineDay(EmpSchedDay schedday)
        {
            OnlineDay day = toOnlineDay(schedday.getsTime(), schedday.geteTime());

            DateTime? lunchStart = schedday.getlTime();
            int lunchMinutes = schedday.getlmin();
            if(lunchStart.HasValue && (lunchMinutes > 0))
            {
                day.breaks.Add(toTimeSpan(lunchStart, lunchMinutes));
            }

            return day;
        }

        /// <summary>
        /// Only the 24-hour "HH:mm" time is kept, and the date part is dropped. A missing start or
        /// end leaves that property unset.
        /// </summary>
        private static OnlineDay toOnlineDay(DateTime? start, DateTime? end)
        {
            OnlineDay ret = new OnlineDay();
            if(start.HasValue) ret.start = ((DateTime)start).ToString("HH:mm");
            if(end.HasValue) ret.end = ((DateTime)end).ToString("HH:mm");
            return ret;
        }

        /// <summary>
        /// This overload takes two nullable times. Calls that pass an int minute count resolve to
        /// the overload below instead.
        /// </summary>
        private static OnlineTimeSpan toTimeSpan(DateTime? start, DateTime? end)
        {
            OnlineTimeSpan ret = new OnlineTimeSpan();
            if(start.HasValue) ret.start = ((DateTime)start).ToString("HH:mm");
            if(end.HasValue) ret.end = ((DateTime)end).ToString("HH:mm");
            return ret;
        }

        /// <summary>
        /// The end is start plus duration minutes. Crossing midnight wraps, e.g. 23:30 plus 60
        /// gives "00:30". With no start, both ends stay unset.
        /// </summary>
        private static OnlineTimeSpan toTimeSpan(DateTime? start, int duration)
        {
            OnlineTimeSpan ret = new OnlineTimeSpan();
            if(start.HasValue)
            {
                ret.start = ((DateTime)start).ToString("HH:mm");
                ret.end = ((DateTime)start).AddMinutes(duration).ToString("HH:mm");
            }
            return ret;
        }

        /// <summary>
        /// A null location gives an empty OnlineLocation. Only EA_Location carries the extra
        /// fields. Other locations are marked inactive with empty strings and an empty provider
        /// list, and their sortOrder is left at its default.
        /// </summary>
        private static OnlineLocation toOnlineLocation(NORMETOLocation c)
        {
            OnlineLocation newLocation = new OnlineLocation();
            if(c != null)
            {
                newLocation.id = c.locid;
                newLocation.name = c.name;
                if(c is EA_Location)
                {
                    newLocation.active = ((EA_Location)c).active;
                    newLocation.sortOrder = ((EA_Location)c).sortOrder;
                    newLocation.address = ((EA_Location)c).address;
                    newLocation.phone = ((EA_Location)c).phone;
                    newLocation.hours = ((EA_Location)c).hours;
                    newLocation.latlong = ((EA_Location)c).latlong;
                    newLocation.logoURL = ((EA_Location)c).logoURL;
                    newLocation.providersIDs = ((EA_Location)c).providersIDs;
                } else {
                    newLocation.active = false;
                    newLocation.address = string.Empty;
                    newLocation.phone = string.Empty;
                    newLocation.hours = string.Empty;
                    newLocation.latlong = string.Empty;
                    newLocation.logoURL = string.Empty;
                    newLocation.providersIDs = new List<int>();
                }
            }

            return newLocation;
        }

        public static T json2obj<T>(string json)
        {
            // Null or empty input returns default(T), which is null for reference types.
            if(string.IsNullOrEmpty(json)) return default(T);

            // Malformed JSON is logged and rethrown as ApplicationException with the text
            // included. Any other failure shows a message box and returns default(T). Callers
            // therefore see both exceptions and default results.
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch(JsonReaderException jr)
            {
                Logger.WriteError(jr, json);
                throw new ApplicationException("Error decoding JSON\n" + json + "\n" + jr.Message);
            }
            catch(Exception e)
            {
                Logger.MessageBoxShow("Error decoding JSON\n" + json, e);
            }

            return default(T);
        }

        public static string obj2json(object obj)
        {
            JsonSerializerSettings jss = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Include,
                Formatting = Formatting.None,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                StringEscapeHandling = StringEscapeHandling.EscapeHtml,
            };

            return JsonConvert.SerializeObject(obj, jss);
        }

        private static string format4HTML(string s)
        {
            if(string.IsNullOrEmpty(s)) return string.Empty;
            // CRLF is replaced first so that a Windows line break becomes one "<br>" rather than
            // two. Lone \n and \r then each become "<br>".
            return s.Replace(Environment.NewLine, "<br>").Replace("\n", "<br>").Replace("\r", "<br>");
        }

        /// <summary>
        /// If the Info.ini file doesn't contain status info, re-read it from the exam file where we actually store it.
        /// </summary>
        /// <returns></returns>
        public static string readStatusInfo()
        {
            try
            {
                // The first choice is the DataDescription INI field. Any non-empty value is
                // returned at once. A thrown error is logged, and the method falls through to the
                // checks below.
                string value = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.DataDescription);
                if(!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }
            catch (Exception e)
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, normeto.opti.utilities.Logger.ExceptionString(e));
            }

            // If NotifyHeaderFooter is also empty, an empty string is returned with no logging and
            // no retry.
            if(string.IsNullOrEmpty(NORMETOAdmin.Admin.getINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.NotifyHeaderFooter))) return string.Empty;

            NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, "Get Status Info was empty\n" + Environment.StackTrace);

            // The post-decrement compares before lowering the count, so a retry happens while the
            // count is above zero. Each retry recurses, and the logged attempt number is 4 minus
            // the remaining count, e.g. a count of 4 drops to 3 and logs attempt 1. When the
            // nested call returns, its result is passed back as is and the count is reset to 4.
            if(readStatusRetryEvents-- > 0)
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, "Re-Trying to read Status Info attempt " + (4 - readStatusRetryEvents));
                string retry = readStatusInfo();
                NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, "Re-Trying to read Status Info SUCCESSFUL attempt " + (4 - readStatusRetryEvents));
                readStatusRetryEvents = 4;
                return retry;
            }
            else
            {
                // Once retries are used up, turnOffClient is called. Its closing exception with
                // its own message is swallowed silently here, while any other exception is logged.
                // An empty string is then returned.
                try
                {
                    turnOffClient();
                }
                catch(Exception e)
                {
                    if(!e.Message.Equals("SYE temporarily turned off for this client.")) {
                        NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, "Error while Turning Off Client\n" + normeto.opti.utilities.Logger.ExceptionString(e));
                        Logger.WriteError(e);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Marks the client as errored and unregisters both sync hooks by registering null, so this
        /// machine stops sending changes. The warning dialog appears only while messageShown is
        /// false, and answering Yes closes the main form.
        /// </summary>
        public static void turnOffClient()
        {
            isClientErroredOut = true;
            NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, "Turning Off Client sync due to errors");
            NORMETOAdmin.Admin.registerExternalAppointmentSync(null);
            NORMETOAdmin.Admin.registerExternalProviderScheduleSync(null);

            if(!messageShown)
            {
                messageShown = true;
                StringBuilder warning = new StringBuilder().AppendLine("An error was encountered while synchronizing with the Online Scheduler.");
                warning.AppendLine("\nCrystal could not recover from this error.  Other Crystal computers may still be synchronizing, but synchronizing from this computer has been turned off and will only resume when Crystal has been restarted.");
                warning.AppendLine("\n\n**** New APPOINTMENTs and DATE/TIME changes made before you restart WILL NOT be sent to the online scheduler and you risk DOUBLE BOOKINGS. ");
                warning.AppendLine("\n\n  Clicking YES will close Crystal.");
                if(DialogResult.Yes.Equals(normeto.opti.utilities.CustomMessageBox.ShowBox("Error connecting to Online Scheduler", warning.ToString(), MessageBoxButtons.YesNo)))
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("SYE Info", "Crystal closing");
                    NORMETOAdmin.mainPageCntrl.FindForm().Close();
                }
            }

            // Always throws at the end, so every caller must catch this. readStatusInfo recognizes
            // it by its exact message text.
            throw new ApplicationException("SYE temporarily turned off for this client.");
        }

        /// <summary>
        /// Updating information in Info.ini extra tag
        /// </summary>
        /// <param name="xmltag"></param>
        /// <param name="xmldata"></param>
        public static void saveStatusInfo(string xmltag, bool xmldata)
        {
            try
            {
                // Reading, updating and writing the status XML happens after waiting on the shared
                // changingStatus semaphore, so it is serialized with other code using that
                // semaphore. The wait lasts at most statusTimeout.
                EasyApptBean.changingStatus.WaitOne(EasyApptBean.statusTimeout);
                string infoIni = readStatusInfo();
                infoIni = CNIcomponent.updateXML(infoIni, xmltag, xmldata);
                // An empty result is only logged with a stack trace. It is still written on the
                // next lines.
                if(string.IsNullOrEmpty(infoIni))
                {
                    NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, "Tried to wipe out Status Info\n" + Environment.StackTrace);
                }
                NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.STATUS, "Setting " + xmltag + " to " + xmldata.ToString());
                NORMETOAdmin.Admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.DataDescription, infoIni);
            }
            finally
            {
                try
                {
                    // Release runs in finally even when the wait timed out. A
                    // SemaphoreFullException from releasing a count that was not taken is ignored.
                    EasyApptBean.changingStatus.Release();
                }
                catch(System.Threading.SemaphoreFullException) { }
            }
        }
        /// <summary>
        /// Stores the current time as the tag's text through the string overload of saveStatusInfo.
        /// </summary>
        public static void saveStatusNow(string xmltag)
        {
            //#31079: If we can't get IPAddress, "Now" with Unspecified Kind will cause prog to crash on .ToLocalTime()
            DateTime now = DateTime.Now;
            try
            {
                // getNow is tried first. If it throws, the error is logged and local DateTime.Now
                // is kept. The value is then written with ToString in the current culture's
                // format.
                now = getNow();
            }
            catch(Exception e)
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, normeto.opti.utilities.Logger.ExceptionString(e));
            }
            saveStatusInfo(xmltag, now.ToString());
        }

        public static void saveStatusInfo(string xmltag, string xmldata)
        {
            try
            {
                // Follows the same read-update-write sequence and semaphore handling as the bool
                // overload above.
                EasyApptBean.changingStatus.WaitOne(EasyApptBean.statusTimeout);
                string infoIni = readStatusInfo();
                // Null or empty data is passed to updateXML as the boolean false rather than as an
                // empty string.
                if (string.IsNullOrEmpty(xmldata))
                    infoIni = normeto.libs.CNIcomponent.updateXML(infoIni, xmltag, false);
                else
                    infoIni = normeto.libs.CNIcomponent.updateXML(infoIni, xmltag, xmldata);
                if (string.IsNullOrEmpty(infoIni))
                {
                    NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.DATABASE, "Tried to wipe out Status Info\n" + Environment.StackTrace);
                }
                NORMETOAdmin.Admin.addScheduleYourExamLog(normeto.libs.NORMETOAdmin.ScheduleYourExamLogType.STATUS, "Setting " + xmltag + " to " + xmldata);
                NORMETOAdmin.Admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.DataDescription, infoIni);
            }
            finally
            {
                try
                {
                    EasyApptBean.changingStatus.Release();
                }
                catch (System.Threading.SemaphoreFullException) { }
            }
        }

        /// <summary>
        /// Counts as configured when the BookAdvanceTime setting has a value. Otherwise it falls
        /// back to the INI configuration: with none, it returns false; if there is one, it converts
        /// it into settings and returns whether that conversion succeeded.
        /// </summary>
        public static bool isConfigured()
        {
            string value = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.BookAdvanceTime);
            if(string.IsNullOrEmpty(value))
            {
                string ini = readINIConfiguration();
                if(string.IsNullOrEmpty(ini)) return false;

                //this will overwrite them, no worries since the file isn't in use...
                if(convertConfiguration2Settings()) { return true; ; } else return false;
            }
            else return true;
        }
    }
}
