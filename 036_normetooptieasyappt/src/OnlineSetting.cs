/*
 * Plain data classes describe an online appointment-booking model: settings, people and providers,
 * appointment types with weekly slot plans, provider schedules, appointments, locations and
 * insurances. Nesting carries most of the structure: an OnlineApptType holds weeks, each week
 * holds days, and each day holds slot strings. An OnlinePlan or OnlinePlanException holds an
 * OnlineProviderSchedule with one OnlineDay per weekday, and each OnlineDay holds its breaks. The
 * EA_ and OnlineInsurance classes extend local library types by copying a source object through
 * the base constructor and adding display fields. Behaviour is limited to constructors that
 * pre-create lists, ToString overrides and a JSON export of a provider's schedule.
 */
using System;
using System.Collections.Generic;
using normeto.libs;

namespace normeto.opti.easyappt {
    /// <summary>
    /// A named setting value. ToString joins the two parts as "name:value", so a setting named a
    /// with value b prints "a:b".
    /// </summary>
    public class OnlineSetting {
        public int id;
        public string name;
        public string settingVal;
        public OnlineSetting(int _id, string _name, string _setting) { id = _id; name = _name; settingVal = _setting; }
        public override string ToString() { return name + ":" + settingVal; }
    }

    /// <summary>
    /// Links one appointment id and one account id to a status from OnlineAppointment.Status. The
    /// changed time is nullable, so it can be absent.
    /// </summary>
    public class OnlineStatus{
        public int id;
        public int aptid;
        public int acctid;
        public OnlineAppointment.Status status;
        public DateTime? changed;
    }
    /// <summary>
    /// A person with login fields, a schedule, exam ids and display data. The lists are created in
    /// the constructor, so they are non-null unless reassigned later.
    /// </summary>
    public class OnlineProvider : OnlinePerson{
        public string password;
        public string username;
        public string salt;
        public  List<OnlinePlan> providerSchedule;
        public  bool notify;
        public  bool googleSync;
        public  string googleToken;
        public  string googleCal;
        public  List<int> providerExams;
        public  string providerImageURL;
        public  string providerDescription;
        public  bool providerActive;
        public  int sortOrder;
        public  int schedInterval;
        
        /// <summary>
        /// Hands the providerSchedule list to EasyApptManager.obj2json and returns its result
        /// unchanged. A provider with no plans passes an empty list, not null.
        /// </summary>
        public string getProviderScheduleJson()
        {
            return EasyApptManager.obj2json(providerSchedule);
        }
        /// <summary>
        /// Creates both lists up front so callers can Add plans and exam ids without null checks.
        /// </summary>
        public OnlineProvider()
        {
            providerSchedule = new List<OnlinePlan>();
            providerExams = new List<int>();
        }
        /// <summary>
        /// Prints only the last name, so two providers with the same last name look alike in lists.
        /// </summary>
        public override string ToString() { return last_name; }
    }
    public class OnlinePerson{
        public int id;
        public string first_name;
        public string last_name;
        public string email;
        public string mobile_number;
        public string phone_number;
        public string address;
        public string city;
        public string state;
        public string zip;
        public DateTime? birthdate;
        public string notes;
        /// <summary>
        /// The role enum starts at 1 and has no 0 member. A new OnlinePerson therefore holds the
        /// value 0 in id_roles, which matches no named role.
        /// </summary>
        public User_Roles id_roles;
        public User_Languages id_languages;
        /// <summary>
        /// Role values are numbered explicitly so stored integers keep their meaning if members are
        /// reordered.
        /// </summary>
        public enum User_Roles{
            Admin = 1,
            Provider = 2,
            Customer = 3,
            Staff = 4,
            AdminProvider =5
        };
        /// <summary>
        /// Language codes are fixed integers, with Default as 0. A new OnlinePerson gets Default.
        /// </summary>
        public enum User_Languages
        {
            Default = 0,
            English = 1,
            Spanish = 2,
            Chinese = 3,
            Danish = 4,
            Dutch = 5,
            Finnish = 6,
            French = 7,
            German = 8,
            Greek = 9,
            Hungarian = 10,
            Italian = 11,
            Japanese = 12,
            Luxomourgish = 13,
            Polish = 14,
            Portuguese = 15,
            Slovak = 16
        }
    }
    /// <summary>
    /// An appointment type. duration is a plain int, price is a decimal, and its currency is kept
    /// in a separate string. weeklyTimeSlots starts empty.
    /// </summary>
    public  class OnlineApptType
    {
        public  int id;
        public  bool active;
        public  int sortOrder;
        public  string name;
        public  int duration;
        public  decimal price;
        public  string currency;
        public  string description;
        public  int id_service_categories;
        public  List<OnlineApptTypePlanWeek> weeklyTimeSlots;
        public OnlineApptType()
        {
            weeklyTimeSlots = new List<OnlineApptTypePlanWeek>();
        }
    }

