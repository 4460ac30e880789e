/*
 * Builds and runs database queries for patients, forum settings and forum users, and holds small
 * helper types for sync scheduling and medical-record templates. Patient lookup tolerates
 * misspelled names: patientSelectNameMisspellMatchingAcctid turns the first and last name into
 * sets of LIKE patterns, adds birthday and optional address conditions, and passes them to
 * patientSelect. patientSelect builds the statement through SqlHandler, optionally attaches an
 * audit-log record and maps the rows to Patient objects. The forum methods write SQL text
 * themselves and run it on the main database handler; update and delete call the matching select
 * first to confirm the row, and insert calls it afterwards to learn the new id. MedRecSettings
 * caches a template and four differently sorted copies of its field list, reloading them under a
 * per-instance lock only when needed.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

using normeto.opti.utilities;


namespace normeto.libs
{
    /// <summary>
    /// The sql handler.
    /// </summary>
    public partial class DataBean 
    {
        /// <summary>
        /// Looks up a patient account id when the names may be misspelled. A row matches if it has
        /// the exact last name and a first name close to firstName, or the exact first name and a
        /// last name close to lastName, plus the birthday and, if given, the street address.
        /// Returns false when a required input is missing or patientSelect fails; otherwise
        /// patAcctid is the acctid of the first returned patient.
        /// </summary>
        public bool patientSelectNameMisspellMatchingAcctid(string firstName, string lastName, DateTime? dateOfBirth, string streetAddress, out int? patAcctid, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Both out values are cleared first, so every early return leaves them null.
            alAddWrapList = null;
            patAcctid = null; 
            // The name patterns below index firstName[0] and lastName[0], so empty names must be
            // rejected here. A null dateOfBirth is also rejected because cleanDOB reads
            // dateOfBirth.Value.
            if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) || dateOfBirth == null)
                return false;

            // Only the acctid column is selected, so each returned Patient carries little more
            // than its account id.
            SqlColumnCollection columnColl = new SqlColumnCollection();
            columnColl.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0,SqlColumn.DataType.Int32));
            
            SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

            SqlColumn firstColumn = new SqlColumn(Patient.SqlTableFields.FirstName.GetEnumDescription(), 3, SqlColumn.DataType.String);
            SqlColumn lastColumn = new SqlColumn(Patient.SqlTableFields.LastName.GetEnumDescription(), 2, SqlColumn.DataType.String);

            // These counters become the grouping lists passed with each condition. conjunctID
            // starts at -1 and is post-incremented, so the first name pattern is tagged -1, the
            // next 0, then 1, and so on.
            int groupID = 0, blockID = 0, groupConjunctBlock = 0, conjunctID = -1;

            #region firstName
            // the case when first name starts with the first letter of 'firstName'
            queryCondColl.setColumn(
                new SqlQueryCondition(
                    new SqlColumnValue(firstColumn, firstName[0] + "%"),
                    SqlQueryCondition.Operator.Like,
                    SqlQueryCondition.ConjunctionOperator.Or
                ),
                SqlQueryCondition.ConjunctionOperator.And,
                new List<int?>() { groupID, blockID, groupConjunctBlock, conjunctID++ }
            );


            // A one-letter first name gets only the prefix pattern above. Longer names also get
            // one wildcard pattern per position and one pattern per adjacent letter pair.
            if (firstName.Length > 1)
            {
                // the case where first name is 1 character off 
                for (int i = 0; i < firstName.Length; i++)
                {
                    // Each pass swaps the character at position i for '%'. For "Anna" the passes
                    // give "%nna", "A%na", "An%a" and "Ann%", so a name differing from the input
                    // in any single position (for example "Anne") still matches.
                    StringBuilder firstNameString = new StringBuilder();
                    if (i > 0)
                        firstNameString.Append(firstName.Substring(0, i));
                    firstNameString.Append("%");
                    if (i + 1 < firstName.Length)
                        firstNameString.Append(firstName.Substring(i + 1, firstName.Length - i - 1));

                    queryCondColl.setColumn(
                        new SqlQueryCondition(
                            new SqlColumnValue(firstColumn, firstNameString.ToString()),
                            SqlQueryCondition.Operator.Like,
                            SqlQueryCondition.ConjunctionOperator.Or
                        ),
                        SqlQueryCondition.ConjunctionOperator.And,
                        new List<int?>() { groupID, blockID, groupConjunctBlock, conjunctID++ }
                    );
                }

                // the case where first name is 2 character off 
                if (firstName.Length >= 2)
                {
                    // Each adjacent pair of letters becomes a contains-pattern; "Anna" gives
                    // "%An%", "%nn%" and "%na%". A stored name sharing any two neighbouring
                    // letters with the input therefore matches, which is much looser than the
                    // patterns above.
                    for (int i = 0; i < firstName.Length; i++)
                    {
                        // Stops at the last character, since Substring(i, 2) needs two characters
                        // left.
                        if (i + 1 >= firstName.Length)
                            break;
                        StringBuilder firstNameString = new StringBuilder();
                        firstNameString.Append("%");
                        firstNameString.Append(firstName.Substring(i, 2));
                        firstNameString.Append("%");

                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                new SqlColumnValue(firstColumn, firstNameString.ToString()),
                                SqlQueryCondition.Operator.Like,
                                SqlQueryCondition.ConjunctionOperator.Or
                            ),
                            SqlQueryCondition.ConjunctionOperator.And,
                            new List<int?>() { groupID, blockID, groupConjunctBlock, conjunctID++ }
                        );
                    }
                }
            }
            #endregion första

            // The exact last-name condition closes the first block. blockID++ is post-increment,
            // so this condition is tagged {0, 0, 0} and blockID becomes 1.
            queryCondColl.setColumn(
                new SqlQueryCondition(
                    new SqlColumnValue(lastColumn, lastName),
                    SqlQueryCondition.Operator.EqualTo,
                    SqlQueryCondition.ConjunctionOperator.Or
                ),
                SqlQueryCondition.ConjunctionOperator.And,
                new List<int?>() { groupID, blockID, blockID++}
            );
            // The constructor receives blockID while it is still 1, and the list is built as {0,
            // 1}; after this call blockID is 2.
            queryCondColl.setColumn(
                new SqlQueryCondition(
                    SqlQueryCondition.ConjunctionOperator.Or,
                    true,
                    blockID
                ),
                new List<int?>() { groupID, blockID++ }
            );

            // Brings blockID to 3, so the second name block below uses a block number distinct
            // from the 0 and 1 used above.
            blockID++;

            #region lastName
            // second block, check exact first name and misspelled last name
            groupConjunctBlock = 0;

            // The second block pairs the exact first name (group conjunct 0) with the misspelled
            // last-name patterns (group conjunct 1).
            queryCondColl.setColumn(
                new SqlQueryCondition(
                    new SqlColumnValue(firstColumn, firstName),
                    SqlQueryCondition.Operator.EqualTo,
                    SqlQueryCondition.ConjunctionOperator.Or
                ),
                SqlQueryCondition.ConjunctionOperator.And,
                new List<int?>() { groupID, blockID, groupConjunctBlock }
            );

            groupConjunctBlock++;
            // Reset so the last-name patterns are numbered from -1 again, the same way as the
            // first-name patterns.
            conjunctID = -1;



            queryCondColl.setColumn(
                new SqlQueryCondition(
                    new SqlColumnValue(lastColumn,lastName[0] + "%"), 
                    SqlQueryCondition.Operator.Like,
                    SqlQueryCondition.ConjunctionOperator.Or
                ),
                SqlQueryCondition.ConjunctionOperator.And,
                new List<int?>() { groupID, blockID, groupConjunctBlock, conjunctID++ }
            );


            if (lastName.Length > 1)
            {
                // the case where last name is 1 character off 
                for (int i = 0; i < lastName.Length; i++)
                {
                    // Same single-position wildcard as for the first name. "Berg" gives "%erg",
                    // "B%rg", "Be%g" and "Ber%".
                    StringBuilder lastNameString = new StringBuilder();
                    if (i > 0)
                        lastNameString.Append(lastName.Substring(0, i));
                    lastNameString.Append("%");
                    if (i + 1 < lastName.Length)
                        lastNameString.Append(lastName.Substring(i + 1, lastName.Length - i - 1));

                    queryCondColl.setColumn(
                        new SqlQueryCondition(
                            new SqlColumnValue(lastColumn, lastNameString.ToString()),
                            SqlQueryCondition.Operator.Like,
                            SqlQueryCondition.ConjunctionOperator.Or
                        ),
                        SqlQueryCondition.ConjunctionOperator.And,
                        new List<int?>() { groupID, blockID, groupConjunctBlock, conjunctID++ }
                    );
                }

                // the case where last name is 2 character off 
                if (lastName.Length >= 2)
                {
                    for (int i = 0; i < lastName.Length; i++)
                    {
                        if (i + 1 >= lastName.Length)
                            break;
                        // Same adjacent-pair contains-patterns as for the first name. "Berg" gives
                        // "%Be%", "%er%" and "%rg%".
                        StringBuilder lastNameString = new StringBuilder();
                        lastNameString.Append("%");
                        lastNameString.Append(lastName.Substring(i, 2));
                        lastNameString.Append("%");

                        queryCondColl.setColumn(
                            new SqlQueryCondition(
                                new SqlColumnValue(lastColumn, lastNameString.ToString()),
                                SqlQueryCondition.Operator.Like,
                                SqlQueryCondition.ConjunctionOperator.Or
                            ),
                            SqlQueryCondition.ConjunctionOperator.And,
                            new List<int?>() { groupID, blockID, groupConjunctBlock, conjunctID++ }
                        );
                    }
                }
            }
            #endregion försen

            #region cleanDOB
            // Keeps only the calendar date of dateOfBirth. A value such as 1980-05-17 14:30
            // becomes 1980-05-17 00:00:00.000.
            DateTime cleanDOB = new DateTime(dateOfBirth.Value.Year, dateOfBirth.Value.Month, dateOfBirth.Value.Day, 0, 0, 0, 0);

            #endregion

            // Without an address, the birthday condition is added with no grouping list. With an
            // address, the birthday and the address conditions are placed together under a new
            // group.
            if (string.IsNullOrEmpty(streetAddress))
            {
                queryCondColl.setColumn(
                    new SqlQueryCondition(
                        Patient.SqlTableFields.Birthday.GetEnumDescription(),
                        cleanDOB,
                        17,
                        SqlColumn.DataType.DateTime
                    )
                );
            }
            else
            {
                // The new group is 1. blockID is reset to -1 and post-incremented, so the birthday
                // is tagged {1, -1} and the address {1, 0}.
                groupID++;
                blockID = -1;
                queryCondColl.setColumn(
                    new SqlQueryCondition(
                            Patient.SqlTableFields.Birthday.GetEnumDescription(),
                            cleanDOB,
                            17,
                            SqlColumn.DataType.DateTime,
                            SqlQueryCondition.ConjunctionOperator.Or
                        ),
                        SqlQueryCondition.ConjunctionOperator.And,
                        new List<int?> { groupID, blockID++ }
                );

                queryCondColl.setColumn(
                    new SqlQueryCondition(
                            Patient.SqlTableFields.Address1.GetEnumDescription(),
                            streetAddress,
                            5,
                            SqlColumn.DataType.String,
                            SqlQueryCondition.ConjunctionOperator.Or
                        ),
                        SqlQueryCondition.ConjunctionOperator.And,
                        new List<int?> { groupID, blockID++ }
                );

            }

            List<Patient> patList = null;
            if (!patientSelect(columnColl, queryCondColl, out patList, addAL, out alAddWrapList))
                return false;
            // Only the first returned patient's acctid is reported; further matches are not used.
            patAcctid = patList[0].acctid;
           
            return true;
        }

        /// <summary>
        /// Runs a select on the patient table with the given columns and conditions and converts
        /// the rows to Patient objects. Returns false when SqlHandler reports the tables should be
        /// ignored or the statement fails to run. It throws when building the statement is
        /// unsuccessful.
        /// </summary>
        public bool patientSelect(SqlColumnCollection colColl, SqlQueryConditionCollection condColl, out List<Patient> patList, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            patList = null;
            // Only the table name, database location and the two collections are passed; the other
            // arguments are null.
            SqlQueryOutput queryOutput = SqlHandler.createSelectStatement(Patient.tableName, null, null, null, RensaFen.DatabaseLocation.Local, null, colColl, condColl);
            if (queryOutput.ignoreTables)
                return false;
            // A failed build is treated as an error and thrown, unlike a failed run below, which
            // only returns false.
            if (!queryOutput.success) throw new Exception();

            AuditLog_RecordAction recordAction = null;
           
            // An audit record is built only when auditing is enabled and the caller asked for it
            // with addAL.
            if (AuditLog_Status.auditLogIsEnabled() && addAL)
                recordAction = new Patient().getAuditLogForMultiSelect(condColl);

            queryOutput = SqlHandler.runStatment(recordAction, NORMETOAdmin.Admin, RensaFen.DatabaseLocation.Local, null, SqlHandler.SqlActionType.Select, colColl, condColl, queryOutput.tableWrapList);
                
            if (!queryOutput.success)
                return false;

            // The wrapper list from the run is handed back whenever auditing is enabled, even if
            // addAL was false.
            if (AuditLog_Status.auditLogIsEnabled())
                alAddWrapList = queryOutput.alAddWrapList;
            Patient.getListFromRowValColl(queryOutput.rowValColl, out patList);

            return true;
        }

        #region ZEISS

        /// <summary>
        /// Selects the forum settings records
        /// </summary>
        public bool forumSettingsSelect(long? id, bool getAll, out List<ZeissForumSettings> forumSettingsList)
        {
            forumSettingsList = null;
            // Reads id, use_one_account and xml. With id 5 and getAll false the SQL becomes
            // "select id, use_one_account, xml from forum_settings where id = 5 order by id desc
            // limit 1".
            StringBuilder sql = new StringBuilder().Append("select id, use_one_account, xml from forum_settings");

            StringBuilder conds = new StringBuilder();
            bool and = false;
            // Only one filter exists, so the and flag never adds " and" here; the pattern matches
            // forumUserSelect.
            if (id.HasValue)
            {
                if (and)
                {
                    conds.Append(" and");
                    and = false;
                }
                conds.Append(" id = ").Append(id.Value);
                and = true;
            }
            if (conds.Length > 0)
            {
                sql.Append(" where");
                sql.Append(conds.ToString());
            }
            sql.Append(" order by id");
            // Without getAll only the row with the highest id among the matches is read. With
            // getAll every matching row is returned in ascending id order.
            if (!getAll)
                sql.Append(" desc limit 1");

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            // An empty result returns false and leaves forumSettingsList null; the reader is
            // closed on this path as well.
            if (reader == null || !reader.Read())
            {
                DatabaseReader.close(reader);
                return false;
            }
            forumSettingsList = new List<ZeissForumSettings>();
            do
            {
                long? forum_settings__id = reader.GetInt64(0);
                bool forum_settings__use_one_account = reader.GetBoolean(1);
                string xml = reader.GetString(2);

                // An empty xml column yields a default ZeissForumSettings instead of a
                // deserialized one.
                ZeissForumSettings check = null;
                if (!string.IsNullOrEmpty(xml))
                    check = NORMETOAdmin.XmlDeserializeFromString<ZeissForumSettings>(xml);
                else
                    check = new ZeissForumSettings();
                // id and useOneAccount come from their own columns and overwrite whatever the
                // deserialized xml held.
                check.id = forum_settings__id;
                check.useOneAccount = forum_settings__use_one_account;
                forumSettingsList.Add(check);
            } while (reader.Read());
            reader.Close();

            return true;
        }

        /// <summary>
        /// inserts the given record into the forum_settings table and sets its id
        /// </summary>
        public bool forumSettingsInsert(ZeissForumSettings forumSettings)
        {
            if (forumSettings == null)
                return false;

            // The whole object is serialized to XML with ZeissForumSettings.CreateOverrider() and
            // stored in the xml column; use_one_account is stored in its own column too.
            StringBuilder sql = new StringBuilder().Append(
                "insert into forum_settings (use_one_account, xml) values (")
                .Append(validateBool(forumSettings.useOneAccount)).Append(",")
                .Append(validateStr(Utilities.XmlSerializeToString(forumSettings, true, ZeissForumSettings.CreateOverrider())))
                .Append(")");

            if (SqlHandler.MainDatabaseHandler().runUpdate(sql.ToString()) == 1)
            {
                List<ZeissForumSettings> tempForums;
                // Reads back the row with the highest id and copies its id into the caller's
                // object. This assumes that row is the one just inserted.
                bool ret = forumSettingsSelect(null, false, out tempForums);
                if (!ret)
                    return false;
                forumSettings.id = tempForums[0].id;
            }
            else
                return false;

            return true;
        }

        public bool forumSettingsUpdate(ZeissForumSettings forumSettings)
        {
            if (forumSettings == null)
                return false;

            // An object without an id cannot be matched to a row, so it is rejected before any
            // query.
            if (!forumSettings.id.HasValue)
                return false;

            List<ZeissForumSettings> forumSettingsList;
            // Confirms the row exists before writing; a missing row returns false without running
            // the update.
            bool forum_exist = forumSettingsSelect(forumSettings.id, false, out forumSettingsList);
         
            if (!forum_exist)
                return false;

            StringBuilder sql = new StringBuilder().Append("update forum_settings set")
                .Append(" use_one_account=").Append(validateBool(forumSettings.useOneAccount))
                .Append(",xml=").Append(validateStr(Utilities.XmlSerializeToString(forumSettings, true, ZeissForumSettings.CreateOverrider())))
                .Append(" where id = ").Append(forumSettings.id.Value);

            // Success requires exactly one affected row.
            if (SqlHandler.MainDatabaseHandler().runUpdate(sql.ToString()) != 1)
                return false;

            return true;
        }

        public bool forumSettingsDelete(long? id)
        {
            if (!id.HasValue)
                return false;

            List<ZeissForumSettings> tempDevList;
            bool dev_exist = forumSettingsSelect(id.Value, false, out tempDevList);
            // Existence is judged from the returned list; a null or empty list returns false
            // before the delete is run.
            if (tempDevList == null || tempDevList.Count < 1)
                return false;

            StringBuilder sql = new StringBuilder().Append("delete from forum_settings where");
            sql.Append(" id = ").Append(id.Value);

            if (SqlHandler.MainDatabaseHandler().runUpdate(sql.ToString()) != 1)
                return false;

            return true;
        }

        /// <summary>
        /// Reads the accession_number from the settings row with the highest id, returns that value
        /// and stores it plus one. A stored 41 is returned as 41 and the row is updated to 42.
        /// accessionNumber keeps the read value even when the update fails and false is returned.
        /// </summary>
        public bool forumSettingsGetAndIncrAccessionNum(out long? accessionNumber)
        {
            accessionNumber = null;

            // Only the latest settings row, by id, holds the counter that is read and advanced.
            StringBuilder sql = new StringBuilder().Append("select id, accession_number from forum_settings order by id desc limit 1");
            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            long id = 0;
            if (reader == null || !reader.Read())
            {
                DatabaseReader.close(reader);
                return false;
            }
            id = reader.GetInt64(0);
            accessionNumber = reader.GetInt64(1);
            reader.Close();

            if (!accessionNumber.HasValue)
                return false;

            // The same builder is cleared and reused for the update statement.
            sql.Length = 0;
            long access_num = accessionNumber.Value + 1;
            sql.Append("update forum_settings set accession_number=" + access_num + " where id=" + id);

            if (SqlHandler.MainDatabaseHandler().runUpdate(sql.ToString()) != 1)
                return false;

            return true;
        }

        #region forum user

        /// <summary>
        ///  Selects the forum users matching the given conditions
        /// </summary>
        public bool forumUserSelect(long? id, bool? enabled, bool? isMainAccount,int? ralnedorEmpid, bool getAll, out List<ZeissForumUser> forumUserList)
        {
            forumUserList = null;
            // At least one of getAll, id, ralnedorEmpid or isMainAccount is required. A call
            // filtering only on enabled returns false without querying.
            if (!getAll && !id.HasValue && !ralnedorEmpid.HasValue && !isMainAccount.HasValue)
                return false;
            StringBuilder sql = new StringBuilder().Append("select id, ralnedor_empid, enabled, is_main_account, username, password from forum_user");

            StringBuilder conds = new StringBuilder();
            bool and = false;
            // Filters are joined with " and" in the order id, enabled, is_main_account,
            // ralnedor_empid. With enabled and ralnedorEmpid 7 the clause reads "where enabled = …
            // and ralnedor_empid = 7".
            if (id.HasValue)
            {
                conds.Append(" id = ").Append(id.Value);
                and = true;
            }
            if (enabled.HasValue)
            {
                if (and)
                {
                    conds.Append(" and");
                    and = false;
                }
                conds.Append(" enabled = ").Append(validateBool(enabled.Value));
                and = true;
            }
            if (isMainAccount.HasValue)
            {
                if (and)
                {
                    conds.Append(" and");
                    and = false;
                }
                conds.Append(" is_main_account = ").Append(validateBool(isMainAccount.Value));
                and = true;
            }
            if (ralnedorEmpid.HasValue)
            {
                if (and)
                {
                    conds.Append(" and");
                    and = false;
                }
                conds.Append(" ralnedor_empid = ").Append(ralnedorEmpid.Value);
                and = true;
            }
            if (conds.Length > 0)
            {
                sql.Append(" where");
                sql.Append(conds.ToString());
            }
            sql.Append(" order by id");
            // As in forumSettingsSelect, without getAll only the highest-id match is returned.
            if (!getAll)
                sql.Append(" desc limit 1");

            DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            if (reader == null || !reader.Read())
            {
                DatabaseReader.close(reader);
                return false;
            }
            forumUserList = new List<ZeissForumUser>();
            do
            {
                long? forum_user__id = reader.GetInt64(0);
                // Columns are read by position, so this order must follow the column list in the
                // select text above.
                int? forum_user__ralnedor_empid = reader.GetInt32(1);
                bool forum_user__enabled = reader.GetBoolean(2);
                bool forum_user__is_main_account = reader.GetBoolean(3);
                string forum_user__username = reader.GetString(4);
                string forum_user__password = reader.GetString(5);

                ZeissForumUser check = new ZeissForumUser();
                check.id = forum_user__id;
                check.ralnedor_empid = forum_user__ralnedor_empid;
                check.enabled = forum_user__enabled;
                check.isMainAccount = forum_user__is_main_account;
                check.Username= forum_user__username;
                check.Password = forum_user__password;
                forumUserList.Add(check);
            } while (reader.Read());
            reader.Close();

            return true;
        }

        /// <summary>
        /// inserts the given record into the forum_user table and sets its id
        /// </summary>
        public bool forumUserInsert(ZeissForumUser forumUser)
        {
            // forumUser.ralnedor_empid must hold a value; reading .Value on an empty nullable
            // throws InvalidOperationException.
            if (forumUser == null)
                return false;

            // Values are written in the same order as the column list: ralnedor_empid, enabled,
            // is_main_account, username, password.
            StringBuilder sql = new StringBuilder().Append(
                "insert into forum_user (ralnedor_empid, enabled, is_main_account, username, password) values (")
                .Append(forumUser.ralnedor_empid.Value).Append(",")
                .Append(validateBool(forumUser.enabled)).Append(",")
                .Append(validateBool(forumUser.isMainAccount)).Append(",")
                .Append(validateStr(forumUser.Username)).Append(",")
                .Append(validateStr(forumUser.Password)).
                Append(")");

            if (SqlHandler.MainDatabaseHandler().runUpdate(sql.ToString()) == 1)
            {
                List<ZeissForumUser> tempForums;
                // Looks up the highest-id user for the same ralnedor_empid and copies that id into
                // forumUser as the new row's id.
                bool ret = forumUserSelect(null, null, null, forumUser.ralnedor_empid.Value, false, out tempForums);
                if (!ret)
                    return false;
                forumUser.id = tempForums[0].id;
            }
            else
                return false;

            return true;
        }

        public bool forumUserUpdate(ZeissForumUser forumUser)
        {
            if (forumUser == null)
                return false;

            if (!forumUser.id.HasValue)
                return false;

            List<ZeissForumUser> forumUserList;
            // Confirms a user with this id exists before updating. ralnedor_empid must have a
            // value, because the update below reads .Value.
            bool forum_exist = forumUserSelect(forumUser.id.Value, null, null, null, false, out forumUserList);
         
            if (!forum_exist)
                return false;

            StringBuilder sql = new StringBuilder().Append("update forum_user set")
                .Append(" ralnedor_empid=").Append(forumUser.ralnedor_empid.Value)
                .Append(",enabled=").Append(validateBool(forumUser.enabled))
                .Append(",is_main_account=").Append(validateBool(forumUser.isMainAccount))
                .Append(",username=").Append(validateStr(forumUser.Username))
                .Append(",password=").Append(validateStr(forumUser.Password))
                .Append(" where id = ").Append(forumUser.id.Value);

            // Every column is rewritten from the object; success means exactly one row changed.
            if (SqlHandler.MainDatabaseHandler().runUpdate(sql.ToString()) != 1)
                return false;

            return true;
        }

        public bool forumUserDelete(long? id)
        {
            if (!id.HasValue)
                return false;

            List<ZeissForumUser> tempDevList;
            bool dev_exist = forumUserSelect(id.Value, null, null, null, false, out tempDevList);
            // Existence comes from the returned list, as in forumSettingsDelete.
            if (tempDevList == null || tempDevList.Count < 1)
                return false;

            StringBuilder sql = new StringBuilder().Append("delete from forum_user where");
            sql.Append(" id = ").Append(id.Value);

            if (SqlHandler.MainDatabaseHandler().runUpdate(sql.ToString()) != 1)
                return false;

            return true;
        }

        #endregion
        #endregion


        /// <summary>
        /// A sync object with fixed scheduling: it runs every 1 day and retries every 1 hour. It
        /// serializes to XML under the element name "so".
        /// </summary>
        [Serializable]
        [XmlType("so")]
        [XmlRoot("so")]
        public class AlterTables_SyncObj : Sync.SyncObject 
        {
            /// <summary>
            /// Template is created lazily, once, with a double-checked lock; every caller gets the
            /// same shared instance.
            /// </summary>
            private static bool templateIsInit = false;
            private static readonly object templateLockObj = new object();
            private static AlterTables_SyncObj template = null;
            public static AlterTables_SyncObj Template
            {
                get
                {
                    if (!templateIsInit)
                    {
                        lock (templateLockObj)
                        {
                            if (!templateIsInit)
                            {
                                template = new AlterTables_SyncObj();
                                templateIsInit = true;
                            }
                        }
                    }
                    return template;
                }
            }

            /// <summary>
            /// The interval properties are constants and are excluded from XML serialization, so
            /// they never round-trip through stored data.
            /// </summary>
            [XmlIgnore]
            public override Sync.SyncObject.IntervalType PerformIntervalTypeProp { get { return IntervalType.Days; } }
            [XmlIgnore]
            public override int PerformIntervalValue { get { return 1; } }
            [XmlIgnore]
            public override Sync.SyncObject.IntervalType RetryIntervalTypeProp { get { return IntervalType.Hours; } }
            [XmlIgnore]
            public override int RetryIntervalValue { get { return 1; } }
        }

        /// <summary>
        /// Equals uint.MaxValue, 4294967295, widened to long.
        /// </summary>
        public static long max_file_size = (long)uint.MaxValue;
        private static readonly object recFieldLockObj = new object();
        private static List<Field> fieldList = null;

        #region MedRec Functions
        /// <summary>
        /// The medical-record settings as the program holds them (NORMETOAdmin.Admin.AppDataCont).
        /// </summary>
        public static MedRecSettings getMedRecSettings()
        {
            return NORMETOAdmin.Admin.AppDataCont.getMedRecSettings();
        }

        /// <summary>
        /// Caches one medical-record template and its field list sorted four ways: by fid, type,
        /// text and description. Calls to getData are serialized per instance through lockObj.
        /// </summary>
        public class MedRecSettings 
        {
            private readonly object lockObj = new object();
            public string medRecTemplateId;
            public MedRecTemplate medRecTemplate;
            public List<Field> fieldListFidSorted;
            public List<Field> fieldListTypeSorted;
            public List<Field> fieldListTextSorted;
            public List<Field> fieldListDescSorted;

            [NonSerialized]
            private static IComparer<MedRecSettings> TemplateIdComparer;

            public MedRecSettings()
            {
            }

            /// <summary>
            /// Loads the given template right away; a null or empty id falls back to the program's
            /// current template.
            /// </summary>
            public MedRecSettings(string templateId, List<DataType> dataTypeList)
            {
                getData(templateId, dataTypeList);
            }

            /// <summary>
            /// Passes a null template id. Once a template id is stored, getData2 returns without
            /// reloading.
            /// </summary>
            public void getData(List<DataType> dataTypeList)
            {
                getData(null, dataTypeList);
            }

            public void getData(string templateId, List<DataType> dataTypeList)
            {
                lock (lockObj)
                {
                    getData2(templateId, dataTypeList);
                }
            }

            /// <summary>
            /// Resolves the template id, reloads the template when the id differs from the stored
            /// one, and rebuilds the sorted field lists when they are needed.
            /// </summary>
            private void getData2(string templateId, List<DataType> dataTypeList)
            {
                // With no id given, the current template id is fetched only when none is stored
                // yet. If one is stored, templateId stays empty and the method returns without
                // changes.
                if (string.IsNullOrEmpty(templateId))
                {
                    if (string.IsNullOrEmpty(medRecTemplateId))
                        templateId = NORMETOAdmin.Admin.getCurrentTemplateID();
                    if (string.IsNullOrEmpty(templateId))
                        return;
                }

                // True on first load (no stored id) or when the ordinal string comparison finds a
                // different id.
                bool templateChanged = medRecTemplateId == null ||
                    (medRecTemplateId != null && !string.Equals(medRecTemplateId, templateId));

                medRecTemplateId = templateId;
                // The new id is stored before loading. If getTemplate_2 returns null,
                // medRecTemplate becomes null and the field lists keep their previous contents.
                if(templateChanged)
                    medRecTemplate = NORMETOAdmin.Admin.getTemplate_2(NORMETOAdmin.MedRecDataType.All, medRecTemplateId);

                // Field lists are rebuilt only when a template is loaded, the requested data types
                // include Field (or ValneVo.NotNullOrEmpty fails for dataTypeList), and either the
                // template changed or the lists were never built.
                if (medRecTemplate != null && 
                    (!ValneVo.NotNullOrEmpty(dataTypeList) || ValneVo.Contains<DataType>(dataTypeList, DataType.Field)) &&
                    (templateChanged || fieldListFidSorted == null))
                {
                    // Each sorted list is a separate copy made from the same field list, so
                    // sorting one leaves the others in their own order.
                    List<Field> fieldList = NORMETOArray.ToList(medRecTemplate.FieldArray, false);
                    fieldListFidSorted = ValneVo.getNewList<Field>(fieldList);
                    ValneVo.Sort<Field>(ref fieldListFidSorted, Field.CompareFid());

                    fieldListTypeSorted = ValneVo.getNewList<Field>(fieldList);
                    ValneVo.Sort<Field>(ref fieldListTypeSorted, Field.CompareType());

                    fieldListTextSorted = ValneVo.getNewList<Field>(fieldList);
                    ValneVo.Sort<Field>(ref fieldListTextSorted, Field.CompareText());

                    fieldListDescSorted = ValneVo.getNewList<Field>(fieldList);
                    ValneVo.Sort<Field>(ref fieldListDescSorted, Field.CompareDesc());
                }

            }

            /// <summary>
            /// Creates the shared comparer on first use; it orders settings by medRecTemplateId
            /// with NORMETOString.CompareNormal().
            /// </summary>
            public static IComparer<MedRecSettings> CompareTemplateId() { if (TemplateIdComparer == null) TemplateIdComparer = new ComparerClasses.CompareTemplateId(); return TemplateIdComparer; }
            public class ComparerClasses
            {
                public class CompareTemplateId : IComparer<MedRecSettings>
                {
                    public int Compare(MedRecSettings a, MedRecSettings b) { return CompareStatic(a, b); }
                    public static int CompareStatic(MedRecSettings a, MedRecSettings b) { return NORMETOString.CompareNormal().Compare(a.medRecTemplateId, b.medRecTemplateId); }
                }
            }


            /// <summary>
            /// Kinds of template data a caller can ask getData for. Only Field is checked in this
            /// code.
            /// </summary>
            public enum DataType
            {
                Field,
                FieldPage,
                F9s,
                RecTabPage
            }
        }

      
        /// <summary>
        /// An immutable triple of fid, type and value. It is ordered through its two lazily created
        /// comparers.
        /// </summary>
        public class MedCompValue
        {
            private string fid;
            private int type;
            private string value;

            private static IComparer<MedCompValue> FidComparer;
            private static IComparer<MedCompValue> TypeComparer;

            public MedCompValue(string fid, int type, string value)
            {
                this.fid = fid;
                this.type = type;
                this.value = value;
            }

            public static IComparer<MedCompValue> CompareFid() { if (FidComparer == null) FidComparer = new ComparerClasses.CompareFid(); return FidComparer; }
            public static IComparer<MedCompValue> CompareType() { if (TypeComparer == null) TypeComparer = new ComparerClasses.CompareType(); return TypeComparer; }
            public class ComparerClasses
            {
                public class CompareFid : IComparer<MedCompValue>
                {
                    /// <summary>
                    /// Uses string.Compare with the current culture; a null fid sorts before any
                    /// non-null fid.
                    /// </summary>
                    public int Compare(MedCompValue a, MedCompValue b) { return string.Compare(a.fid, b.fid); }
                }
                public class CompareType : IComparer<MedCompValue>
                {
                    /// <summary>
                    /// Orders by the integer type through NORMETOInt.CompareNormal().
                    /// </summary>
                    public int Compare(MedCompValue a, MedCompValue b) { return NORMETOInt.CompareNormal().Compare(a.type, b.type); }
                }
            }
        }

      

        #endregion


      
    }

  
}
