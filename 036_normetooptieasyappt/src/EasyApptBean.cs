/*
 * Reads and writes one practice's online scheduling database in MySQL. The schema name is built
 * from CPMID, and each operation is SQL text sent through runQuery and runUpdate, or whole row
 * lists sent through the SqlHandler bulk loader. The single-row add, update and delete methods put
 * values in the column order given by getColumns, and the static reader methods map result columns
 * back to objects by the same positions, so these three places must change together. The
 * batchUpload overloads send whole tables. When the loader throws NullReferenceException, they
 * clear the table, write the first item through the single-row path, clear the table again and
 * resend. runQuery and runUpdate retry lost connections up to three extra times before switching
 * the office to disconnected mode. On an unknown database they record the database as removed and
 * unregister the sync hooks.
 */
namespace normeto.opti.easyappt
{
    using normeto.libs;
    using normeto.opti.utilities;
    using MySql.Data687.MySqlClient;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Each instance is bound to one schema and one server target, both set at construction. No
    /// connection is held between calls: every statement gets a fresh handler and starts with a
    /// null connection reference.
    /// </summary>
    public class EasyApptBean
    {
        public const bool leaveDBOpen = true;
        /// <summary>
        /// Appointments with an id at or above this value are returned by getAppointmentChanges as
        /// new entries, whatever their last-update time.
        /// </summary>
        public const int AppointmentIncrementStart = 90000000;
        /// <summary>
        /// Serves both as the ApplicationException message thrown when the online database
        /// disappears and as the text that callers compare against to recognise that case, so the
        /// wording must stay identical in both roles.
        /// </summary>
        public static string DBRemovedMsg = "ScheduleYourExam is not available at this time.";
        /// <summary>
        /// Static, so once the connection-failure box in getAppointmentChanges has been shown, no
        /// instance shows it again for the rest of the process.
        /// </summary>
        protected static bool messageShown = false;
        /// <summary>
        /// 0x42c1d80 is 70,000,000 in decimal.
        /// </summary>
        public const int PatientIncrementStart = 0x42c1d80;
        protected int cpmid;
        /// <summary>
        /// Defaults to the online scheduler. The constructor may switch it to the local test
        /// server. Every query, update and bulk load passes this value along, so one instance never
        /// mixes servers.
        /// </summary>
        protected NORMETO_SSH_DB.ExternalDB DBServer = NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB;
        /// <summary>
        /// Schema name fixed at construction. Every statement qualifies its table with it, so an
        /// instance only ever touches one practice's tables.
        /// </summary>
        protected string database;
        /// <summary>
        /// Binary semaphore shared by all instances, starting free. The location batch upload holds
        /// it while it reads and rewrites the stored location list.
        /// </summary>
        public static Semaphore changingConfiguration = new Semaphore(1, 1);
        /// <summary>
        /// 0x4e20 is 20,000. WaitOne reads it as milliseconds, so a waiter stops waiting after 20
        /// seconds.
        /// </summary>
        public static int configurationTimeout = 0x4e20;
        public static Semaphore changingStatus = new Semaphore(1, 1);
        /// <summary>
        /// Number of retries allowed after the first try. runQuery and runUpdate count it down to
        /// zero, so a statement is tried at most four times on a lost connection.
        /// </summary>
        protected const int maxAttempts = 3;
        /// <summary>
        /// 0x1770 is 6,000 milliseconds.
        /// </summary>
        public static int statusTimeout = 0x1770;

        /// <summary>
        /// Chains to the main constructor without forcing the local server, so only the ini setting
        /// can select it.
        /// </summary>
        public EasyApptBean(int cpmid) : this(cpmid, false)
        {
        }

        public EasyApptBean(int cpmid, bool forceLocal)
        {
            this.cpmid = cpmid;
            // Reads CPMID rather than the field, so an id below 2 can be resolved from Admin
            // first. If Admin does not exist yet, the schema name keeps the raw value and is never
            // rebuilt by this instance.
            this.database = "abeoappt" + this.CPMID;
            // Either the caller's flag or the EasyApptUseBackup ini value sends all traffic of
            // this instance to the local test server.
            if (forceLocal || IniSettings.GetIniValue<bool>(IniSettings.Settings.EasyApptUseBackup, null, null))
            {
                this.DBServer = NORMETO_SSH_DB.ExternalDB.LocalTest;
            }
        }

        /// <summary>
        /// A value below 2 is replaced from NORMETOAdmin.Admin.getGarteLixID() once Admin exists,
        /// and the result is kept. Before that, the raw value is returned and the lookup is tried
        /// again on the next read.
        /// </summary>
        public int CPMID
        {
            get
            {
                if (this.cpmid < 2)
                {
                    if (NORMETOAdmin.IsNotInstantiated())
                    {
                        return this.cpmid;
                    }
                    this.cpmid = NORMETOAdmin.Admin.getGarteLixID();
                }
                return this.cpmid;
            }
            set
            {
                this.cpmid = value;
            }
        }

        public NORMETO_SSH_DB.ExternalDB ExternalDBServer
        {
            get
            {
                return this.DBServer;
            }
        }

        /// <summary>
        /// Produces a SQL literal. DateTime.MinValue stands for no value and becomes the bare word
        /// null; any other value becomes the quoted text from formatDateTime, with six fractional
        /// digits.
        /// </summary>
        public static string validateDateTime(DateTime date)
        {
            if (date.Equals(DateTime.MinValue))
            {
                return "null";
            }
            return new StringBuilder().Append('\'').Append(formatDateTime(date)).Append('\'').ToString();
        }

        /// <summary>
        /// Converts local time to UTC before quoting, so the MinValue test in validateDateTime is
        /// applied to the converted value.
        /// </summary>
        public static string validateUTCDateTime(DateTime dt)
        {
            return validateDateTime(dt.ToUniversalTime());
        }

        /// <summary>
        /// A missing value becomes SQL null directly, without any conversion.
        /// </summary>
        public static string validateUTCDateTime(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return "null";
            }
            return validateUTCDateTime(dt.Value);
        }

        /// <summary>
        /// Always six fractional digits and a 24-hour clock, so a quarter to two in the afternoon
        /// is written as 13:45:00.000000 after the date part.
        /// </summary>
        public static string formatDateTime(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm:ss.ffffff");
        }