    /// <summary>
    /// One week of slot plans, made of a string id and a list of days that starts empty.
    /// </summary>
    public class OnlineApptTypePlanWeek
    {
        public string id;
        public  List<OnlineApptTypePlanDay> days;
        public OnlineApptTypePlanWeek()
        {
            days = new List<OnlineApptTypePlanDay>();
        }
    }
    /// <summary>
    /// One day of a slot plan. The day is a string, and slots is a list of time strings; neither is
    /// parsed here.
    /// </summary>
    public class OnlineApptTypePlanDay
    {
        public string day;
        public  List<string> slots;
        public OnlineApptTypePlanDay()
        {
            slots = new List<string>();
        }
    }
    public class OnlineApptCat{
        public int id;
        public string name;
        public string desc;
        public OnlineApptCat(int _id, string _name, string _desc){
            id = _id;
            name = _name;
            desc = _desc;
        }
        public override string ToString() { return name; }
    }
    /// <summary>
    /// A start and end pair kept as strings, which this code never parses or checks.
    /// </summary>
    public class OnlineTimeSpan
    {
        public string start;
        public string end;
    }
    /// <summary>
    /// A working day's span with a list of breaks. The list is created empty so breaks can be added
    /// directly.
    /// </summary>
    public class OnlineDay : OnlineTimeSpan
    {
        public  List<OnlineTimeSpan> breaks;
        public OnlineDay()
        {
            breaks = new List<OnlineTimeSpan>();
        }
    }
    /// <summary>
    /// The appointment record. The booking, start, end and last-updated times are nullable, so each
    /// can be missing.
    /// </summary>
    public class OnlineAppointment
    {
        public int id;
        public DateTime? book;
        public DateTime? start;
        public DateTime? end;
        public string notes;
        public string hash;
        public Status status;
        public int providerid;
        public int customerid;
        public int serviceid;
        public int locationid;
        public string googleid;
        public DateTime? last_updated;
        /// <summary>
        /// Status values are numbered explicitly. OnlineStatus reuses this enum, so both classes
        /// share the same numbers.
        /// </summary>
        public enum Status
        {
            Active = 0,
            Unavailable = 1,
            Canceled = 2,
            Confirmed = 3,
            Missed = 4,
            SignedIn = 5,
            SignedOut = 6,
            Rescheduled = 7,
            Notified = 8,
            EmailSent =9
        }
    }
    /// <summary>
    /// An appointment with its service's price, currency and description, plus a numeric statusid
    /// that sits beside the inherited Status field.
    /// </summary>
    public class OnlineServiceAppointment : OnlineAppointment{
        public int statusid;
        public decimal price;
        public string currency;
        public string description;
    }
    /// <summary>
    /// The seven day fields are never initialised, so any weekday left unset is null. The interval
    /// is nullable.
    /// </summary>
    public class OnlineProviderSchedule
    {
        public OnlineDay sunday;
        public OnlineDay monday;
        public OnlineDay tuesday;
        public OnlineDay wednesday;
        public OnlineDay thursday;
        public OnlineDay friday;
        public OnlineDay saturday;
        public int? interval;
    }
    /// <summary>
    /// A schedule for one location id and employee id that takes effect from from_date.
    /// </summary>
    public class OnlinePlan
    {
        public int locid;
        public int empid; 
        public int schedType;
        public DateTime? from_date;
        public OnlineProviderSchedule plan;
    }
    /// <summary>
    /// A schedule that applies to one date only, carrying the same location, employee and type
    /// fields as OnlinePlan.
    /// </summary>
    public class OnlinePlanException
    {
        public int locid;
        public int empid;
        public int schedType;
        public DateTime? date;
        public OnlineProviderSchedule daysplan;
        
    }
    /// <summary>
    /// A location keeps its coordinates twice: once as a latlong string and once as separate
    /// nullable latitude and longitude values.
    /// </summary>
    public class OnlineLocation{
        public int id;
        public bool active;
        public int sortOrder;
        public string name;
        public string address;
        public string phone;
        public string hours;
        public string latlong;
        public List<int> providersIDs;
        public string logoURL;
        public double? latitude;
        public double? longtitude;

        public OnlineLocation()
        {
            providersIDs = new List<int>();
        }
    }
    /// <summary>
    /// Adds display and ordering fields plus provider ids to NORMETOLocation. The id list starts
    /// empty.
    /// </summary>
    public class EA_Location : NORMETOLocation
    {
        public bool active;
        public int sortOrder;
        public string address;
        public string phone;
        public string hours;
        public string latlong;
        public string logoURL;
        public List<int> providersIDs;

        public EA_Location()
        {
            providersIDs = new List<int>();
        }
    }
    public class OnlineInsurance : Insurance
    {
        public bool active;
        public int sortOrder;
        public string text1;
        public string text2;
        public string text3;
        public string text4;
        public int type;
        /// <summary>
        /// Copies the source's insid and xml into the base. The cast throws InvalidCastException if
        /// s is not a NORMETOObject at runtime. The added fields keep their defaults, such as false
        /// and 0.
        /// </summary>
        public OnlineInsurance(Insurance s) : base(s.insid, ((NORMETOObject)s).xml) { }
    }
    public class EA_Service : ScheduleApptType
    {
        public bool active;
        public string description;
        public int sortOrder;
        public List<OnlineApptTypePlanWeek> slots;
        /// <summary>
        /// Copies ten values from the source appointment type into the base constructor. active,
        /// description and sortOrder keep their defaults, and slots starts empty.
        /// </summary>
        public EA_Service(ScheduleApptType s)
            : base(s.text, s.typeid, s.eppointid, s.duration, s.defaultItem, s.inactive, s.Color, s.requireReferral, s.gfe_fee, s.gfe_desc)
        {
            slots = new List<OnlineApptTypePlanWeek>();
        }
    }
    /// <summary>
    /// since is a non-nullable DateTime, so a new instance holds DateTime.MinValue until it is set.
    /// </summary>
    public class EA_Enable
    {
        public bool enabled;
        public bool removed;
        public string disabler;
        public DateTime since;
        public bool manually;
    }
    /// <summary>
    /// A message for one location id, with the time it was downloaded.
    /// </summary>
    public class EA_Location_Message
    {
        public int locid;
        public string message;
        public DateTime downloaded;
    }
}