        /// <summary>
        /// Null is not written as SQL null but as the text of DateTime.MinValue. This is the form
        /// the bulk uploads place into their row dictionaries.
        /// </summary>
        public static string formatDateTime(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return formatDateTime(DateTime.MinValue);
            }
            return formatDateTime(dt.Value);
        }

        /// <summary>
        /// Local time converted to UTC, returned without quotes for bulk-loader rows.
        /// </summary>
        public static string formatUTCDateTime(DateTime dt)
        {
            return formatDateTime(dt.ToUniversalTime());
        }

        /// <summary>
        /// A missing value is formatted as DateTime.MinValue with no UTC conversion applied.
        /// </summary>
        public static string formatUTCDateTime(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return formatDateTime(DateTime.MinValue);
            }
            return formatUTCDateTime(dt.Value);
        }

        /// <summary>
        /// Records a status row first and then writes the appointment. The results of both
        /// statements are ignored and true is always returned, so callers learn of failures only
        /// through the logs.
        /// </summary>
        public bool addAppointment(OnlineAppointment a)
        {
            this.addAppointmentStatus(a);
            this.runUpdate(this.addAppointmentSQL(a));
            return true;
        }

        /// <summary>
        /// REPLACE turns the write into an upsert: a row colliding on a primary or unique key is
        /// removed and the new one inserted, so re-sending an appointment id overwrites it. The
        /// thirteen values follow getColumns("ea_appointments") position by position.
        /// </summary>
        public string addAppointmentSQL(OnlineAppointment a)
        {
            string tablename = "ea_appointments";
            StringBuilder builder = new StringBuilder();
            builder.Append("REPLACE INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
            // book is converted from local time to UTC, while start and end are written as given.
            // The last column, last_updated_datetime, is sent as SQL null through the nullable
            // overload.
            builder.Append("(").Append(a.id).Append(',').Append(validateUTCDateTime(a.book)).Append(',').Append(DataBean.validateDateTime(a.start)).Append(',').Append(DataBean.validateDateTime(a.end)).Append(',').Append(DataBean.validateStr(a.notes)).Append(',').Append(DataBean.validateStrNotNull(a.hash)).Append(',').Append((int)a.status).Append(',').Append(a.providerid).Append(',').Append(a.customerid).Append(',').Append(a.serviceid).Append(',').Append(a.locationid).Append(',').Append(DataBean.validateStrNotNull(a.googleid)).Append(',').Append(validateUTCDateTime((DateTime?)null)).Append(");");
            return builder.ToString();
        }

        /// <summary>
        /// Appends one history row to ea_statuses for the appointment and its customer. Returns
        /// true only when exactly one inserted row is reported.
        /// </summary>
        public bool addAppointmentStatus(OnlineAppointment p)
        {
            // A missing or MinValue stamp is replaced with EasyApptManager.getNow(). If that
            // throws, the stamp stays as it was, and a null then becomes MinValue in
            // convertToCentralTime.
            if (p.last_updated == null || DateTime.MinValue.Equals(p.last_updated))
            {
                try
                {
                    p.last_updated = new DateTime?(EasyApptManager.getNow());
                }
                catch (Exception)
                {
                }
            }
            string tablename = "ea_statuses";
            StringBuilder builder = new StringBuilder();
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
            // The four values match getColumns("ea_statuses"): appointment id, customer id, status
            // as an int, and the change time shifted to central time.
            builder.Append("(").Append(p.id).Append(",").Append(p.customerid).Append(",").Append((int)p.status).Append(",").Append(DataBean.validateDateTime(this.convertToCentralTime(p.last_updated))).Append(");");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Shifts a local wall-clock time to central time. A null input becomes DateTime.MinValue
        /// rather than null.
        /// </summary>
        protected DateTime convertToCentralTime(DateTime? t)
        {
            if (!t.HasValue)
            {
                return DateTime.MinValue;
            }
            // Daylight time is decided from the current clock, not from t, so a past or future t
            // is shifted with today's central offset.
            DateTime now = DateTime.Now;
            // The local offset, in contrast, is taken at the instant t itself.
            TimeSpan localOffset = TimeZone.CurrentTimeZone.GetUtcOffset(t.Value);
            TimeSpan centralOffset = new TimeSpan(-6, 0, 0);
            // Daylight time is taken to run from 02:00 on the second Sunday of March to 02:00 on
            // the second Sunday of November of the current year, as built by the two helpers
            // below. Inside that window central is UTC-5, otherwise UTC-6.
            if (TimeZone.IsDaylightSavingTime(now, new DaylightTime(this.secondSundayOfMarch(now.Year), this.secondSundayOfNovember(now.Year), new TimeSpan(1, 0, 0))))
            {
                centralOffset = new TimeSpan(-5, 0, 0);
            }
            // Adding (central minus local) moves the wall-clock value. Example: on a machine at
            // UTC-5 outside the daylight window, 10:00 becomes 10:00 + (-6h - -5h) = 09:00. On a
            // machine already on central time the difference is zero and t comes back unchanged.
            return t.Value.Add(centralOffset - localOffset);
        }

        /// <summary>
        /// Writes an insurance and its free-text lines. Only the final REPLACE on the insurance row
        /// decides the result.
        /// </summary>
        public bool addInsurance(OnlineInsurance p)
        {
            // Each of the four text fields that is neither null nor empty gets its own row in
            // ea_insurance_fields. Empty ones are skipped, and any failure writing these rows is
            // ignored.
            foreach (string str in new string[] { p.text1, p.text2, p.text3, p.text4 })
            {
                if (!string.IsNullOrEmpty(str))
                {
                    string str2 = "ea_insurance_fields";
                    StringBuilder builder = new StringBuilder();
                    builder.Append("REPLACE INTO `").Append(this.database).Append("`.`").Append(str2).Append("` (").Append(getColumns(str2)).Append(") VALUES ");
                    builder.Append('(').Append(p.insid.ToString()).Append(',').Append(DataBean.validateStrNotNull(str)).Append(')');
                    this.runUpdate(builder.ToString());
                }
            }
            string tablename = "ea_insurances";
            StringBuilder builder2 = new StringBuilder();
            builder2.Append("REPLACE INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES ");
            // Four values for id, active, sortgroup and name, matching
            // getColumns("ea_insurances").
            builder2.Append('(').Append(p.insid.ToString()).Append(',').Append(DataBean.validateBool(p.active)).Append(',').Append(p.sortOrder).Append(',').Append(DataBean.validateStrNotNull(p.Name)).Append(')');
            return (this.runUpdate(builder2.ToString()) == 1);
        }

        /// <summary>
        /// Inserts a location and then rebuilds its provider links from providersIDs.
        /// </summary>
        public bool addLocation(OnlineLocation s)
        {
            string tablename = "ea_locations";
            StringBuilder builder = new StringBuilder();
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
            builder.Append("(").Append(s.id);
            builder.Append(",").Append(DataBean.validateBool(s.active));
            builder.Append(",").Append(s.sortOrder);
            builder.Append(",").Append(DataBean.validateStrNotNull(s.name));
            builder.Append(",").Append(DataBean.validateStrNotNull(s.address));
            builder.Append(",").Append(DataBean.validateStrNotNull(s.phone));
            builder.Append(",").Append(DataBean.validateStrNotNull(s.hours));
            builder.Append(",").Append(DataBean.validateStrNotNull(s.latlong));
            builder.Append(",").Append(DataBean.validateStrNotNull(s.logoURL));
            builder.Append(");");
            // The && chain short-circuits. If the location insert does not report exactly one row,
            // its links are neither cleared nor rewritten. Otherwise the links for this location
            // id are deleted and then re-inserted one by one.
            return ((this.runUpdate(builder.ToString()) == 1) && (this.deleteLocationsProviders(s.id) && this.addLocationsProviders(s)));
        }

        /// <summary>
        /// Upserts one ea_users row with the fourteen columns of getColumns("ea_users"). The role
        /// and language are written as integers.
        /// </summary>
        public bool addPatient(OnlinePerson p)
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("REPLACE INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES ");
            builder.Append('(').Append(p.id).Append(',').Append(DataBean.validateStrNotNull(p.first_name)).Append(',').Append(DataBean.validateStrNotNull(p.last_name)).Append(',').Append(DataBean.validateStrNotNull(p.email)).Append(',').Append(DataBean.validateStrNotNull(p.mobile_number)).Append(',').Append(DataBean.validateStrNotNull(p.phone_number)).Append(',').Append(DataBean.validateStrNotNull(p.address)).Append(',').Append(DataBean.validateStrNotNull(p.city)).Append(',').Append(DataBean.validateStrNotNull(p.state)).Append(',').Append(DataBean.validateStrNotNull(p.zip)).Append(',').Append(DataBean.validateStrNotNull(p.notes)).Append(',').Append((int)p.id_roles).Append(',').Append(DataBean.validateDate(p.birthdate)).Append(',').Append(EasyApptManager.toLanguageInt(p.id_languages)).Append(')');
            // Success is any positive count rather than exactly one, so a REPLACE reported as more
            // than one affected row is still accepted.
            return (this.runUpdate(builder.ToString()) > 0);
        }

        /// <summary>
        /// Inserts one working plan keyed by location, user, service and start date. A null
        /// from_date falls back to default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public bool addPlan(OnlinePlan p)
        {
            string tablename = "ea_plans";
            StringBuilder builder = new StringBuilder();
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
            // The plan object is serialised to JSON by EasyApptManager.obj2json and stored in the
            // working_plan column.
            builder.Append("(").Append(p.locid).Append(",").Append(p.empid).Append(",").Append(p.schedType).Append(",").Append(DataBean.validateDateTime(p.from_date.GetValueOrDefault())).Append(",").Append(DataBean.validateStrNotNull(EasyApptManager.obj2json(p.plan))).Append(");");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Rewrites only working_plan, matching the row on location, user, service and date, with
        /// the same null-date fallback as addPlan. Returns true only when exactly one row is
        /// reported changed.
        /// </summary>
        public bool updatePlan(OnlinePlan p)
        {
            string tablename = "ea_plans";
            StringBuilder builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ")
                .Append("working_plan=").Append(DataBean.validateStrNotNull(EasyApptManager.obj2json(p.plan)))
                .Append(" WHERE ").Append("id_locations=").Append(p.locid)
                .Append(" AND id_users=").Append(p.empid)
                .Append(" AND id_services=").Append(p.schedType)
                .Append(" AND date=").Append(DataBean.validateDateTime(p.from_date.GetValueOrDefault())).Append(";");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Same shape as addPlan, for one dated exception whose days plan is stored as JSON.
        /// </summary>
        public bool addPlanExceptions(OnlinePlanException p)
        {
            string tablename = "ea_plan_exceptions";
            StringBuilder builder = new StringBuilder();
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
            builder.Append("(").Append(p.locid).Append(",").Append(p.empid).Append(",").Append(p.schedType).Append(",").Append(DataBean.validateDateTime(p.date.GetValueOrDefault())).Append(",").Append(DataBean.validateStrNotNull(EasyApptManager.obj2json(p.daysplan))).Append(");");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Replaces days_plan of the exception matched on location, user, service and date. Returns
        /// true only when exactly one row is reported.
        /// </summary>
        public bool updatePlanExceptions(OnlinePlanException p)
        {
            string tablename = "ea_plan_exceptions";
            StringBuilder builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ")
                .Append("days_plan=").Append(DataBean.validateStrNotNull(EasyApptManager.obj2json(p.daysplan)))
                .Append(" WHERE ").Append("id_locations=").Append(p.locid)
                .Append(" AND id_users=").Append(p.empid)
                .Append(" AND id_services=").Append(p.schedType)
                .Append(" AND date=").Append(DataBean.validateDateTime(p.date.GetValueOrDefault())).Append(";");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Writes all service links of one provider in a single multi-row INSERT.
        /// </summary>
        public bool addProviderServices(OnlineProvider o)
        {
            // No exams means nothing to insert, so this returns true without touching the
            // database.
            if (o.providerExams.Count < 1)
            {
                return true;
            }
            string tablename = "ea_services_providers";
            bool flag = true;
            StringBuilder builder2 = new StringBuilder();
            builder2.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
            // Each pair is (provider id, exam id), matching the column order of
            // getColumns("ea_services_providers").
            foreach (int num in o.providerExams)
            {
                builder2.Append("(").Append(o.id);
                builder2.Append(",").Append(num);
                builder2.Append("),");
            }
            // Appending a marker and replacing ",|" swaps the trailing comma for the closing
            // semicolon. Example: provider 12 with exams 3 and 7 produces VALUES(12,3),(12,7);
            builder2 = builder2.Append('|').Replace(",|", ";");
            // True only when the reported row count equals the number of exams, so a partial
            // insert or a -1 from runUpdate counts as failure.
            flag = (this.runUpdate(builder2.ToString()) == o.providerExams.Count);
            return flag;
        }

        /// <summary>
        /// Inserts one ea_services row in getColumns order. The decimal price is passed through
        /// validateStrNotNull as its ToString text.
        /// </summary>
        public bool addService(OnlineApptType s)
        {
            string tablename = "ea_services";
            StringBuilder builder = new StringBuilder();
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
            builder.Append("(").Append(s.id).Append(",").Append(DataBean.validateBool(s.active)).Append(",").Append(s.sortOrder).Append(",").Append(DataBean.validateStrNotNull(s.description)).Append(",").Append(s.duration).Append(",").Append(DataBean.validateStrNotNull(s.price.ToString())).Append(",").Append(DataBean.validateStrNotNull(s.currency)).Append(",").Append(DataBean.validateStrNotNull(s.description)).Append(",").Append(s.id_service_categories).Append(");");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        public bool updateService(OnlineApptType type)
        {
            string update = null;
            // Id 0 marks a service that is not stored yet, so it is inserted instead of updated.
            if (type.id == 0)
            {
                return this.addService(type);
            }
            // Updates every column except id, keyed by id. Here the schema and table names are
            // written without backticks.
            update = "UPDATE " + this.database + ".ea_services set name=" + DataBean.validateStr(type.name)
                + ", duration=" + type.duration.ToString()
                + ", price=" + type.price.ToString()
                + ", currency=" + DataBean.validateStr(type.currency)
                + ", description=" + DataBean.validateStr(type.description)
                + ", id_service_categories=" + type.id_service_categories.ToString()
                + ", active=" + DataBean.validateBool(type.active)
                + ", sortgroup=" + type.sortOrder.ToString()
                + " where id=" + type.id.ToString();
            return (this.runUpdate(update) == 1);
        }

        public bool addSetting(OnlineSetting s)
        {
            // Delegates with the setting's name and value; the setting's own id is not used.
            return this.addSetting(s.name, s.settingVal);
        }

        public bool addSetting(string key, string value)
        {
            // Deleting by name first makes this a replace. The delete result is ignored, and the
            // new row receives whatever id the table assigns.
            this.deleteSetting(key);
            string tablename = "ea_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (`name`, `value`) VALUES ");
            builder.Append("(").Append(DataBean.validateStrNotNull(key)).Append(", ").Append(DataBean.validateStrNotNull(value)).Append(");");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Inserts one link row per provider id, each as (provider, location) to match
        /// getColumns("ea_locations_providers"). An empty list returns true without any statement.
        /// </summary>
        public bool addLocationsProviders(OnlineLocation o)
        {
            string tablename = "ea_locations_providers";
            bool flag = true;
            foreach (int num in o.providersIDs)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
                builder.Append("(").Append(num);
                builder.Append(",").Append(o.id);
                builder.Append(");");
                // flag is tested before runUpdate is called. After the first failed insert, the
                // remaining providers are not written at all and the method returns false.
                flag = flag && (this.runUpdate(builder.ToString()) == 1);
            }
            return flag;
        }

        /// <summary>
        /// Sends every appointment in one bulk load to ea_appointments and returns the loader's
        /// count.
        /// </summary>
        public int batchUpload(List<OnlineAppointment> list)
        {
            List<Dictionary<string, string>> update = new List<Dictionary<string, string>>();
            foreach (OnlineAppointment appointment in list)
            {
                // Each row is a map from column name to text. Values are preformatted strings for
                // the loader, not quoted SQL literals.
                Dictionary<string, string> item = new Dictionary<string, string>();
                item.Add("id", appointment.id.ToString());
                // book is converted to UTC text, while start and end stay as given, the same split
                // as in addAppointmentSQL.
                item.Add("book_datetime", formatUTCDateTime(appointment.book));
                item.Add("start_datetime", formatDateTime(appointment.start));
                item.Add("end_datetime", formatDateTime(appointment.end));
                item.Add("notes", appointment.notes);
                item.Add("hash", appointment.hash);
                item.Add("is_unavailable", ((int)appointment.status).ToString());
                item.Add("id_users_provider", appointment.providerid.ToString());
                item.Add("id_users_customer", appointment.customerid.ToString());
                item.Add("id_services", appointment.serviceid.ToString());
                item.Add("id_locations", appointment.locationid.ToString());
                item.Add("id_google_calendar", appointment.googleid);
                // last_updated_datetime is sent as the text of DateTime.MinValue rather than null.
                item.Add("last_updated_datetime", formatUTCDateTime(DateTime.MinValue));
                update.Add(item);
            }
            try
            {
                DatabaseConnection dbc = null;
                // The loader's return value is passed back unchanged. Its connection reference
                // starts null on every call.
                return normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_appointments", update, this.DBServer, ref dbc);
            }
            catch (NullReferenceException)
            {
                // Recovery: clear the table, write the first appointment through the single-row
                // path, clear the table again and resend the whole list. Every row already in the
                // table is deleted along the way, and list needs at least one item for list[0].
                this.deleteAppointments();
                this.addAppointment(list[0]);
                this.deleteAppointments();
                return this.batchUpload(list);
            }
        }

        /// <summary>
        /// Loads provider-to-service links and then the providers' ea_users rows. ea_user_settings
        /// is written by the overload that takes day counts.
        /// </summary>
        public int batchUpload(List<OnlineProvider> list)
        {
            List<Dictionary<string, string>> providerServices = new List<Dictionary<string, string>>();
            List<OnlinePerson> users = new List<OnlinePerson>();
            foreach (OnlineProvider provider in list)
            {
                // Each provider is also added to the person list, so its ea_users row is loaded
                // after the links.
                users.Add(provider);
                foreach (int i in provider.providerExams)
                {
                    Dictionary<string, string> serviceproviders = new Dictionary<string, string>();
                    serviceproviders.Add("id_users", provider.id.ToString());
                    serviceproviders.Add("id_services", i.ToString());
                    providerServices.Add(serviceproviders);
                }
            }
            try {
                // When no provider has any exam, nothing is loaded, not even the ea_users rows,
                // and 0 is returned.
                if (providerServices.Count > 0) {
                    DatabaseConnection dbc = null;
                    var retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_services_providers", providerServices, this.DBServer, ref dbc);
                    // The overload taking List<OnlinePerson> is chosen by the list's static type.
                    // Its count replaces the link count as the result.
                    retval = this.batchUpload(users);
                    return retval;
                }
                return 0;
            }
            catch (NullReferenceException) { 
                // Recovery uses deleteProviders, which also empties every service link and
                // orphaned settings row, then a single addProvider with zero sync days, before
                // resending.
                this.deleteProviders();
                this.addProvider(list[0], 0, 0);
                this.deleteProviders();
                return this.batchUpload(list);
            }
        }

        /// <summary>
        /// Bulk-loads users of any role into ea_users, keyed by column name.
        /// </summary>
        public int batchUpload(List<OnlinePerson> list)
        {
            List<Dictionary<string, string>> update = new List<Dictionary<string, string>>();
            foreach (OnlinePerson person in list)
            {
                Dictionary<string, string> item = new Dictionary<string, string>();
                item.Add("id", person.id.ToString());
                item.Add("first_name", person.first_name);
                item.Add("last_name", person.last_name);
                item.Add("email", person.email);
                item.Add("mobile_number", person.mobile_number);
                item.Add("phone_number", person.phone_number);
                // A missing birthdate becomes the DateTime.MinValue text through formatDateTime.
                item.Add("birth_datetime", formatDateTime(person.birthdate));
                item.Add("address", person.address);
                item.Add("city", person.city);
                item.Add("state", person.state);
                item.Add("zip_code", person.zip);
                item.Add("notes", person.notes);
                // Language and role are sent as their integer codes, the same encoding addPatient
                // uses.
                item.Add("id_languages", EasyApptManager.toLanguageInt(person.id_languages).ToString());
                item.Add("id_roles", ((int)person.id_roles).ToString());
                update.Add(item);
            }
            try
            {
                DatabaseConnection dbc = null;
                return normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_users", update, this.DBServer, ref dbc);
            }
            catch (NullReferenceException)
            {
                // Recovery deletes only role-3 users and the settings rows left without a user,
                // writes the first person through addPatient, deletes again and resends.
                this.deletePatients();
                this.addPatient(list[0]);
                this.deletePatients();
                return this.batchUpload(list);
            }
        }

        public int batchUpload(List<OnlineInsurance> list)  
        {
            // The outer try turns any failure, including one raised from the recovery path below,
            // into a logged -1.
            try
            {
                List<Dictionary<string, string>> update = new List<Dictionary<string, string>>();
                List<Dictionary<string, string>> fields = new List<Dictionary<string, string>>();
                foreach (OnlineInsurance insurance in list)
                {
                    Dictionary<string, string> values = new Dictionary<string, string>();
                    values.Add("id", insurance.insid.ToString());
                    values.Add("active", DataBean.validateBool(insurance.active));
                    values.Add("sortgroup", insurance.sortOrder.ToString());
                    values.Add("name", insurance.Name);
                    values.Add("type", insurance.type.ToString());
                    update.Add(values);
                    // Same rule as addInsurance: only non-empty text fields become
                    // ea_insurance_fields rows, each tagged with the insurance id.
                    foreach (string str in new String[]{insurance.text1,insurance.text2,insurance.text3,insurance.text4})
                    {
                        if (!String.IsNullOrEmpty(str))
                        {
                            Dictionary<string, string> subvalues = new Dictionary<string, string>();
                            subvalues.Add("id_insurances", insurance.insid.ToString());
                            subvalues.Add("field", str);
                            fields.Add(subvalues);
                        }
                    }
                }

                try
                {
                    DatabaseConnection dbc = null;
                    // Field rows are loaded before insurance rows. Only the second count is
                    // returned.
                    int retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_insurance_fields", fields, this.DBServer, ref dbc);
                    retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_insurances", update, this.DBServer, ref dbc);
                    return retval;
                }
                catch (NullReferenceException nre)
                {
                    // Recovery empties both insurance tables, writes the first insurance singly,
                    // empties them again and resends the whole list.
                    Logger.WriteError(nre);
                    this.deleteInsurances();
                    this.addInsurance(list[0]);
                    this.deleteInsurances();
                    return this.batchUpload(list);
                }
            }
            catch (Exception x)
            {
                Logger.WriteError(x);
            }
            return -1;
        }

        /// <summary>
        /// Bulk-loads one ea_user_settings row per provider, applying the same sync window to all
        /// of them.
        /// </summary>
        public int batchUpload(List<OnlineProvider> list, int past_days, int future_days)
        {
            List<Dictionary<string, string>> update = new List<Dictionary<string, string>>();
            foreach (OnlineProvider op in list)
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                values.Add("id_users", op.id.ToString());
                values.Add("active", DataBean.validateBool(op.providerActive));
                values.Add("sortgroup", op.sortOrder.ToString());
                values.Add("interval", op.schedInterval.ToString());
                values.Add("username", DataBean.validateStrNotNull(op.username));
                // The stored password is EasyApptManager.sha256 of the password with the salt, and
                // the salt is stored beside it.
                values.Add("password", DataBean.validateStrNotNull(EasyApptManager.sha256(op.password, op.salt)));
                values.Add("salt", DataBean.validateStrNotNull(op.salt));
                values.Add("notifications", DataBean.validateBool(op.notify));
                values.Add("google_sync", DataBean.validateBool(op.googleSync));
                values.Add("google_token", DataBean.validateStrNotNull(op.googleToken));
                values.Add("google_calendar", DataBean.validateStrNotNull(op.googleCal));
                // The past and future day counts come from the arguments, not from each provider,
                // so every provider in the list gets the same window.
                values.Add("sync_past_days", past_days.ToString());
                values.Add("sync_future_days", future_days.ToString());
                values.Add("img_url", DataBean.validateStrNotNull(op.providerImageURL));
                values.Add("description", DataBean.validateStrNotNull(op.providerDescription));
                update.Add(values);
            }
            try
            {
                DatabaseConnection dbc = null;
                return normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_user_settings", update, this.DBServer, ref dbc);
            }
            catch (NullReferenceException)
            {
                // Recovery removes every provider, then writes the first provider in full through
                // addProvider, removes them again and resends with the same day counts.
                this.deleteProviders();
                this.addProvider(list[0], 0, 0);
                this.deleteProviders();
                return this.batchUpload(list, past_days, future_days);
            }
        }

        /// <summary>
        /// Bulk-loads working plans, serialising each plan to JSON. A null from_date becomes the
        /// DateTime.MinValue text.
        /// </summary>
        public int batchUpload(List<OnlinePlan> list)
        {
            List<Dictionary<string, string>> update = new List<Dictionary<string, string>>();
            foreach (OnlinePlan plan in list)
            {
                Dictionary<string, string> item = new Dictionary<string, string>();
                item.Add("id_users", plan.empid.ToString());
                item.Add("id_locations", plan.locid.ToString());
                item.Add("id_services", plan.schedType.ToString());
                item.Add("date", formatDateTime(plan.from_date));
                item.Add("working_plan", EasyApptManager.obj2json(plan.plan));
                update.Add(item);
            }
            try
            {
                DatabaseConnection dbc = null;
                return normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_plans", update, this.DBServer, ref dbc);
            }
            catch (NullReferenceException)
            {
                // Recovery empties ea_plans, writes the first plan singly, empties it again and
                // resends.
                this.deletePlans();
                this.addPlan(list[0]);
                this.deletePlans();
                return this.batchUpload(list);
            }
        }

        /// <summary>
        /// Same flow as the plan upload, for dated plan exceptions stored in ea_plan_exceptions.
        /// </summary>
        public int batchUpload(List<OnlinePlanException> list)
        {
            List<Dictionary<string, string>> update = new List<Dictionary<string, string>>();
            foreach (OnlinePlanException plan in list)
            {
                Dictionary<string, string> item = new Dictionary<string, string>();
                item.Add("id_users", plan.empid.ToString());
                item.Add("id_locations", plan.locid.ToString());
                item.Add("id_services", plan.schedType.ToString());
                item.Add("date", formatDateTime(plan.date));
                item.Add("days_plan", EasyApptManager.obj2json(plan.daysplan));
                update.Add(item);
            }
            try
            {
                DatabaseConnection dbc = null;
                return normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_plan_exceptions", update, this.DBServer, ref dbc);
            }
            catch (NullReferenceException)
            {
                this.deletePlanExceptions();
                this.addPlanExceptions(list[0]);
                this.deletePlanExceptions();
                return this.batchUpload(list);
            }
        }

        /// <summary>
        /// Uploads locations and their provider links, and rewrites the locally stored location
        /// list under the configuration semaphore.
        /// </summary>
        public int batchUpload(List<OnlineLocation> list)
        {
            List<string> currentLocs = new List<string>();
            List<Dictionary<string, string>> locValues = new List<Dictionary<string, string>>();
            List<Dictionary<string, string>> lpValues = new List<Dictionary<string, string>>();
            try
            {
                // The result of WaitOne is not checked, so after the 20-second timeout the body
                // runs anyway. The Release in finally may then meet a full semaphore, and that
                // exception is swallowed.
                changingConfiguration.WaitOne(configurationTimeout);
                // The stored list holds one XML fragment per location. Its providers element
                // carries a JSON array of provider ids.
                currentLocs = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.LocationList);
                List<string> newLocs = new List<string>();
                foreach (OnlineLocation loc in list)
                {
                    string provs = string.Empty;
                    // Provider ids come from the stored entry with the same id, not from
                    // loc.providersIDs. A location without a stored entry gets an empty providers
                    // value.
                    foreach (string temploc in currentLocs)
                    {
                        if (loc.id == CNIcomponent.getIntFromXML(temploc, "id"))
                        {
                            provs = CNIcomponent.getStrFromXML(temploc, "providers");
                            break;
                        }
                    }
                    
                    Dictionary<string, string> values = new Dictionary<string, string>();
                    values.Add("id", loc.id.ToString());
                    values.Add("active", DataBean.validateBool(loc.active));
                    values.Add("sortgroup", loc.sortOrder.ToString());
                    values.Add("name", loc.name);
                    values.Add("address", loc.address);
                    values.Add("phone", loc.phone);
                    values.Add("hours", loc.hours);
                    values.Add("latlong", loc.latlong);
                    values.Add("logo", loc.logoURL);
                    locValues.Add(values);
                    // Rebuilds the stored entry from the uploaded fields, carrying over the old
                    // providers text so the links survive the rewrite.
                    newLocs.Add(BRIBERO.Utilities.makexml(loc.id.ToString(), "id") + BRIBERO.Utilities.makexml(loc.active, "active") + BRIBERO.Utilities.makexml(loc.sortOrder.ToString(), "sort") + BRIBERO.Utilities.makexml(loc.name, "T1") + BRIBERO.Utilities.makexml(loc.address, "T2") + BRIBERO.Utilities.makexml(loc.phone, "T3") + BRIBERO.Utilities.makexml(loc.hours, "T4") + BRIBERO.Utilities.makexml(loc.latlong, "T5") + BRIBERO.Utilities.makexml(loc.logoURL, "T6") + BRIBERO.Utilities.makexml(provs, "providers"));

                    // The providers JSON is parsed as a list of ints, and each id becomes one link
                    // row. Example: providers [4,9] for location 2 gives rows (2,4) and (2,9).
                    if (!string.IsNullOrEmpty(provs)) { 
                        List<int> providers = EasyApptManager.json2obj<List<int>>(provs);
                        foreach (int provid in providers)
                        {
                            Dictionary<string, string> lpvalues = new Dictionary<string, string>();
                            lpvalues.Add("id_locations", loc.id.ToString());
                            lpvalues.Add("id_users", provid.ToString());
                            lpValues.Add(lpvalues);
                        }
                    }
                }
                // The saved list contains only the uploaded locations, so stored entries for
                // locations missing from list are dropped.
                EasyApptSettings.setValue(EasyApptSettings.Settings.LocationList, newLocs, true);
            }
            catch (Exception ex2)
            {
                // A failure here is shown to the user. The bulk load below still runs with
                // whatever rows were collected before the failure.
                Logger.MessageBoxShow(ex2);
            }
            finally
            {
                try
                {
                    changingConfiguration.Release();
                }
                catch (SemaphoreFullException)
                {
                }
            }
            try
            {
                DatabaseConnection dbc = null;
                // Links are loaded before locations. Only the location count is returned.
                int retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_locations_providers", lpValues, this.DBServer, ref dbc);
                retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_locations", locValues, this.DBServer, ref dbc);
                return retval;
            }
            catch (NullReferenceException)
            {
                // Recovery clears both tables, writes the first location's links and row singly,
                // clears both again and resends. addLocation also relinks that location by itself.
                this.deleteLocationsProviders();
                this.deleteLocations();
                this.addLocationsProviders(list[0]);
                this.addLocation(list[0]);
                this.deleteLocationsProviders();
                this.deleteLocations();
                return this.batchUpload(list);
            }
        }

        /// <summary>
        /// Loads services and their weekly time slots into ea_service_slots and ea_services.
        /// </summary>
        public int batchUpload(List<OnlineApptType> list)
        {
            List<Dictionary<string, string>> update = new List<Dictionary<string, string>>();
            List<Dictionary<string, string>> slots = new List<Dictionary<string, string>>();
            foreach (OnlineApptType t in list)
            {
                Dictionary<string, string> values = new Dictionary<string, string>();
                values.Add("id", t.id.ToString());
                values.Add("active", DataBean.validateBool(t.active));
                values.Add("sortgroup", t.sortOrder.ToString());
                values.Add("name", t.name);
                values.Add("currency", t.currency);
                values.Add("duration", t.duration.ToString());
                values.Add("description", t.description);
                values.Add("price", t.price.ToString());
                values.Add("id_service_categories", t.id_service_categories.ToString());
                // The index ii into weeklyTimeSlots is stored as the week number, starting at 0.
                for (int ii = 0; ii < t.weeklyTimeSlots.Count; ii++)
                {
                    foreach (OnlineApptTypePlanDay day in t.weeklyTimeSlots[ii].days)
                    {
                        int daynum = -1;
                        // Day names map to 0 for Sun through 6 for Sat. The switch is
                        // case-sensitive, so any other text is stored as -1.
                        switch (day.day)
                        {
                            case "Sun": { daynum = 0; break; }
                            case "Mon": { daynum = 1; break; }
                            case "Tue": { daynum = 2; break; }
                            case "Wed": { daynum = 3; break; }
                            case "Thu": { daynum = 4; break; }
                            case "Fri": { daynum = 5; break; }
                            case "Sat": { daynum = 6; break; }
                            default: { daynum = -1; break; }
                        }
                        // Each slot string becomes its own row. Example: week 0 with Mon slots
                        // 09:00 and 09:30 yields (id, 0, 1, 09:00) and (id, 0, 1, 09:30).
                        foreach (string slot in day.slots)
                        {
                            Dictionary<string, string> subvalues = new Dictionary<string, string>();
                            subvalues.Add("id_services", t.id.ToString());
                            subvalues.Add("week", ii.ToString());
                            subvalues.Add("day", daynum.ToString());
                            subvalues.Add("timeslot", slot);
                            slots.Add(subvalues);
                        }
                    }
                }
                update.Add(values);
            }
            try
            {
                DatabaseConnection dbc = null;
                // Slots are loaded before services. Only the services count is returned.
                int retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_service_slots", slots, this.DBServer, ref dbc);
                retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).runLoadBulk("ea_services", update, this.DBServer, ref dbc);
                return retval;
            }
            catch (NullReferenceException x)
            {
                // Recovery empties slots and services through deleteServices, writes the first
                // service singly, empties them again and resends.
                Logger.WriteError(x);
                this.deleteServices();
                this.addService(list[0]);
                this.deleteServices();
                return this.batchUpload(list);
            }
            catch (Exception x)
            {  
                // Any other failure is shown to the user, and the method ends in -1.
                Logger.MessageBoxShow(x);
            }
            return -1;
        }

        /// <summary>
        /// Creates a provider in three stages: the ea_users row, the service links, then the
        /// ea_user_settings row. Each stage runs only if the previous one succeeded.
        /// </summary>
        public bool addProvider(OnlineProvider op, int past_days, int future_days)
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES ");
            // Values follow the position order of getColumns("ea_users").
            builder.Append('(').Append(op.id).Append(',')
                .Append(DataBean.validateStrNotNull(op.first_name)).Append(',')
                .Append(DataBean.validateStrNotNull(op.last_name)).Append(',')
                .Append(DataBean.validateStrNotNull(op.email)).Append(',')
                .Append(DataBean.validateStrNotNull(op.email)).Append(',')
                .Append(DataBean.validateStrNotNull(op.phone_number)).Append(',')
                .Append(DataBean.validateStrNotNull(op.address)).Append(',')
                .Append(DataBean.validateStrNotNull(op.city)).Append(',')
                .Append(DataBean.validateStrNotNull(op.state)).Append(',')
                .Append(DataBean.validateStrNotNull(op.zip)).Append(',')
                .Append(DataBean.validateStrNotNull(op.zip)).Append(',')
                .Append((int)op.id_roles).Append(',')
                .Append(DataBean.validateDate(op.birthdate)).Append(',')
                .Append(EasyApptManager.toLanguageInt(op.id_languages)).Append(')');
            // A user insert that does not report exactly one row is logged with its full SQL. The
            // method then stops before service links or settings are touched.
            if (this.runUpdate(builder.ToString()) != 1)
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, "error addProvider: " + builder.ToString());
                return false;
            }
            // Existing service links for this id are cleared before the new ones are inserted.
            // deleteProviderServices(int) returns true whatever the delete did.
            if (!this.deleteProviderServices(op.id))
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, "error deleteProviderServices");
                return false;
            }
            if (!this.addProviderServices(op))
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, "error addProviderServices");
                return false;
            }
            tablename = "ea_user_settings";
            builder = new StringBuilder();
            // Fifteen values in the order of getColumns("ea_user_settings"), with the password
            // hashed with its salt.
            builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename).Replace(",`id_languages`", "")).Append(") VALUES ");
            builder.Append('(').Append(op.id).Append(',')
                .Append(DataBean.validateBool(op.providerActive)).Append(',')
                .Append(op.sortOrder).Append(',')
                .Append(op.schedInterval).Append(',')
                .Append(DataBean.validateStrNotNull(op.username)).Append(',')
                .Append(DataBean.validateStrNotNull(EasyApptManager.sha256(op.password, op.salt))).Append(',')
                .Append(DataBean.validateStrNotNull(op.salt)).Append(',')
                .Append(DataBean.validateBool(op.notify)).Append(',')
                .Append(DataBean.validateBool(op.googleSync)).Append(',')
                .Append(DataBean.validateStrNotNull(op.googleToken)).Append(',')
                .Append(DataBean.validateStrNotNull(op.googleCal)).Append(',')
                .Append(past_days).Append(',')
                .Append(future_days).Append(',')
                .Append(DataBean.validateStrNotNull(op.providerImageURL)).Append(',')
                .Append(DataBean.validateStrNotNull(op.providerDescription)).Append(')');
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Lists every user with role 2 together with its settings row.
        /// </summary>
        public OnlineProvider[] getProviders()
        {
            string tablename1 = "ea_users";
            string tablename2 = "ea_user_settings";
            StringBuilder builder = new StringBuilder();
            // Selects the fourteen ea_users columns followed by the fifteen ea_user_settings
            // columns. The static getProviders reads user fields at positions 0 to 13 and settings
            // at 14 to 28.
            builder.Append("SELECT ").Append(getColumns(tablename1)).Append(",").Append(getColumns(tablename2)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename1).Append("` ").Append("INNER JOIN `").Append(this.database).Append("`.`").Append(tablename2).Append("` ").Append("ON ").Append(tablename1).Append(".id = ").Append(tablename2).Append(".id_users ");
            // Only role 2 is selected. A user without a settings row is dropped by the inner join.
            builder.Append("WHERE ea_users.id_roles = ").Append(2);
            DatabaseReader dr = this.runQuery(builder.ToString());
            OnlineProvider[] retval = EasyApptBean.getProviders(dr);
            return retval;
        }

        /// <summary>
        /// Same join with no role filter. Returns the first row for the id, or null when there is
        /// none.
        /// </summary>
        public OnlineProvider getProvider(int id)
        {
            string tablename1 = "ea_users";
            string tablename2 = "ea_user_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename1)).Append(",").Append(getColumns(tablename2)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename1).Append("` ").Append("INNER JOIN `").Append(this.database).Append("`.`").Append(tablename2).Append("` ").Append("ON ").Append(tablename1).Append(".id = ").Append(tablename2).Append(".id_users ");
            builder.Append("where ea_users.id = ").Append(id);
            DatabaseReader dr = this.runQuery(builder.ToString());
            OnlineProvider[] retval = EasyApptBean.getProviders(dr);
            if (retval.Length > 0)
            {
                return retval[0];
            }
            return null;
        }

        /// <summary>
        /// Reads every appointment. A null reader from runQuery gives an empty list.
        /// </summary>
        public List<OnlineAppointment> getAppointments()
        {
            string tablename = "ea_appointments";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("`;");
            DatabaseReader dr = this.runQuery(builder.ToString());
            List<OnlineAppointment> retval = getAppointments(dr);
            return retval;
        }

        /// <summary>
        /// Returns the first row with the id, or null when no row matches.
        /// </summary>
        public OnlineAppointment getAppointment(int schedid)
        {
            string tablename = "ea_appointments";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            builder.Append("WHERE ").Append("id=").Append(schedid);
            builder.Append(";");
            DatabaseReader dr = this.runQuery(builder.ToString());
            List<OnlineAppointment> retval = getAppointments(dr);
            if (retval.Count > 0)
            {
                return retval[0];
            }
            return null;
        }

        /// <summary>
        /// Collects appointments updated after since, plus every appointment in the high id range,
        /// without duplicates.
        /// </summary>
        public List<OnlineAppointment> getAppointmentChanges(DateTime? since)
        {
            List<OnlineAppointment> retval = new List<OnlineAppointment>();
            //gets any changes
            string tablename = "ea_appointments";
            StringBuilder builder = new StringBuilder();
            // since.Value is read outside the try, so a null since throws
            // InvalidOperationException before any query runs. since is converted to UTC for
            // comparison with the stored stamps.
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("`")
                .Append(" WHERE last_updated_datetime > ").Append(validateUTCDateTime(since.Value)).Append(";");
            List<OnlineAppointment> changes = new List<OnlineAppointment>();
            try
            {
                DatabaseReader dr1 = this.runQuery(builder.ToString());
                changes = getAppointments(dr1);
            }
            catch (ApplicationException ae)
            {
                // This is the message runQuery wraps connection failures in. The warning box
                // appears once per process; later failures are only logged.
                if (ae.Message.Equals("Error: Unable to connect to remote scheduling system"))
                {
                    Logger.WriteError(ae, "During getAppointmentChanges");
                    if (!EasyApptBean.messageShown)
                    {
                        MessageBox.Show("The Online Scheduler appears to be unavailable.  Continued attempts to connect will be made.  Please check your internet connection to make sure it is working.", "Error connecting to Online Scheduler");
                    }
                    EasyApptBean.messageShown = true;
                }
                else
                {
                    // DBRemovedMsg arrives from runQuery the first time the database is found
                    // missing.
                    if (DBRemovedMsg.Equals(ae.Message))
                    {
                        Logger.MessageBoxShow(DBRemovedMsg);
                    }
                    else
                    {
                        Logger.MessageBoxShow(ae.Message, ae);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.MessageBoxShow(e);
            }
            // Any failure above leaves changes empty, and processing continues with the second
            // query.
            if (IniSettings.GetIniValue<Boolean>(IniSettings.Settings.DatabaseLogging))
            {   
                Logger.Write("Returned: " + changes.Count.ToString() + " Appointment changes");
            }
            retval.AddRange(changes);

            //gets anything new
            builder = new StringBuilder();
            // Second query: every appointment whose id is at or above AppointmentIncrementStart,
            // whatever its update time. It is outside the try, so its errors reach the caller.
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("`")
                .Append(" WHERE id >= ").Append(AppointmentIncrementStart).Append(";");
            DatabaseReader dr = this.runQuery(builder.ToString());
            List<OnlineAppointment> appts = getAppointments(dr);
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.DatabaseLogging))
            {
                Logger.Write("Returned: " + appts.Count.ToString() + " NEW Appointments");
            }
            // An appointment already in changes is not added a second time. Example: changes {120,
            // 90000005} and new {90000005, 90000007} give 120, 90000005, 90000007.
            foreach (OnlineAppointment appt in appts)
            {
                Boolean save = false;
                foreach (OnlineAppointment change in changes)
                {
                    if (change.id.Equals(appt.id))
                    {
                        save = true;
                    }
                }
                if (!save)
                {
                    retval.Add(appt);
                }
            }
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.DatabaseLogging))
            {
                Logger.Write("Retval: " + retval.Count.ToString() + " Appointments");
            }
            return retval;
        }

        /// <summary>
        /// Rewrites an appointment and records a status row for the change.
        /// </summary>
        public bool updateAppointment(OnlineAppointment a)
        {
            try
            {
                // The stamp is always refreshed. If getNow fails, the old stamp stays, and
                // addAppointmentStatus fills it only when it is missing or MinValue.
                a.last_updated = new DateTime?(EasyApptManager.getNow());
            }
            catch (Exception)
            {
            }
            string tablename = "ea_appointments";
            StringBuilder builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ");
            // Sets every column except last_updated_datetime. book goes through UTC conversion,
            // while start and end are written as given.
            builder.Append(" `id`=").Append(a.id).Append(", `book_datetime`=").Append(validateUTCDateTime(a.book))
                .Append(", `start_datetime`=").Append(DataBean.validateDateTime(a.start) )
                .Append(", `end_datetime`=").Append(DataBean.validateDateTime(a.end))
                .Append(", `notes`=").Append(DataBean.validateStr(a.notes))
                .Append(", `hash`=").Append(DataBean.validateStrNotNull(a.hash))
                .Append(", `is_unavailable`=").Append((int)a.status)
                .Append(", `id_users_provider`=").Append(a.providerid)
                .Append(", `id_users_customer`=").Append(a.customerid)
                .Append(", `id_services`=").Append(a.serviceid)
                .Append(", `id_locations`=").Append(a.locationid)
                .Append(", `id_google_calendar`=").Append(DataBean.validateStrNotNull(a.googleid));
            builder.Append(" WHERE id = ").Append(a.id).Append(";");
            // The status row is written before the update, and its result is ignored. Only the
            // appointment update decides the return value.
            this.addAppointmentStatus(a);
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Id 0 inserts a new row; any other id updates the row with that id. Either way the
        /// provider links are rebuilt afterwards, as in addLocation.
        /// </summary>
        public bool updateLocation(OnlineLocation s)
        {
            string tablename = "ea_locations";
            StringBuilder builder = new StringBuilder();
            if (s.id == 0)
            { 
                builder.Append("INSERT INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES");
                builder.Append("(").Append(s.id);
                builder.Append(",").Append(DataBean.validateBool(s.active));
                builder.Append(",").Append(s.sortOrder);
                builder.Append(",").Append(DataBean.validateStrNotNull(s.name));
                builder.Append(",").Append(DataBean.validateStrNotNull(s.address));
                builder.Append(",").Append(DataBean.validateStrNotNull(s.phone));
                builder.Append(",").Append(DataBean.validateStrNotNull(s.hours));
                builder.Append(",").Append(DataBean.validateStrNotNull(s.latlong));
                builder.Append(",").Append(DataBean.validateStrNotNull(s.logoURL));
                builder.Append(");");
            }
            else
            {

                builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ");
                builder.Append("active=").Append(DataBean.validateBool(s.active))
                    .Append(", sortgroup=").Append(s.sortOrder)
                    .Append(", name=").Append(DataBean.validateStrNotNull(s.name))
                    .Append(", address=").Append(DataBean.validateStrNotNull(s.address))
                    .Append(", phone=").Append(DataBean.validateStrNotNull(s.phone))
                    .Append(", hours=").Append(DataBean.validateStrNotNull(s.hours))
                    .Append(", latlong=").Append(DataBean.validateStrNotNull(s.latlong))
                    .Append(", logo=").Append(DataBean.validateStrNotNull(s.logoURL))
                    .Append(" WHERE id=").Append(s.id).Append(";");
            }
            // The links are touched only when the first statement reports exactly one row.
            return ((this.runUpdate(builder.ToString()) == 1) && (this.deleteLocationsProviders(s.id) && this.addLocationsProviders(s)));
        }

        /// <summary>
        /// Overwrites the contact fields, notes, birthdate and language of one user. id_roles is
        /// left as stored. Returns true only when exactly one row is reported.
        /// </summary>
        public bool updatePatient(OnlinePerson s)
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ");
            builder.Append(" `id`=").Append(s.id)
                .Append(", `first_name`=").Append(DataBean.validateStrNotNull(s.first_name))
                .Append(", `last_name`=").Append(DataBean.validateStrNotNull(s.last_name))
                .Append(", `email`=").Append(DataBean.validateStrNotNull(s.email))
                .Append(", `mobile_number`=").Append(DataBean.validateStrNotNull(s.mobile_number))
                .Append(", `phone_number`=").Append(DataBean.validateStrNotNull(s.phone_number))
                .Append(", `address`=").Append(DataBean.validateStrNotNull(s.address))
                .Append(", `city`=").Append(DataBean.validateStrNotNull(s.city))
                .Append(", `state`=").Append(DataBean.validateStrNotNull(s.state))
                .Append(", `zip_code`=").Append(DataBean.validateStrNotNull(s.zip))
                .Append(", `notes`=").Append(DataBean.validateStrNotNull(s.notes))
                .Append(", `birth_datetime`=").Append(DataBean.validateDate(s.birthdate))
                .Append(", `id_languages`=").Append(EasyApptManager.toLanguageInt(s.id_languages));
            builder.Append(" WHERE `id` = ").Append(s.id).Append(";");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Upserts the user row, replaces the service links, then upserts the settings row.
        /// </summary>
        public bool updateProvider(OnlineProvider oprov, int past_days, int future_days)
        {
            bool retval = true;
            // The ea_users row goes through addPatient's REPLACE, so a provider row that does not
            // exist is created.
            retval = this.addPatient(oprov);
            retval = retval && this.deleteProviderServices(oprov.id);
            retval = retval && this.addProviderServices(oprov);
            // A failure in the user row or the service links stops the method before the settings
            // row is written.
            if (!retval)
            {
                return retval;
            }
            string tablename = "ea_user_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("REPLACE INTO `").Append(this.database).Append("`.`").Append(tablename).Append("` (").Append(getColumns(tablename)).Append(") VALUES ");
            builder.Append('(').Append(oprov.id).Append(',')
                .Append(DataBean.validateBool(oprov.providerActive)).Append(',')
                .Append(oprov.sortOrder).Append(',')
                .Append(oprov.schedInterval).Append(',')
                .Append(DataBean.validateStrNotNull(oprov.username)).Append(',')
                .Append(DataBean.validateStrNotNull(EasyApptManager.sha256(oprov.password, oprov.salt))).Append(',')
                .Append(DataBean.validateStrNotNull(oprov.salt)).Append(',')
                .Append(DataBean.validateBool(oprov.notify)).Append(',')
                .Append(DataBean.validateBool(oprov.googleSync)).Append(',')
                .Append(DataBean.validateStrNotNull(oprov.googleToken)).Append(',')
                .Append(DataBean.validateStrNotNull(oprov.googleCal)).Append(',')
                .Append(past_days).Append(',')
                .Append(future_days).Append(',')
                .Append(DataBean.validateStrNotNull(oprov.providerImageURL)).Append(',')
                .Append(DataBean.validateStrNotNull(oprov.providerDescription)).Append(");");
            // REPLACE of the settings row; any positive count counts as success.
            return (this.runUpdate(builder.ToString()) > 0);
        }

        /// <summary>
        /// Keeps a cached setting list and the ea_settings table in step for one name.
        /// </summary>
        public bool updateSetting(List<OnlineSetting> onlines, string name, string validatedValue)
        {
            // Looks the name up in the caller's list. The list is changed in place, so the caller
            // sees the new value.
            foreach (OnlineSetting os in onlines)
            {
                if (os.name.Equals(name))
                {
                    // An unchanged value returns true without any database call.
                    if (!os.settingVal.Equals(validatedValue))
                    {
                        os.settingVal = validatedValue;
                        return this.updateSetting(name, validatedValue);
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            // A name not in the list is appended with the current list count as its id, then
            // written through addSetting, which first deletes any row with that name.
            onlines.Add(new OnlineSetting(onlines.Count, name, validatedValue));
            return this.addSetting(name, validatedValue);
        }

        /// <summary>
        /// Updates the value by name. Returns true only when exactly one row is reported changed.
        /// </summary>
        protected bool updateSetting(string name, string validatedValue)
        {
            string tablename = "ea_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET `value`=").Append(DataBean.validateStrNotNull(validatedValue))
                .Append(" where `name` = ").Append(DataBean.validateStrNotNull(name)).Append(";");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        public bool resetSettings(List<OnlineSetting> onlines, OnlineProviderSchedule defaultSchedule, string advance_timeout, string companyName, string companyEmail, string companyURL)
        {
            // Performs exactly the same writes as updateSettings.
            return this.updateSettings(onlines, defaultSchedule, advance_timeout, companyName, companyEmail, companyURL);
        }

        public bool updateSettings(List<OnlineSetting> onlines, OnlineProviderSchedule defaultSchedule, string advance_timeout, string companyName, string companyEmail, string companyURL)
        {
            //just catches the first error and error's out
            return (this.updateSetting(onlines, "company_working_plan", EasyApptManager.obj2json(defaultSchedule))
                && this.updateSetting(onlines, "book_advance_timeout", advance_timeout)
                && this.updateSetting(onlines, "company_name", companyName)
                && this.updateSetting(onlines, "company_email", companyEmail)
                && this.updateSetting(onlines, "company_link", companyURL));
        }

        /// <summary>
        /// Turns an appointment result into objects and always closes the reader before returning.
        /// </summary>
        public static List<OnlineAppointment> getAppointments(DatabaseReader dr)
        {
            List<OnlineAppointment> retval = new List<OnlineAppointment>();
            if (dr == null)
            {
                return retval;
            }
            // An empty result closes the reader here, because the finally below is only reached
            // from the loop.
            if (!dr.Read())
            {
                dr.Close();
                return retval;
            }
            try
            {
                do
                {
                    // Rows with a null id are skipped rather than failing the whole read.
                    if (!dr.IsDBNull(0, null))
                    {
                        OnlineAppointment OnlineAppt = new OnlineAppointment();
                        // Positions 0 to 12 follow getColumns("ea_appointments"), so any query
                        // feeding this method must select those columns in that order.
                        OnlineAppt.id = dr.GetInt32(0, null);
                        try
                        {
                            // book and last_updated are stored in UTC and shifted to local time by
                            // getUTCDate. A failure there is rethrown with the field named in the
                            // message.
                            OnlineAppt.book = getUTCDate(dr, 1);
                        }
                        catch (Exception x)
                        {
                            throw new ApplicationException("Error EasyApptBean.getUTCDate(...book...)", x);
                        }
                        // start and end are taken as stored, with no time-zone shift, matching how
                        // they are written.
                        OnlineAppt.start = getDate(dr, 2);
                        OnlineAppt.end = getDate(dr, 3);
                        OnlineAppt.notes = getString(dr, 4);
                        OnlineAppt.hash = getString(dr, 5);
                        OnlineAppt.status = (OnlineAppointment.Status)dr.GetInt32(6, null);
                        OnlineAppt.providerid = dr.GetInt32(7, null);
                        OnlineAppt.customerid = dr.GetInt32(8, null);
                        OnlineAppt.serviceid = dr.GetInt32(9, null);
                        OnlineAppt.locationid = dr.GetInt32(10, null);
                        OnlineAppt.googleid = getString(dr, 11);
                        try
                        {
                            OnlineAppt.last_updated = getUTCDate(dr, 12);
                        }
                        catch (Exception x)
                        {
                            throw new ApplicationException("Error EasyApptBean.getUTCDate(...last_updated...)", x);
                        }
                        retval.Add(OnlineAppt);
                    }
                }
                while (dr.Read());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                dr.Close();
            }
            return retval;
        }

        /// <summary>
        /// Positions follow getColumns("ea_services"). A null reader or an empty result gives an
        /// empty array.
        /// </summary>
        public static OnlineApptType[] getServices(DatabaseReader dr)
        {
            if (dr != null && dr.Read())
            {
                List<OnlineApptType> retval = new List<OnlineApptType>();
                do
                {
                    OnlineApptType OnlineServ = new OnlineApptType();
                    int col = 0;
                    OnlineServ.id = dr.GetInt32(col++, null);
                    OnlineServ.active = dr.GetBoolean(col++, null);
                    OnlineServ.sortOrder = dr.GetInt32(col++, null);
                    OnlineServ.name = dr.GetString(col++, null);
                    OnlineServ.duration = dr.GetInt32(col++, null);
                    OnlineServ.price = dr.GetDecimal(col++, null);
                    OnlineServ.currency = dr.GetString(col++, null);
                    OnlineServ.description = dr.GetString(col++, null);
                    OnlineServ.id_service_categories = dr.GetInt32(col++, null);
                    retval.Add(OnlineServ);
                }
                while (dr.Read());
                dr.Close();
                return retval.ToArray();
            }
            // Closes the reader on the empty path; the filled path closes it at the end of the
            // loop.
            DatabaseReader.close(dr);
            return new OnlineApptType[0];
        }

        public OnlineApptType[] getServices()
        {
            string tablename = "ea_services";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            DatabaseReader dr = this.runQuery(builder.ToString());
            OnlineApptType[] retval = EasyApptBean.getServices(dr);
            return retval;
        }

        public OnlineApptType getService(int id)
        {
            string tablename = "ea_services";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ").Append("where id = ").Append(id);
            DatabaseReader dr = this.runQuery(builder.ToString());
            OnlineApptType[] retval = EasyApptBean.getServices(dr);
            if (retval.Length > 0)
            {
                return retval[0];
            }
            return null;
        }

        /// <summary>
        /// Positions follow getColumns("ea_locations"). A null reader or an empty result gives an
        /// empty array.
        /// </summary>
        public static OnlineLocation[] getLocations(DatabaseReader dr)
        {
            if (dr != null && dr.Read())
            {
                List<OnlineLocation> retval = new List<OnlineLocation>();
                do
                {
                    int col = 0;
                    OnlineLocation OnlineLoc = new OnlineLocation();
                    OnlineLoc.id = dr.GetInt32(col++, null);
                    OnlineLoc.active = dr.GetBoolean(col++, null);
                    OnlineLoc.sortOrder = dr.GetInt32(col++, null);
                    OnlineLoc.name = dr.GetString(col++, null);
                    OnlineLoc.address = dr.GetString(col++, null);
                    OnlineLoc.phone = dr.GetString(col++, null);
                    OnlineLoc.hours = dr.GetString(col++, null);
                    OnlineLoc.latlong = dr.GetString(col++, null);
                    OnlineLoc.logoURL = dr.GetString(col++, null);
                    // Provider links are not read here. Every location starts with an empty
                    // providersIDs list, so callers must load links separately if they need them.
                    OnlineLoc.providersIDs = new List<int>();
                    retval.Add(OnlineLoc);
                }
                while (dr.Read());
                dr.Close();
                return retval.ToArray();
            }
            DatabaseReader.close(dr);
            return new OnlineLocation[0];
        }

        public OnlineLocation[] getLocations()
        {
            string tablename = "ea_locations";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            DatabaseReader dr = this.runQuery(builder.ToString());
            OnlineLocation[] retval = EasyApptBean.getLocations(dr);
            return retval;
        }

        public OnlineLocation getLocation(int id)
        {
            string tablename = "ea_locations";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ").Append("where id = ").Append(id);
            DatabaseReader dr = this.runQuery(builder.ToString());
            OnlineLocation[] retval = EasyApptBean.getLocations(dr);
            if (retval.Length > 0)
            {
                return retval[0];
            }
            return null;
        }

        /// <summary>
        /// Positions follow getColumns("ea_users"). Text columns go through getString, so database
        /// nulls come back as null.
        /// </summary>
        public static OnlinePerson[] getOnlinePatients(DatabaseReader dr)
        {
            if (dr != null && dr.Read())
            {
                List<OnlinePerson> retval = new List<OnlinePerson>();
                do
                {
                    OnlinePerson OnlinePat = new OnlinePerson();
                    OnlinePat.id = dr.GetInt32(0, null);
                    OnlinePat.first_name = getString(dr, 1);
                    OnlinePat.last_name = getString(dr, 2);
                    OnlinePat.email = getString(dr, 3);
                    OnlinePat.mobile_number = getString(dr, 4);
                    OnlinePat.phone_number = getString(dr, 5);
                    OnlinePat.address = getString(dr, 6);
                    OnlinePat.city = getString(dr, 7);
                    OnlinePat.state = getString(dr, 8);
                    OnlinePat.zip = getString(dr, 9);
                    OnlinePat.notes = getString(dr, 10);
                    OnlinePat.id_roles = (OnlinePerson.User_Roles)dr.GetInt32(11, null);
                    OnlinePat.birthdate = getDate(dr, 12);
                    // The stored integer is turned back into a language value by
                    // EasyApptManager.toUserLanguage, the inverse direction of toLanguageInt used
                    // on writes.
                    OnlinePat.id_languages = EasyApptManager.toUserLanguage(dr.GetInt32(13, null));
                    retval.Add(OnlinePat);
                }
                while (dr.Read());
                dr.Close();
                return retval.ToArray();
            }
            DatabaseReader.close(dr);
            return new OnlinePerson[0];
        }

        public OnlinePerson getPatient(int id)
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ").Append("where `id` = ").Append(id);
            DatabaseReader dr = this.runQuery(builder.ToString());
            OnlinePerson[] retval = EasyApptBean.getOnlinePatients(dr);
            if (retval.Length > 0)
            {
                return retval[0];
            }
            return null;
        }

        /// <summary>
        /// Expects five columns: a row id, appointment id, account id, status and change time. Rows
        /// with a null first column are skipped.
        /// </summary>
        public static OnlineStatus[] getAppointmentStatus(DatabaseReader dr)
        {
            if (dr != null && dr.Read())
            {
                List<OnlineStatus> retval = new List<OnlineStatus>();
                do
                {
                    if (!dr.IsDBNull(0, null))
                    {
                        OnlineStatus status = new OnlineStatus();
                        status.id = dr.GetInt32(0, null);
                        status.aptid = dr.GetInt32(1, null);
                        status.acctid = dr.GetInt32(2, null);
                        status.status = (OnlineAppointment.Status)dr.GetInt32(3, null);
                        try
                        {
                            // A change time that cannot be read leaves changed unset, and the row
                            // is still kept.
                            status.changed = getUTCDate(dr, 4);
                        }
                        catch (Exception)
                        {

                        }
                        retval.Add(status);
                    }
                }
                while (dr.Read());
                dr.Close();
                return retval.ToArray();
            }
            DatabaseReader.close(dr);
            return new OnlineStatus[0];
        }

        /// <summary>
        /// Returns null for a database null, for a failure while testing for null, and for a
        /// failure while reading. No exception leaves this method.
        /// </summary>
        public static DateTime? getDate(DatabaseReader dr, int num)
        {
            try
            {
                if (dr.IsDBNull(num, null))
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
            try
            {
                return dr.getDate(num, null);
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Columns are read as id, name and value, in that order, to build each OnlineSetting.
        /// </summary>
        public static List<OnlineSetting> getSettings(DatabaseReader dr)
        {
            if (dr != null && dr.Read())
            {
                List<OnlineSetting> retval = new List<OnlineSetting>();
                do
                {
                    int id = dr.GetInt32(0, null);
                    string key = dr.GetString(1, null);
                    String value = dr.GetString(2, null);
                    OnlineSetting os = new OnlineSetting(id, key, value);
                    retval.Add(os);
                }
                while (dr.Read());
                dr.Close();
                return retval;
            }
            DatabaseReader.close(dr);
            return new List<OnlineSetting>();
        }

        public List<OnlineSetting> getSettings()
        {
            string tablename = "ea_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            DatabaseReader dr = this.runQuery(builder.ToString());
            List<OnlineSetting> retval = EasyApptBean.getSettings(dr);
            return retval;
        }

        public string getSetting(string key)
        {
            string tablename = "ea_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT ").Append(getColumns(tablename)).Append(" FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("where `name` = ").Append(DataBean.validateStr(key));
            DatabaseReader dr = this.runQuery(builder.ToString());
            // A null reader means runQuery gave up, or found the database already marked removed.
            // That case is reported as DBRemovedMsg.
            if (dr == null)
            {
                throw new ApplicationException(DBRemovedMsg);
            }
            List<OnlineSetting> retval = EasyApptBean.getSettings(dr);
            // A missing key gives an empty string. If several rows share the name, the first one
            // read wins.
            if (retval.Count < 1)
            {
                return string.Empty;
            }
            return retval[0].settingVal;
        }

        /// <summary>
        /// Single source of column lists. The readers index result columns by their position here
        /// and the INSERT builders supply values in this order, so reordering a list means changing
        /// its readers and builders too. An unknown table name gives an empty string.
        /// </summary>
        public static string getColumns(string tablename)
        {
            switch (tablename)
            {
                case "ea_services_providers":
                    return "`id_users`,`id_services`";
                case "ea_locations_providers":
                    return "`id_users`,`id_locations`";
                case "ea_services":
                    return "`id`,`active`,`sortgroup`,`name`,`duration`,`price`,`currency`,`description`,`id_service_categories`";
                case "ea_users":
                    return "`id`,`first_name`,`last_name`,`email`,`mobile_number`,`phone_number`,`address`,`city`,`state`,`zip_code`,`notes`,`id_roles`,`birth_datetime`,`id_languages`";
                case "ea_user_settings":
                    return "`id_users`,`active`,`sortgroup`,`interval`,`username`,`password`,`salt`,`notifications`,`google_sync`,`google_token`,`google_calendar`,`sync_past_days`,`sync_future_days`,`img_url`,`description`";
                case "ea_appointments":
                    return "`id`,`book_datetime`,`start_datetime`,`end_datetime`,`notes`,`hash`,`is_unavailable`,`id_users_provider`,`id_users_customer`,`id_services`,`id_locations`,`id_google_calendar`,`last_updated_datetime`";
                case "ea_locations":
                    return "`id`,`active`,`sortgroup`,`name`,`address`,`phone`,`hours`,`latlong`,`logo`";
                case "ea_settings":
                    return "`id`,`name`,`value`";
                case "ea_insurance_fields":
                    return "`id_insurances`,`field`";
                case "ea_insurances":
                    return "`id`,`active`,`sortgroup`,`name`";
                case "ea_plans":
                    return "`id_locations`,`id_users`,`id_services`,`date`,`working_plan`";
                case "ea_plan_exceptions":
                    return "`id_locations`,`id_users`,`id_services`,`date`,`days_plan`";
                case "ea_statuses":
                    return "`id_appointments`,`id_users`,`status`,`changed_datetime`";
                default:
                    return string.Empty;
            }
        }

        public string getDBServer()
        {
            // Server name for this instance's target, as resolved by NORMETO_SSH_DB.
            return normeto.libs.NORMETO_SSH_DB.getServer(this.DBServer);
        }

        /// <summary>
        /// Reads the value with getDate and adds the machine's UTC offset at that value, turning a
        /// stored UTC time into local time. Example: with an offset of -6 hours, a stored 16:00
        /// comes back as 10:00. Null and MinValue pass through unchanged; an overflow in Add, or
        /// any other failure, gives null.
        /// </summary>
        public static DateTime? getUTCDate(DatabaseReader dr, int num)
        {
            try
            {
                DateTime? retval = getDate(dr, num);
                if (retval == null || (retval != null && DateTime.MinValue.Equals(retval)))
                {
                    return retval;
                }
                TimeSpan ts = TimeZone.CurrentTimeZone.GetUtcOffset(retval.Value);
                DateTime val = retval.Value;
                try
                {
                    return val.Add(ts);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string getString(DatabaseReader dr, int i)
        {
            // A database null gives a null string instead of an exception from GetString.
            if (dr.IsDBNull(i, null))
            {
                return null;
            }
            return dr.GetString(i, null);
        }

        public void log(System.Exception e)
        {
            // Records the exception text in the schedule log under the database category, through
            // the Admin guard in the overload.
            this.log(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, Logger.ExceptionString(e, false));
        }

        /// <summary>
        /// Does nothing until NORMETOAdmin is instantiated.
        /// </summary>
        public void log(NORMETOAdmin.ScheduleYourExamLogType t, string note)
        {
            if (!NORMETOAdmin.IsNotInstantiated())
            {
                NORMETOAdmin.Admin.addScheduleYourExamLog(t, note);
            }
        }

        protected void logError(string note)
        {
            // Always writes to the database log category.
            this.log(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, note);
        }

        protected void logError(string note, Exception ex)
        {
            // Appends the exception text on a new line after the note; callers pass the failing
            // SQL as the note.
            this.logError(note + "\n" + Logger.ExceptionString(ex, false));
        }

        /// <summary>
        /// Starts the retry count at maxAttempts. Example: with 3, a lost connection is retried at
        /// counts 3, 2 and 1, and the failure at count 0 gives up, so there are at most four tries.
        /// </summary>
        public DatabaseReader runQuery(string query)
        {
            int attempts = maxAttempts;
            return this.runQuery(query, ref attempts);
        }
        /// <summary>
        /// Returns every row as an array of strings. With includeHeaders, the column names form the
        /// first row. A null reader or an empty result gives an empty array, and database nulls
        /// become empty strings.
        /// </summary>
        public string[][] runQueryStrings(string query, bool includeHeaders)
        {
            DatabaseReader dr = this.runQuery(query);
            if ( (dr == null) || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new string[0][];

            }
            List<string[]> retval = new List<string[]>();
            string[] columns = new string[dr.FieldCount];
            if (includeHeaders)
            {
                for (int col = 0; col < columns.Length; col++)
                {
                    columns[col] = dr.GetName(col);
                }
                retval.Add(columns);
            }
            do
            {
                string[] nums = new string[columns.Length];
                for (int col = 0; col < nums.Length; col++)
                {
                    if (dr.IsDBNull(col, null))
                    {
                        nums[col] = "";
                    }
                    else
                    {
                        nums[col] = dr.GetString(col, null);
                    }
                }
                retval.Add(nums);
            }
            while (dr.Read());
            dr.Close();
            return retval.ToArray();
        }

        /// <summary>
        /// Virtual, so a subclass can change how queries are sent. Returns the open reader on
        /// success, which the caller must close, or null when retries are used up, the client was
        /// turned off, or the database is already marked removed.
        /// </summary>
        protected virtual DatabaseReader runQuery(string query, ref int attempts)
        {
            if (NORMETOAdmin.DBLOG)
            {
                Logger.Write(query);
            }
            if (EasyApptManager.isDebugModeOn)
            {
                this.log(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, this.DBServer.ToString() + " " + attempts.ToString() + " " + query);
            }
            try
            {
                DatabaseConnection dbc = null;
                DatabaseReader retval = normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).run5Query(query, this.DBServer, true, ref dbc);
                if (IniSettings.GetIniValue<Boolean>(IniSettings.Settings.DatabaseLogging))
                {
                    Logger.Write("Returned:" + query);
                }
                return retval;
            }
            catch (NullReferenceException x)
            {
                // A NullReferenceException from the handler turns the client off, and the method
                // falls through to its final return of null.
                Logger.WriteError(x, "Turn Off Client");
                EasyApptManager.turnOffClient();
            }
            catch (InvalidOperationException x)
            {
                Logger.WriteError(x, " Attempt number " + attempts.ToString());
                // A connection-state failure shuts down NORMETO_SSH_DB and retries while attempts
                // remain.
                if (x.Message.StartsWith("Connection must be valid"))
                {
                    normeto.libs.NORMETO_SSH_DB.ShutDown();
                    // Out of retries: unless the office is already disconnected, switch it to
                    // disconnected mode, then return null instead of throwing.
                    if (attempts < 1)
                    {
                        if (NORMETOAdmin.Admin != null)
                        {
                            if (!EasyApptManager.isDisconnectedOffice(NORMETOAdmin.Admin))
                            {
                                this.triggerDisconnectedProtocol();
                            }
                        }
                        return null;
                    }
                    else
                    {
                        attempts--;
                        return this.runQuery(query, ref attempts);
                    }
                }
                else
                {
                    this.logError(query, x);
                    // Other invalid-operation errors are logged with the query and surface as the
                    // generic connection ApplicationException that getAppointmentChanges
                    // recognises.
                    throw new ApplicationException("Error: Unable to connect to remote scheduling system", x);
                }
            }
            catch (ApplicationException x)
            {
                Logger.WriteError(x, " Attempt number " + attempts.ToString());
                // The same retry rule applies to ApplicationException messages starting with Could
                // not connect.
                if (x.Message.StartsWith("Could not connect"))
                {
                    normeto.libs.NORMETO_SSH_DB.ShutDown();
                    if (attempts < 1)
                    {
                        if (NORMETOAdmin.Admin != null)
                        {
                            if (!EasyApptManager.isDisconnectedOffice(NORMETOAdmin.Admin))
                            {
                                this.triggerDisconnectedProtocol();
                            }
                        }
                        return null;
                    }
                    else
                    {
                        attempts--;
                        return this.runQuery(query, ref attempts);
                    }
                }
                else
                {
                    // Other application errors are wrapped in the generic connection message.
                    throw new ApplicationException("Error: Unable to connect to remote scheduling system", x);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex, " Attempt number " + attempts.ToString());
                // A missing schema is treated as the online database having been removed.
                if (ex.Message.StartsWith("Unknown database"))
                {
                    if (!NORMETOAdmin.IsNotInstantiated())
                    {
                        // The Removed flag in the saved status info decides the path. The first
                        // detection logs, unregisters both sync hooks, records Removed and throws
                        // DBRemovedMsg. Later detections only unregister the hooks again and
                        // return null.
                        bool removed = CNIcomponent.getBoolFromXML(EasyApptManager.readStatusInfo(), "Removed");
                        if (!removed)
                        {
                            NORMETOAdmin.Admin.addUserLog(40, 3, "", 3, 0);
                            NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, "Online DB was Removed");
                            NORMETOAdmin.Admin.registerExternalAppointmentSync(null);
                            NORMETOAdmin.Admin.registerExternalProviderScheduleSync(null);
                            EasyApptManager.saveStatusInfo("Removed", true);
                            throw new ApplicationException(DBRemovedMsg);
                        }
                        NORMETOAdmin.Admin.registerExternalAppointmentSync(null);
                        NORMETOAdmin.Admin.registerExternalProviderScheduleSync(null);
                        return null;
                    }
                    else
                    {
                        // Without Admin, the original exception is rethrown unchanged.
                        throw;
                    }
                }
                // Anything else is wrapped in the generic connection ApplicationException.
                throw new ApplicationException("Error: Unable to connect to remote scheduling system", ex);
            }
            return null;
        }

        public void closeConnection()
        {
        }

        /// <summary>
        /// Starts at 02:00 on March 1 and adds 14 minus the weekday number, counting Sunday as 7.
        /// Example: if the 1st is a Wednesday (3), adding 11 gives the 12th; if the 1st is a
        /// Sunday, adding 7 gives the 8th.
        /// </summary>
        public DateTime secondSundayOfMarch(int year)
        {
            DateTime retval = new DateTime(year, 3, 1, 2, 0, 0);
            return retval.AddDays((double)(14 - (DayOfWeek.Sunday.Equals(retval.DayOfWeek) ? 7 : ((int)retval.DayOfWeek))));
        }

        /// <summary>
        /// Same arithmetic as the March helper, starting from November 1 at 02:00.
        /// </summary>
        public DateTime secondSundayOfNovember(int year)
        {
            DateTime retval = new DateTime(year, 11, 1, 2, 0, 0);
            return retval.AddDays((double)(14 - (DayOfWeek.Sunday.Equals(retval.DayOfWeek) ? 7 : ((int)retval.DayOfWeek))));
        }

        /// <summary>
        /// Returns the handler's affected-row count, or -1 when the statement failed without
        /// throwing. Most callers treat exactly 1 as success.
        /// </summary>
        public int runUpdate(string update)
        {
            int attempts = maxAttempts;
            return this.runUpdate(update, ref attempts);
        }

        /// <summary>
        /// Sends one statement with the same logging and retry scheme as runQuery, but reports most
        /// failures as -1 instead of null.
        /// </summary>
        protected int runUpdate(string update, ref int attempts)
        {
            if (NORMETOAdmin.DBLOG)
            {
                Logger.Write(update);
            }
            if (EasyApptManager.isDebugModeOn)
            {
                this.log(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, this.DBServer.ToString() + " " + attempts.ToString() + " " + update);
            }
            try
            {
                DatabaseConnection dbc = null;
                // The count from run5Update is returned as is, with no check on its value.
                return normeto.libs.SqlHandler.getWebDatabaseHandler_MySql687(this.DBServer).run5Update(update, this.DBServer, true, ref dbc);
            }
            catch (MySqlException mse)
            {
                // Same removal handling as runQuery, but thrown as NORMETOException. When the
                // database is already marked removed, control falls through to runDBUpdate and
                // ends in -1.
                if (mse.Message.StartsWith("Unknown database"))
                {
                    if (!NORMETOAdmin.IsNotInstantiated())
                    {
                        bool removed = CNIcomponent.getBoolFromXML(EasyApptManager.readStatusInfo(), "Removed");
                        if (!removed)
                        {
                            NORMETOAdmin.Admin.addUserLog(40, 3, "", 3, 0);
                            NORMETOAdmin.Admin.addScheduleYourExamLog(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, "Online DB was Removed");
                            NORMETOAdmin.Admin.registerExternalAppointmentSync(null);
                            NORMETOAdmin.Admin.registerExternalProviderScheduleSync(null);
                            EasyApptManager.saveStatusInfo("Removed", true);
                            throw new NORMETOException("Easy Appointment", DBRemovedMsg);
                        }
                        else
                        {
                            NORMETOAdmin.Admin.registerExternalAppointmentSync(null);
                            NORMETOAdmin.Admin.registerExternalProviderScheduleSync(null);
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
                if (this.runDBUpdate(mse))
                {
                    return this.runUpdate(update, ref attempts);
                }
                else
                {
                    // The attempt number counts up as the remaining count falls: attempts 3 prints
                    // 1, attempts 0 prints 4.
                    Logger.WriteError(mse, " Attempt number " + (maxAttempts - attempts + 1).ToString() + "\n" + update);
                    this.logError("Attempt " + (maxAttempts - attempts + 1).ToString() + ":" + update, mse);
                    return -1;
                }
            }
            catch (InvalidOperationException x)
            {
                Logger.WriteError(x, " Attempt number " + (maxAttempts - attempts + 1).ToString() + "\n" + update);
                // A connection-state failure shuts down NORMETO_SSH_DB and resends while attempts
                // remain. At zero, it switches the office to disconnected mode and returns -1.
                if (x.Message.StartsWith("Connection must be valid"))
                {
                    normeto.libs.NORMETO_SSH_DB.ShutDown();
                    if (attempts < 1)
                    {
                        if (!NORMETOAdmin.IsNotInstantiated())
                        {
                            if (!EasyApptManager.isDisconnectedOffice(NORMETOAdmin.Admin))
                            {
                                this.triggerDisconnectedProtocol();
                            }
                        }
                        this.logError(update, x);
                        return -1;
                    }
                    else
                    {
                        attempts--;
                        Logger.Write("Trying that update again");
                        return this.runUpdate(update, ref attempts);
                    }
                }
                else
                {
                    this.logError(update, x);
                    // Other invalid-operation errors are logged with the statement and thrown as
                    // NORMETOException.
                    throw new NORMETOException("Easy Appointment", "Error: Unable to connect to remote scheduling system/n" + x);
                }
            }
            catch (ApplicationException aex)
            {
                // When the client is already marked disconnected, there is no retry: the error is
                // logged and rethrown as the generic connection ApplicationException.
                if (!EasyApptManager.disconnectedClient)
                {
                    Logger.WriteError(aex, " Attempt number " + (maxAttempts - attempts + 1).ToString() + "\n" + update);
                    // Gives up only for a Could not connect message with no attempts left. The
                    // office is then switched to disconnected mode, unless it already is, and -1
                    // is returned.
                    if (aex.Message.StartsWith("Could not connect") && attempts < 1)
                    {
                        {
                            if (!NORMETOAdmin.IsNotInstantiated())
                            {
                                if (!EasyApptManager.isDisconnectedOffice(NORMETOAdmin.Admin))
                                {
                                    this.triggerDisconnectedProtocol();
                                }
                            }
                            this.logError(update, aex);
                            return -1;
                        }
                    }
                    // Every other ApplicationException skips that test and is resent with the
                    // count lowered by one.
                    attempts--;
                    return this.runUpdate(update, ref attempts);
                }
                else
                {
                    this.logError(update, aex);
                    throw new ApplicationException("Error: Unable to connect to remote scheduling system", aex);
                }
            }
            catch (Exception e)
            {
                // Any other failure is logged, shown to the user and reported as -1.
                this.logError(update, e);
                Logger.MessageBoxShow(e);
                return -1;
            }
        }

        /// <summary>
        /// Writes to both logs and, when Admin exists, marks the office disconnected through
        /// EasyApptManager.
        /// </summary>
        protected void triggerDisconnectedProtocol()
        {
            Logger.Write(" Starting Disconnection Protocol ");
            this.log(NORMETOAdmin.ScheduleYourExamLogType.databaseLog, "Starting Disconnection Protocol");
            if (NORMETOAdmin.Admin != null)
            {
                EasyApptManager.setDisconnected(NORMETOAdmin.Admin, true);
            }
        }

        /// <summary>
        /// runUpdate's MySqlException handler retries only when this returns true; with false the
        /// statement ends in -1.
        /// </summary>
        protected bool runDBUpdate(Exception e)
        {
            return false;
        }

        /// <summary>
        /// Closes a raw MySqlDataReader, accepting null and ignoring any error from Close.
        /// </summary>
        protected static void close(MySqlDataReader dr)
        {
            try
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Server version as text, or an empty string on any failure.
        /// </summary>
        public string getMySQLVersion()
        {
            string query = "select version();";
            return this.getXMLfromRset(query);
        }

        /// <summary>
        /// True only when select 1 returns 1. A null reader or an empty result gives a null int,
        /// which is not equal to 1. Exceptions thrown by runQuery are not caught here.
        /// </summary>
        public bool testMySQLConnection()
        {
            string query = "select 1;";
            return (this.getIntFromQuery(query) == 1);
        }

        /// <summary>
        /// Server clock as text, or an empty string on any failure.
        /// </summary>
        public string getMySQLTime()
        {
            string query = "select now();";
            return this.getXMLfromRset(query);
        }

        /// <summary>
        /// Returns the first column of the first row as a string. An empty result gives an empty
        /// string, and so does any exception, including the NullReferenceException from HasRows on
        /// a null reader.
        /// </summary>
        protected string getXMLfromRset(string query)
        {
            try
            {
                DatabaseReader dr = this.runQuery(query);
                if (!dr.HasRows)
                {
                    DatabaseReader.close(dr);
                    return "";
                }
                dr.Read();
                string retval = getString(dr, 0);
                dr.Close();
                return retval;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Null when there is no reader or no row; otherwise the first column of the first row as
        /// an int. The reader is closed on both paths.
        /// </summary>
        protected int? getIntFromQuery(string query)
        {
            DatabaseReader dr = this.runQuery(query);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            int retval = dr.GetInt32(0, null);
            DatabaseReader.close(dr);
            return new int?(retval);
        }

        /// <summary>
        /// Expects the joined layout built by getProviders(): ea_users fields at positions 0 to 13
        /// and ea_user_settings at 14 to 28.
        /// </summary>
        public static OnlineProvider[] getProviders(DatabaseReader dr)
        {
            if (dr != null && dr.Read())
            {
                List<OnlineProvider> retval = new List<OnlineProvider>();
                do
                {
                    OnlineProvider OnlineProv = new OnlineProvider();
                    OnlineProv.id = dr.GetInt32(0, null);
                    OnlineProv.first_name = dr.GetString(1, null);
                    OnlineProv.last_name = dr.GetString(2, null);
                    OnlineProv.email = dr.GetString(3, null);
                    OnlineProv.mobile_number = dr.GetString(4, null);
                    OnlineProv.phone_number = dr.GetString(5, null);
                    OnlineProv.address = dr.GetString(6, null);
                    OnlineProv.city = dr.GetString(7, null);
                    OnlineProv.state = dr.GetString(8, null);
                    OnlineProv.zip = dr.GetString(9, null);
                    OnlineProv.notes = dr.GetString(10, null);
                    OnlineProv.id_roles = (OnlinePerson.User_Roles)dr.GetInt32(11, null);
                    OnlineProv.birthdate = getDate(dr, 12);
                    // Column 13 is not read; every provider gets the default language.
                    OnlineProv.id_languages = OnlinePerson.User_Languages.Default;
                    // Flags are stored as integers and read as true when positive.
                    OnlineProv.providerActive = dr.GetInt32(15, null) > 0;
                    OnlineProv.sortOrder = dr.GetInt32(16, null);
                    OnlineProv.schedInterval = dr.GetInt32(17, null);
                    OnlineProv.username = dr.GetString(18, null);
                    OnlineProv.password = dr.GetString(19, null);
                    OnlineProv.salt = dr.GetString(20, null);
                    OnlineProv.notify = dr.GetInt32(21, null) > 0;
                    OnlineProv.googleSync = dr.GetInt32(22, null) > 0;
                    OnlineProv.googleToken = dr.GetString(23, null);
                    OnlineProv.googleCal = dr.GetString(24, null);
                    // Positions 14, 25 and 26, the settings row's user id and the two sync-day
                    // counts, are not read.
                    OnlineProv.providerImageURL = dr.GetString(27, null);
                    OnlineProv.providerDescription = dr.GetString(28, null);
                    retval.Add(OnlineProv);
                }
                while (dr.Read());
                dr.Close();
                return retval.ToArray();
            }

            DatabaseReader.close(dr);
            return new OnlineProvider[0];
        }

        /// <summary>
        /// Renumbers the status history first, ignoring its result, then the appointment itself.
        /// Returns true only if exactly one appointment row changed.
        /// </summary>
        public bool updateAppointmentID(int oldID, int newID)
        {
            string tablename = "ea_statuses";
            StringBuilder builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ");
            builder.Append(" `id_appointments`=").Append(newID).Append(" WHERE `id_appointments` = ").Append(oldID).Append(";");
            this.runUpdate(builder.ToString());
            tablename = "ea_appointments";
            builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ");
            builder.Append(" `id`=").Append(newID).Append(" WHERE `id` = ").Append(oldID).Append(";");
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Moves a user to a new id in ea_users, then repoints that user's appointments and status
        /// rows to it.
        /// </summary>
        public bool updatePatientID(int oldID, int newID)
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename).Append("` SET ");
            builder.Append(" `id`=").Append(newID).Append(" WHERE `id` = ").Append(oldID).Append(";");
            string tablename2 = "ea_appointments";
            StringBuilder builder2 = new StringBuilder();
            builder2.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename2).Append("` SET ");
            builder2.Append(" `id_users_customer`=").Append(newID).Append(" WHERE `id_users_customer` = ").Append(oldID).Append(";");
            string tablename3 = "ea_statuses";
            StringBuilder builder3 = new StringBuilder();
            builder3.Append("UPDATE `").Append(this.database).Append("`.`").Append(tablename3).Append("` SET ");
            builder3.Append(" `id_users`=").Append(newID).Append(" WHERE `id_users` = ").Append(oldID).Append(";");
            // Each statement runs in its own try, so a failure in one does not stop the others,
            // and the method returns true whatever happened.
            try
            {
                this.runUpdate(builder.ToString());
            }
            catch (Exception) { }
            try
            {
                this.runUpdate(builder2.ToString());
            }
            catch (Exception) { }
            try
            {
                this.runUpdate(builder3.ToString());
            }
            catch (Exception) { }
            return true;
        }

        /// <summary>
        /// Zero or one deleted row counts as success; -1 and counts above one give false. Example:
        /// two rows with the same name are both deleted, but the method returns false.
        /// </summary>
        public bool deleteSetting(string key)
        {
            string tablename = "ea_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("where `name` = ").Append(DataBean.validateStr(key));
            int retval = this.runUpdate(builder.ToString());
            if (retval == 1)
            {
                return true;
            }
            else if (retval == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same result rule as the name-based overload, keyed by row id.
        /// </summary>
        public bool deleteSetting(int id)
        {
            string tablename = "ea_settings";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("where `id` = ").Append(id);
            int retval = this.runUpdate(builder.ToString());
            if (retval == 1)
            {
                return true;
            }
            else if (retval == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Empties the whole table. The update result is ignored, so this always returns true.
        /// </summary>
        protected bool deleteData(string table)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(table).Append("` ");
            this.runUpdate(builder.ToString());
            return true;
        }

        public bool deleteProvider(OnlinePerson oprov)
        {
            // Service links are deleted a second time only when deleteProvider(int) succeeded, and
            // that call already removed them.
            return (this.deleteProvider(oprov.id) && this.deleteProviderServices(oprov.id));
        }

        /// <summary>
        /// Deletes the user, then the settings row, each of which must report exactly one row; only
        /// then are plans, plan exceptions and service links removed. A missing user row returns
        /// false with nothing deleted. A missing settings row leaves the user deleted but the rest
        /// in place.
        /// </summary>
        public bool deleteProvider(int id)
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("where id = ").Append(id);
            if (this.runUpdate(builder.ToString()) == 1)
            {
                tablename = "ea_user_settings";
                builder = new StringBuilder();
                builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                    .Append("where id_users = ").Append(id);
                if (this.runUpdate(builder.ToString()) == 1)
                {
                    return (this.deletePlans(id) && this.deletePlanExceptions(id) && this.deleteProviderServices(id));
                }
            }
            return false;
        }

        /// <summary>
        /// Removes every role-3 user, then every settings row whose user no longer exists. Both
        /// results are ignored and true is returned.
        /// </summary>
        public bool deletePatients()
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            builder.Append("WHERE id_roles = ").Append(3).Append(";");
            this.runUpdate(builder.ToString());
            tablename = "ea_user_settings";
            builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            builder.Append(" WHERE NOT EXISTS (SELECT 1 FROM `").Append(this.database).Append("`.`ea_users` WHERE id = id_users);");
            this.runUpdate(builder.ToString());
            return true;
        }

        /// <summary>
        /// Removes role-3 users that are not the customer on any appointment, then the settings
        /// rows left without a user.
        /// </summary>
        public bool deletePatientsWithoutAppointments()
        {
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("WHERE id_roles = ").Append(3)
                .Append(" AND NOT EXISTS  (SELECT 1 FROM `").Append(this.database).Append("`.`ea_appointments`")
                .Append(" WHERE id_users_customer = `").Append(this.database).Append("`.`").Append(tablename).Append("`.id);");
            this.runUpdate(builder.ToString());
            tablename = "ea_user_settings";
            builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
            .Append(" WHERE NOT EXISTS (SELECT 1 FROM `").Append(this.database).Append("`.`ea_users` WHERE id = id_users);");
                
            this.runUpdate(builder.ToString());
            return true;
        }

        /// <summary>
        /// Deleting an id that does not exist still counts as success; only -1 is failure.
        /// </summary>
        public bool deleteAppointment(int id)
        {
            string tablename = "ea_appointments";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("where id = ").Append(id);
            return (this.runUpdate(builder.ToString()) != -1);
        }

        public bool deleteProviderServices()
        {
            string tablename = "ea_services_providers";
            // Empties every provider-service link.
            return deleteData(tablename);
        }

        /// <summary>
        /// Removes one provider's service links and returns true whatever the delete reported.
        /// </summary>
        public bool deleteProviderServices(int id)
        {
            string tablename = "ea_services_providers";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            builder.Append("where id_users = ").Append(id);
            this.runUpdate(builder.ToString());
            return true;
        }

        /// <summary>
        /// Order: all service links, then users with role 2 or 4, then settings rows with no user
        /// left. The subquery is null exactly when the matching user is gone.
        /// </summary>
        public bool deleteProviders()
        {
            this.deleteProviderServices();
            string tablename = "ea_users";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            builder.Append("WHERE id_roles in (").Append(2).Append(",").Append(4).Append(");");
            this.runUpdate(builder.ToString());

            tablename = "ea_user_settings";
            builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            builder.Append("WHERE (SELECT id FROM `").Append(this.database).Append("`.`ea_users` WHERE id = id_users) IS NULL;");
            this.runUpdate(builder.ToString());
            return true;
        }

        public bool deleteService(int id)
        {
            string tablename = "ea_services";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("where id = ").Append(id);
            // Returns true only when exactly one service row was deleted; the service's slots are
            // not touched.
            return (this.runUpdate(builder.ToString()) == 1);
        }

        /// <summary>
        /// Slots first, then services. The second result is returned, and it is always true.
        /// </summary>
        public bool deleteServices()
        {
            string tablename = "ea_service_slots";
            deleteData(tablename);
            tablename = "ea_services";
            return deleteData(tablename);
        }

        /// <summary>
        /// Text fields first, then insurances. The result is always true.
        /// </summary>
        public bool deleteInsurances()
        {
            string tablename = "ea_insurance_fields";
            deleteData(tablename);
            tablename = "ea_insurances";
            return deleteData(tablename);
        }

        public bool deleteLocationsProviders()
        {
            string tablename = "ea_locations_providers";
            return deleteData(tablename);
        }

        /// <summary>
        /// Removes the links of one location and returns true whatever the delete reported.
        /// </summary>
        public bool deleteLocationsProviders(int locid)
        {
            string tablename = "ea_locations_providers";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ");
            builder.Append("where id_locations = ").Append(locid);
            this.runUpdate(builder.ToString());
            return true;
        }

        public bool deleteLocation(int id)
        {
            string tablename = "ea_locations";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append("where id = ").Append(id);
            // Links are removed first. Returns true only when the location delete then reports
            // exactly one row.
            return (this.deleteLocationsProviders(id) && this.runUpdate(builder.ToString()) == 1);
        }

        public bool deleteLocations()
        {
            string tablename = "ea_locations";
            // Clears locations and then all links. Both run, since deleteData always returns true.
            return (this.deleteData(tablename) && this.deleteLocationsProviders());
        }

        public bool deletePlans()
        {
            string tablename = "ea_plans";
            return deleteData(tablename);
        }

        /// <summary>
        /// Removes every plan of one user across all locations and services. Always returns true.
        /// </summary>
        public bool deletePlans(int id_users)
        {
            string tablename = "ea_plans";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append(" WHERE ").Append(" id_users=").Append(id_users);
            this.runUpdate(builder.ToString());
            return true;
        }

        public bool deletePlanExceptions()
        {
            string tablename = "ea_plan_exceptions";
            return deleteData(tablename);
        }

        /// <summary>
        /// Removes every plan exception of one user. Always returns true.
        /// </summary>
        public bool deletePlanExceptions(int id_users)
        {
            string tablename = "ea_plan_exceptions";
            StringBuilder builder = new StringBuilder();
            builder.Append("DELETE FROM `").Append(this.database).Append("`.`").Append(tablename).Append("` ")
                .Append(" WHERE ").Append(" id_users=").Append(id_users);
            this.runUpdate(builder.ToString());
            return true;
        }

        /// <summary>
        /// Empties the appointments table; the status history in ea_statuses is kept.
        /// </summary>
        public bool deleteAppointments()
        {
            string tablename = "ea_appointments";
            return deleteData(tablename);
        }

        /// <summary>
        /// Empties the status history for all appointments.
        /// </summary>
        public bool deleteAppointmentStatuses()
        {
            string tablename = "ea_statuses";
            return deleteData(tablename);
        }
    }
}
