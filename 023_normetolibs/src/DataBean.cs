using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using normeto.libs.Canadian_Claim_Integrations.Manitoba;
using normeto.libs.Canadian_Claim_Integrations.Ontario;
using normeto.libs.Canadian_Claim_Integrations.Objects;

namespace normeto.libs
{
    /// <summary>
    /// Performs required DataBean actions repetitively
    /// </summary>
    public partial class DataBean
    {
        private string userlognum;
        /// <summary>
        /// Active SQL connection string
        /// </summary>
        public string connectionString;

        private string database;
        private string mysqlversion;
        private string mcslognum;
        private int mcs_log_count;
        /// <summary>
        /// Last retrieved server date.  Date is updated when function updateServerTime is called.
        /// </summary>
        public DateTime? serverTime_last;
        /// <summary>
        /// The System.Environment.TickCount often when serverTime_last was set
        /// </summary>
        public int? serverTime_lastTickCount;
        /// <summary>
        /// Time in seconds for how long to save on to last retrieved server time
        /// </summary>
        private const int RECHECK_SECS = 300;

        /// <summary>
        /// Creates an hLink cad id entry which holds transactions that are sent with a particular CADID and Institution ID
        /// </summary>
        /// <param name="cadType"></param>
        /// <param name="active"></param>
        /// <returns></returns>
        public bool CreateCadType(NORMETOAdmin.CadType cadType, bool active)
        {
            // The Cad id of the type requested to be created
            int cad_type_id = (int)cadType;

            // Check if cad type id already exists
            string command = "Select CAD_Type_id from hlink_codes where CAD_Type_id=" + cad_type_id + ";";
            // Insert query if needed
            string insert = "Insert into hlink_codes (CAD_Type_id, CAD_Ins_id, Active) Values (" + cad_type_id + ", 0, 1);";
            // Update cad id if it already exists
            string update = "Update hlink_codes set Active = " + Convert.ToInt32(active) + " where CAD_Type_id = " + cad_type_id + ";";

            // Whether a row exists decides between inserting and updating. A new row is always
            // created active with institution ID 0, and the active flag only takes effect when the
            // row already exists.
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);

            // CAD Type not found
            if (resultSet == null || !resultSet.Read())
            {
                try
                {
                    DatabaseReader.close(resultSet);
                }
                catch
                {
                }
                // True only when the insert affected at least one row.
                return SqlHandler.MainDatabaseHandler().runUpdate(insert, false) > 0;
            }
            // CAD Type Found
            else
            {
                DatabaseReader.close(resultSet);
                return SqlHandler.MainDatabaseHandler().runUpdate(update, false) > 0; 
            }
        }



        /// <summary>
        /// returns setting segment from database
        /// </summary>
        /// <param name="CadType"></param>
        /// <returns></returns>
        public hLinkBaseSegment getCanadaSettings(NORMETOAdmin.CadType CadType)
        {
            // The settings record is the type 0 row for the channel. Rows with type 1 and above
            // hold schedule codes.
            string command = "SELECT xml FROM hlink_codes WHERE type=0 and CAD_Type_id=" + (int)CadType;
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            string xml = "";
            if (resultSet != null && resultSet.Read())
            {
                xml = getString(resultSet, 0, null);
                if (xml == null)
                    xml = "";
            }
            DatabaseReader.close(resultSet);
            hLinkBaseSegment bs = null;

            if (CadType == NORMETOAdmin.CadType.Ohip)
            {
                bs = NORMETOAdmin.Deserialize<OhipBaseSegment>(xml, true);
                // Ohip and Mhsal fall back to a fresh default segment when nothing deserializes.
                // Any other channel can return null.
                if (bs == null) bs = new OhipBaseSegment();
            }
            else if (CadType == NORMETOAdmin.CadType.Mhsal)
            {
                bs = NORMETOAdmin.Deserialize<MhsalBaseSegment>(xml, true);
                if (bs == null) bs = new MhsalBaseSegment();
            }
            else //default type
                bs = NORMETOAdmin.Deserialize<hLinkBaseSegment>(xml, true);

            return bs;
        }

        /// <summary>
        /// Updates or inserts new settings into soc server
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="insert"></param>
        /// <returns></returns>
        public bool saveCanadaSettings(NORMETOAdmin.CadType cadType, hLinkBaseSegment settings, bool insert)
        {
            // xml stays null for any channel other than Hlink, Ohip and Mhsal.
            string xml = null;
            if(cadType == NORMETOAdmin.CadType.Hlink)
            {
                xml = NORMETOAdmin.Serialize<hLinkBaseSegment>(settings);
            }
            else if (cadType == NORMETOAdmin.CadType.Ohip)
            {
                xml = NORMETOAdmin.Serialize<OhipBaseSegment>((OhipBaseSegment)settings);
            }
            else if (cadType == NORMETOAdmin.CadType.Mhsal)
            {
                xml = NORMETOAdmin.Serialize<MhsalBaseSegment>((MhsalBaseSegment)settings);
            }
            string command = "";
            // Settings rows are stored with type 0, the same type that getCanadaSettings and the
            // update below filter on.
            int count = 0;
            if (insert)
                command = "Delete from hlink_codes where CAD_Type_id=2;INSERT INTO hlink_codes (xml, type, CAD_Type_id, CAD_Ins_id, Active) VALUES (" + validateStr(xml) +
                    "," + count.ToString() + ", " + (int)cadType + ", " + settings.CAD_Insid.ToString() + ", 1)";
            else
                command = "UPDATE hlink_codes SET xml=" + validateStr(xml) + ", CAD_Ins_id=" + settings.CAD_Insid.ToString() + " WHERE type=0 and CAD_Type_id=" + (int)cadType;
            // An update that matches no type 0 row affects nothing and returns false, so the first
            // save for a channel has to pass insert as true.
            return SqlHandler.MainDatabaseHandler().runUpdate(command, false) > 0;
        }
        
        /// <summary>
         /// Saves OHIP Private key
         /// </summary>
         /// <param name="data"></param>
         /// <returns></returns>
         public bool SaveCanadaPrivateKey(NORMETOAdmin.CadType cadType, byte[] data)
         {
             string command = "UPDATE hlink_codes SET private_key=?";
             return SqlHandler.MainDatabaseHandler().runSaveFile(command, data) > 0;
         }

         public byte[] GetCanadaPrivateKey(NORMETOAdmin.CadType cadType)
         {
             string command = "SELECT private_key FROM hlink_codes";
             DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
             // With no row, null is returned.
             if (resultSet == null || !resultSet.Read())
             {
                 return null;
             }
             byte[] data = null;
             // Every row is read and only the last blob is kept.
             do
             {
                 data = resultSet.getBlob(0, null);
             } while (resultSet.Read());
             return data;
         }

        /// <summary>
        /// Checks if CAD has an institution identification, if it has type = CADID
        /// </summary>
        /// <returns></returns>
        public bool checkCADhasIns(NORMETOAdmin.CadType cadType)
        {
            int cad_type_id = (int)cadType;
            string command = "Select CAD_Ins_id From hlink_codes Where CAD_Type_id=" + cad_type_id + " and Active=1;";
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
             if (resultSet != null) {
                    if (resultSet.Read())
                    {
                        // Both an empty value and "0" count as no institution ID, 0 being what
                        // CreateCadType inserts. Only the first active row read is checked.
                        if(resultSet[0].ToString() != "" && resultSet[0].ToString() != "0")
                        {
                            resultSet.Close();
                            return true;
                        }
                    }
             }
            // CAD Ins ID not valid
            return false;
        }

        /// <summary>
        /// Returns list of CAD types that have institution IDs with them, array has 2 values, array[0] = Ins_id and array[1] = CAD_Type_ID
        /// </summary>
        /// <returns></returns>
        public List<string[]> getCADTypeW_Ins()
        {
            List<string[]> result = new List<string[]>();
            string command = "Select CAD_Ins_id, CAD_Type_id From hlink_codes Where Active=1;";
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            while (resultSet != null && resultSet.Read()) {
                // Index 0 is the institution ID and index 1 the type ID, both as text. Rows with
                // institution ID 0 are included too.
                result.Add(new string[] { resultSet[0].ToString(), resultSet[1].ToString() });
            }
            DatabaseReader.close(resultSet);

            return result;
        }
        /// <summary>
        /// Returns institution ID associated with CAD type
        /// </summary>
        /// <returns></returns>
        public int getCanadaInsid(NORMETOAdmin.CadType cadType)
        {
            int insid = 0;
            string command = "Select CAD_Ins_id from hlink_codes where CAD_Type_id=" + ((int)cadType).ToString();
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            // Check for valid Ins id
            if (resultSet != null && resultSet.Read())
            {
                // int.Parse throws if the column text is not an integer. If no row exists, 0 is
                // returned, the same value that means no institution ID.
                insid = int.Parse(resultSet[0].ToString());
            }
            DatabaseReader.close(resultSet);

            return insid;
        }
        /// <summary>
        /// Gets a cad type by institution id, Undefined if not found
        /// </summary>
        /// <param name="insid"></param>
        /// <returns></returns>
        public NORMETOAdmin.CadType getCadTypeByInsid(int insid)
        {
            NORMETOAdmin.CadType cadType = NORMETOAdmin.CadType.Undefined;
            // Rows with institution ID 0 are excluded, so an insid of 0 always gives Undefined.
            string command = "Select CAD_Type_id from hlink_codes where CAD_Ins_id != 0 and CAD_Ins_id=" + insid;
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (resultSet != null && resultSet.Read())
                cadType = (NORMETOAdmin.CadType)int.Parse(resultSet[0].ToString());
            DatabaseReader.close(resultSet);
            return cadType;
        }

        /// <summary>
        /// Checks if a CAD transaction exists by Database ID
        /// </summary>
        /// <param name="cadType"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool checkCanadaTransExistsByID(NORMETOAdmin.CadType cadType, int id)
        {
            string command = "Select id from hlink_trans where id=" + id.ToString() + 
                " and CAD_Type_ID=" + ((int)cadType).ToString() + ";";
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (resultSet == null || !resultSet.Read()) {

                DatabaseReader.close(resultSet);
                return false;
            }
            DatabaseReader.close(resultSet);
            return true;
        }

        /// <summary>
        /// Check if trans exists by the transaction ID number
        /// </summary>
        /// <param name="cadType"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool checkCanadaTransExistsByTransID(NORMETOAdmin.CadType cadType, int id)
        {
            string command = "Select transID from hlink_trans where transID=" + id.ToString() +
                " and CAD_Type_ID=" + ((int)cadType).ToString() + ";";
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (resultSet == null || !resultSet.Read())
            {
                DatabaseReader.close(resultSet);
                return false;
            }
            DatabaseReader.close(resultSet);
            return true;
        }

        /// <summary>
        /// Returns a trans object for the specified id and type
        /// </summary>
        /// <param name="CadType"></param>
        /// <param name="transNumber"></param>
        /// <returns></returns>
        public hLinkTransaction getCanadaTrans(NORMETOAdmin.CadType CadType, string transNumber)
        {
            // Only id filters the row. CadType just picks the class the XML is deserialized into.
            string command = "SELECT id, data, createDate, transID, locid, is_deleted FROM hlink_trans WHERE id=" + validateStr(transNumber) + ";";
            // If CadType is not Ohip, Hlink or Mhsal, this empty instance is the one the column
            // values are applied to.
            hLinkTransaction trans = new hLinkTransaction();
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (resultSet == null || !resultSet.Read())
            {
                DatabaseReader.close(resultSet);
                return null;
            }
            // With several rows, the last one read is returned.
            do
            {
                long id = resultSet.GetInt64(0, null);
                string xml = resultSet.GetString(1, null);
                DateTime date = resultSet.GetDateTime(2, null);
                int tn = resultSet.GetInt32(3, null);
                int locid = resultSet.GetInt32(4, null);

                if (CadType == NORMETOAdmin.CadType.Ohip)
                    trans = NORMETOAdmin.Deserialize<OhipTransaction>(xml, true);
                else if (CadType == NORMETOAdmin.CadType.Hlink)
                    trans = NORMETOAdmin.Deserialize<hLinkTransaction>(xml, true);
                else if (CadType == NORMETOAdmin.CadType.Mhsal)
                    trans = NORMETOAdmin.Deserialize<MHSALTransaction>(xml, true);

                // Column values override the same fields inside the stored XML, so the table row
                // decides id, date, claim number, location and deleted flag.
                trans.Id = id;
                trans.CreateDate = date;
                trans.TransID = tn;
                trans.BaseSegment.Locid = locid;
                trans.Is_Deleted = resultSet.GetBoolean(5, null);
            } while (resultSet.Read());
            DatabaseReader.close(resultSet);
            return trans;
        }

        /// <summary>
        /// returns hLinkTransaction list for the particular Caid type ordered by date with most recent and transID number in reverse order
        /// IE 8,7,6,5,4,3,2,1... date(most recent)...date(oldest)
        /// </summary>
        /// <param name="cadType"></param>
        /// <param name="is_deleted"></param>
        /// <returns></returns>
        public List<hLinkTransaction> getCanadaTrans(NORMETOAdmin.CadType cadType, bool is_deleted = false)
        {
            // Deleted and active transactions are never returned together; is_deleted picks
            // exactly one of the two sets.
            string command = "SELECT id, data, createDate, transID, locid, is_deleted FROM hlink_trans WHERE CAD_Type_id=" + ((int)cadType).ToString() 
                + " AND is_deleted=" + validateBool(is_deleted) + " ORDER BY createDate DESC";
            List<hLinkTransaction> list = new List<hLinkTransaction>();
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (resultSet != null && resultSet.Read())
            {
                do
                {
                    long id = resultSet.GetInt64(0, null);
                    string xml = resultSet.GetString(1, null);
                    // .Value throws if createDate is null.
                    DateTime date = getDate(resultSet, 2, null).Value;
                    int tn = resultSet.GetInt32(3, null);
                    hLinkTransaction trans = null;

                    // CadType has to be Ohip, Hlink or Mhsal. For any other type trans stays null
                    // and the next property access throws.
                    if (cadType == NORMETOAdmin.CadType.Ohip)
                        trans = NORMETOAdmin.Deserialize<OhipTransaction>(xml, true);
                    else if (cadType == NORMETOAdmin.CadType.Hlink)
                        trans = NORMETOAdmin.Deserialize<hLinkTransaction>(xml, true);
                    else if (cadType == NORMETOAdmin.CadType.Mhsal)
                        trans = NORMETOAdmin.Deserialize<MHSALTransaction>(xml, true);

                    // The table's id and date take precedence over whatever the XML holds.
                    if (trans.Id != id)
                        trans.Id = id;

                    if (trans.CreateDate != date)
                        trans.CreateDate = date;

                    trans.BaseSegment.Locid = resultSet.GetInt32(4, null);
                    trans.Is_Deleted = resultSet.GetBoolean(5, null);
                    trans.TransID = tn;
                    list.Add(trans);
                } while (resultSet.Read());
            }
            DatabaseReader.close(resultSet);
            return list;
        }

        /// <summary>
        /// Returns list of transactions for the particular Caid type and locid with hLink status specified in order of date
        /// IE 8,7,6,5,4,3,2,1... date(most recent)...date(oldest)
        /// </summary>
        /// <param name="CadType"></param>
        /// <param name="locid"></param>
        /// <param name="status"></param>
        /// <param name="is_deleted"></param>
        /// <returns></returns>
        public List<hLinkTransaction> getCanadaTrans(NORMETOAdmin.CadType CadType, int locid, hLinkTransaction.TransStatus status, 
            bool allOthersOrSelect, bool is_deleted = false)
        {
            // When allOthersOrSelect is true the filter becomes "!", so the clause reads "Status
            // != n" and returns every status except the one given. Otherwise it reads "Status = n"
            // and returns only that status. A locid of 0 skips the location filter and returns
            // every location.
            try {
                string filter = "";
                if (allOthersOrSelect)
                    filter = "!";
                //locid = 0 is a special case that will return all transactions if the user has permissions
                // Retrieves all transactions matching chosen status if check all transactions is set
                string command = "SELECT id, data, createDate, transID, locid, is_deleted FROM hlink_trans Where CAD_Type_id=" + ((int)CadType).ToString() 
                    + " and Status "+ filter + "= " + ((int)status).ToString() + " AND is_deleted=" + validateBool(is_deleted) 
                    + " ORDER BY createDate DESC";
                // Retrieves all transactions matching chosen status if check all transactions is not set
                if(locid != 0)
                    command = "SELECT id, data, createDate, transID, locid, is_deleted FROM hlink_trans Where CAD_Type_id=" + ((int)CadType).ToString()
                    + " and Status "+ filter + "= " + ((int)status).ToString() + " and locid="+locid +" AND is_deleted=" + validateBool(is_deleted)
                    + " ORDER BY createDate DESC";

                List<hLinkTransaction> transList = new List<hLinkTransaction>();
                DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
                if (resultSet != null)
                {
                    // A failure while reading rows closes the reader and still returns the rows
                    // collected so far. Only a failure outside this block makes the method return
                    // null.
                    try
                    {
                        while (resultSet.Read())
                        {
                            long id = resultSet.GetInt64(0, null);
                            string xml = resultSet.GetString(1, null);
                            DateTime date = getDate(resultSet, 2, null).Value;
                            int tn = resultSet.GetInt32(3, null);
                            hLinkTransaction trans = null;
                            if (CadType == NORMETOAdmin.CadType.Ohip)
                                trans = (hLinkTransaction)NORMETOAdmin.Deserialize<OhipTransaction>(xml, true);
                            else if (CadType == NORMETOAdmin.CadType.Hlink)
                                trans = (hLinkTransaction)NORMETOAdmin.Deserialize<hLinkTransaction>(xml, true);
                            else if (CadType == NORMETOAdmin.CadType.Mhsal)
                                trans = (hLinkTransaction)NORMETOAdmin.Deserialize<MHSALTransaction>(xml, true);

                            if (trans.Id != id)
                                trans.Id = id;

                            if (trans.CreateDate != date)
                                trans.CreateDate = date;

                            trans.BaseSegment.Locid = resultSet.GetInt32(4, null);
                            trans.Is_Deleted = resultSet.GetBoolean(5, null);
                            trans.TransID = tn;
                            transList.Add(trans);
                        }
                        DatabaseReader.close(resultSet);
                    }
                    catch (Exception)
                    {
                        DatabaseReader.close(resultSet);
                    }
                }
                return transList;
            } catch (Exception ex) {
                Console.WriteLine(ex.ToString());
                return null;
            }
            
        }


        //<summary>
        //returns next available claim number
        //</summary>
        // <param name="cadType"></param>
        // <returns></returns>
        internal int getCanadaTransNumber(NORMETOAdmin.CadType cadType)
        {
            // Gets last transaction ID with particular CAD ID, if no scripts are found, starts at 0
            string command = "SELECT transID FROM hlink_trans where CAD_Type_ID=" + (int)cadType + " ORDER BY transID DESC LIMIT 1";
            // The next claim number is the highest transID for this channel plus one, counted
            // separately per channel. With no rows it starts at 1; if the highest is 41, it
            // returns 42.
            int tn = 0;
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (resultSet != null && resultSet.Read())
            {
                tn = resultSet.GetInt32(0, null);
            }
            tn++;
            DatabaseReader.close(resultSet);
            return tn;
        }
        /// <summary>
        /// Retrieves a specific column value from the transaction list
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public string getCanadaTransColValue(string id, NORMETOAdmin.CadType type, string column)
        {
            try {
                // A column name cannot be passed as a value, so it is limited to a plain
                // identifier. Anything else returns "".
                if (column == null || !Regex.IsMatch(column, "^[A-Za-z_][A-Za-z0-9_]*$"))
                    return "";
                string command = "Select " + column + " from hlink_trans WHERE id=" + validateStr(id) + " and CAD_Type_id=" + ((int)type);
                string result = "";
                DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
                // With several rows, the last value read is returned.
                while (resultSet != null && resultSet.Read()) {
                    result = resultSet.GetString(0, null);
                }
                DatabaseReader.close(resultSet);
                return result;
            } catch (Exception) {
                return "";
            }
            
        }
        /// <summary>
        /// saves trans to database
        /// </summary>
        /// <param name="cadType"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        public bool saveCanadaTrans(NORMETOAdmin.CadType cadType, hLinkTransaction trans, int locid)
        {
            string xml = null;
            // xml stays null for any channel other than Hlink, Ohip and Mhsal.
            if (cadType == NORMETOAdmin.CadType.Hlink)
                xml = NORMETOAdmin.Serialize<hLinkTransaction>(trans);
            else if (cadType == NORMETOAdmin.CadType.Ohip)
                xml = NORMETOAdmin.Serialize<OhipTransaction>((OhipTransaction)trans);
            else if (cadType == NORMETOAdmin.CadType.Mhsal)
                xml = NORMETOAdmin.Serialize<MHSALTransaction>((MHSALTransaction)trans);

            string command = "INSERT INTO hlink_trans (id, data, createDate, transID, Status, CAD_Type_id, locid, is_deleted) VALUES (" + trans.Id.ToString() + "," + validateStr(xml) + ","
                + validateDateTime(trans.CreateDate) + "," + trans.TransID.ToString() + "," + ((int)trans.Status).ToString() + ", " + ((int)cadType).ToString() +
                ", " + locid.ToString() + ", " + validateBool(trans.Is_Deleted) + ");";
            // The lookup matches id, type and location together. The update that replaces the
            // insert keys on id alone.
            string select = "SELECT id FROM hlink_trans WHERE id=" + trans.Id.ToString() + " and CAD_Type_id=" + ((int)cadType).ToString() + " and locid=" + locid.ToString();
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(select);
            if (resultSet != null && resultSet.Read())
            {
                // The edit log entry is written before the update runs, so it is recorded whatever
                // the update returns.
                addUserLog((int)logIconEnum.normeto_medical_misc, (int)log_action.edit, NORMETOAdmin.Admin.currentEmp.empid, "Invoice: " + trans.BaseSegment.ChartNumber, NORMETOAdmin.Admin.hostname, trans.Acctid, (int)SpecialUserLogColumn.mcs);
                command = "UPDATE hlink_trans SET data=" + validateStr(xml) + ", CAD_Type_id=" + ((int)cadType).ToString() + ", locid=" + locid.ToString() + 
                    ", transID=" + trans.TransID.ToString() + ", Status=" + ((int)trans.Status).ToString() + ", is_deleted=" + validateBool(trans.Is_Deleted) +" WHERE id=" + trans.Id.ToString();
            }
            DatabaseReader.close(resultSet);
            // update record
            if (SqlHandler.MainDatabaseHandler().runUpdate(command, false) > 0)
            {
                // no ID, then trans has been added to the db table for the first time, assign the given ID first
                if (trans.Id == 0)
                {
                    addUserLog((int)logIconEnum.normeto_medical_misc, (int)log_action.add, NORMETOAdmin.Admin.currentEmp.empid, "Invoice: " + trans.BaseSegment.ChartNumber, NORMETOAdmin.Admin.hostname, trans.Acctid, (int)SpecialUserLogColumn.mcs);
                    // The id is read back as the highest id in the whole table, without filtering
                    // by type or location.
                    resultSet = SqlHandler.MainDatabaseHandler().runQuery("SELECT id FROM hlink_trans ORDER BY id DESC LIMIT 1");
                    if (resultSet != null && resultSet.Read())
                    {
                        trans.Id = resultSet.GetInt64(0, null);
                    }
                    else
                    {
                        DatabaseReader.close(resultSet);
                        // False here means the new id could not be read back, not that the insert
                        // failed; the row is already written.
                        return false;
                    }
                }
                DatabaseReader.close(resultSet);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates a location of the transaction database
        /// </summary>
        /// <param name="cadType"></param>
        /// <param name="id"></param>
        /// <param name="locid"></param>
        /// <returns></returns>
        public bool updateCanadaTransLocid(NORMETOAdmin.CadType cadType, int id, int locid)
        {
            // getCanadaTrans returns null when no row has this id, and the next line then throws.
            hLinkTransaction trans = getCanadaTrans(cadType, id.ToString());
            trans.BaseSegment.Locid = locid;
            if (saveCanadaTrans(cadType, trans, locid))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Sets trans to deleted, effectively removing it from transaction pool
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool deleteCanadaTrans(long id)
        {
            // This is a soft delete: the row stays, and readers filter on is_deleted. True only
            // when exactly one row was changed.
            string command = "UPDATE hlink_trans SET is_deleted=1 WHERE id=" + id;
            return SqlHandler.MainDatabaseHandler().runUpdate(command, false) == 1;
        }


        /// <summary>
        /// saves batch to database
        /// </summary>
        /// <param name="cadType"></param>
        /// <param name="batch"></param>
        /// <returns></returns>
        public bool saveCanadaBatch(NORMETOAdmin.CadType cadType, hLinkBatch batch, int locid)
        {
            string xml = null;
            if (cadType == NORMETOAdmin.CadType.Ohip)
                xml = NORMETOAdmin.Serialize<OhipBatch>((OhipBatch)batch);
            else if (cadType == NORMETOAdmin.CadType.Hlink)
                xml = NORMETOAdmin.Serialize<hLinkBatch>(batch);
            else if (cadType == NORMETOAdmin.CadType.Mhsal)
                xml = NORMETOAdmin.Serialize<MhsalBatch>((MhsalBatch)batch);

            // The batch number is used as the row id. The lookup matches id, type and location,
            // while the update keys on id alone.
            string command = "INSERT INTO hlink_batch (id, data, createDate, CAD_Type_id, locid) VALUES (" + batch.BatchNumber.ToString() + ","
                + validateStr(xml) + "," + validateDateTime(batch.CreateDate) + ", " + ((int)cadType).ToString() + ", " + locid.ToString() + ");";
            string select = "SELECT id FROM hlink_batch WHERE id=" + batch.BatchNumber.ToString() + " and CAD_Type_id=" + ((int)cadType).ToString() + " and locid=" + locid.ToString();
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(select);
            if (resultSet != null && resultSet.Read())
            {
                command = "UPDATE hlink_batch SET data=" + validateStr(xml) + ", CAD_Type_id=" + ((int)cadType).ToString() + ", locid=" + locid.ToString() 
                    + " WHERE id=" + batch.BatchNumber.ToString();
            }
            DatabaseReader.close(resultSet);
            return SqlHandler.MainDatabaseHandler().runUpdate(command, false) > 0;
        }

        /// <summary>
        /// Retrieves a batch based on the batch number/ database index id
        /// </summary>
        /// <param name="CadType"></param>
        /// <param name="batchNumber"></param>
        /// <returns></returns>
        public hLinkBatch getCanadaBatch(NORMETOAdmin.CadType CadType, string batchNumber)
        {
            string command = "SELECT id, data, createDate FROM hlink_batch WHERE id=" + validateStr(batchNumber) + " and CAD_Type_id=" + ((int)CadType).ToString();
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            // When no row matches, an empty batch is returned rather than null, unlike
            // getCanadaTrans.
            hLinkBatch batch = new hLinkBatch();
            if (resultSet != null && resultSet.Read())
            {
                long id = resultSet.GetInt64(0, null);
                string xml = resultSet.GetString(1, null);
                DateTime date = resultSet.GetDateTime(2, null);

                if (CadType == NORMETOAdmin.CadType.Ohip)
                    batch = NORMETOAdmin.Deserialize<OhipBatch>(xml, true);
                else if (CadType == NORMETOAdmin.CadType.Hlink)
                    batch = NORMETOAdmin.Deserialize<hLinkBatch>(xml, true);
                else if (CadType == NORMETOAdmin.CadType.Mhsal)
                    batch = NORMETOAdmin.Deserialize<MhsalBatch>(xml, true);

                // Columns override the id and date stored in the XML.
                batch.BatchNumber = id;
                batch.CreateDate = date;
            }
            DatabaseReader.close(resultSet);
            return batch;

        }

        /// <summary>
        /// returns next available batch number
        /// </summary>
        /// <returns></returns>
        public long getCanadaBatchNumber()
        {
            // Batch numbers are counted across all channels: the highest id plus one, or 1 when
            // the table is empty.
            string command = "SELECT id FROM hlink_batch ORDER BY id DESC LIMIT 1";
            long id = 0;
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            if (resultSet != null && resultSet.Read())
            {
                id = resultSet.GetInt64(0, null);
            }
            id++;
            DatabaseReader.close(resultSet);
            return id;
        }

        /// <summary>
        /// Retrieves list of batches
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="CadType"></param>
        /// <param name="locid"></param>
        /// <returns></returns>
        public List<hLinkBatch> getCanadaBatches(DateTime start, DateTime end, NORMETOAdmin.CadType CadType, int locid)
        {
            // The strict > and < comparisons leave out batches created exactly at start or end. A
            // locid of 0 means every location.
            string command = "SELECT id, data, createDate FROM hlink_batch where CAD_Type_id=" + ((int)CadType).ToString() + " AND createDate>" + validateDate(start) + " AND createDate<" + validateDate(end);
            if (locid != 0)
                command += " AND locid=" + locid;
            command += " ORDER BY createDate DESC";
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            List<hLinkBatch> list = new List<hLinkBatch>();
            if (resultSet != null && resultSet.Read())
            {
                do
                {
                    long id = resultSet.GetInt64(0, null);
                    string xml = getString(resultSet, 1, null);
                    DateTime date = getDate(resultSet, 2, null).Value;
                    hLinkBatch batch = null;

                    // CadType has to be Ohip, Hlink or Mhsal. For any other type batch stays null
                    // and the check below throws.
                    if (CadType == NORMETOAdmin.CadType.Ohip)
                    { batch = NORMETOAdmin.Deserialize<OhipBatch>(xml, true); }
                    else if (CadType == NORMETOAdmin.CadType.Hlink)
                    { batch = NORMETOAdmin.Deserialize<hLinkBatch>(xml, true); }
                    else if (CadType == NORMETOAdmin.CadType.Mhsal)
                    { batch = NORMETOAdmin.Deserialize<MhsalBatch>(xml, true); }

                    if (batch.BatchNumber != id)
                        batch.BatchNumber = id;

                    if (batch.CreateDate != date)
                        batch.CreateDate = date;

                    list.Add(batch);
                } while (resultSet.Read());
            }
            DatabaseReader.close(resultSet);
            return list;
        }

        /// <summary>
        /// Returns list of results from hlink_results database
        /// </summary>
        /// <param name="CadType"></param>
        /// <param name="locid"></param>
        /// <param name="claimnum"></param>
        /// <returns></returns>
        public List<hLinkResult> getCanadaResults(NORMETOAdmin.CadType CadType, int locid, string claimnum)
        {
            List<hLinkResult> list = new List<hLinkResult>();
            string command = "SELECT data, createDate FROM hlink_results where CAD_Type_id=" + ((int)CadType).ToString();
            if (locid != 0)
                command = "SELECT data, createDate FROM hlink_results where CAD_Type_id=" + ((int)CadType).ToString() + " and locid=" + locid;
            // The claim number is matched with LIKE against the result XML, using the ClaimNumber
            // element built by makexml.
            if (!string.IsNullOrEmpty(claimnum))
                command += " and data like " + validateStr(CNIcomponent.makexml(claimnum, "ClaimNumber"), true, true);
            command += " ORDER BY createDate DESC";

            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);

            if (resultSet != null && resultSet.Read())
            {
                do
                {
                    hLinkResult val = null;
                    // Only Ohip and Hlink results are deserialized. For any other channel val
                    // stays null and the list comes back empty.
                    if (CadType == NORMETOAdmin.CadType.Ohip)
                        val = NORMETOAdmin.Deserialize<OhipResult>(getString(resultSet, 0, null), true);
                    else if (CadType == NORMETOAdmin.CadType.Hlink)
                        val = NORMETOAdmin.Deserialize<hLinkResult>(getString(resultSet, 0, null), true);

                    // Rows that do not deserialize are dropped instead of failing the whole read.
                    if (val != null)
                    {
                        list.Add(val);
                    }
                } while(resultSet.Read());
            
            }
            DatabaseReader.close(resultSet);
            return list;
        }

        /// <summary>
        /// Saves multiple results for a particular cadType, also gives each result a locid
        /// </summary>
        /// <param name="results"></param>
        /// <param name="locid"></param>
        /// <returns></returns>
        public bool saveCanadaResults(hLinkResult[] results, int locid)
        {
            // The channel comes from the array's runtime type: an OhipResult[] is saved as Ohip
            // and any other array as Hlink. An hLinkResult[] holding OhipResult elements therefore
            // still counts as Hlink.
            NORMETOAdmin.CadType cadType;
            // results objects will be of either OhipResult type or hLinkResult type, list all
            // valid CAD id types above this if statement
            if (results is OhipResult[])
                cadType = NORMETOAdmin.CadType.Ohip;
            else
                cadType = NORMETOAdmin.CadType.Hlink;

            // no results to save
            if (results.Length < 1)
                return true;

            // Insert query string
            string command = "INSERT INTO hlink_results (id, createDate, data, CAD_Type_id, locid) VALUES ";
            // One multi-row INSERT is built. For three results it ends "(...),(...),(...)" with no
            // trailing comma.
            for (int i = 0; i < results.Length; i++)
            {
                // For each result, append another result to insert query string
                command += "(0, NOW(), " + validateStr(NORMETOAdmin.Serialize<hLinkResult>(results[i])) + "," + ((int)cadType).ToString() + "," + locid.ToString() + ")";
                if (i != results.Length-1)
                    command += ",";
            }
            int result = SqlHandler.MainDatabaseHandler().runUpdate(command, false);
            // Success means at least one affected row per result passed in.
            return result >= results.Length;
        }


        /// <summary>
        /// Retrieves all codes as hLink Schedule Codes, arranged by type as arrays
        /// </summary>
        /// <returns></returns>
        internal hLinkBatch.ScheduleCode[][] getCanadaCodes(NORMETOAdmin.CadType cadType)
        {
            // The highest type number for the channel sizes the result. If it is 4, the array has
            // 5 slots and slot 0 stays empty, because type 0 is the settings row.
            string command = "SELECT type FROM hlink_codes where CAD_Type_id=" + (int)cadType + " ORDER BY type DESC LIMIT 1";
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);
            hLinkBatch.ScheduleCode[][] rvl = new hLinkBatch.ScheduleCode[0][];
            // code type 0 is ignored, no values here
            if (resultSet != null && resultSet.Read())
            {
                int length = resultSet.GetInt32(0, null);
                DatabaseReader.close(resultSet);
                rvl = new hLinkBatch.ScheduleCode[length + 1][];
                rvl[0] = new hLinkBatch.ScheduleCode[0];
                // for each code type gets a schedule code array
                for (int i = 1; i <= length; i++)
                {
                    // This runs one query per code type. A type with no rows gives an empty array
                    // rather than null.
                    rvl[i] = getCanadaCodes(cadType, (hLinkBatch.ScheduleCode.CodeTypes)i);
                }
            }
            DatabaseReader.close(resultSet);
            return rvl;
        }

        /// <summary>
        /// Retrieves all codes from the given type from the configuration database table
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public hLinkBatch.ScheduleCode[] getCanadaCodes(NORMETOAdmin.CadType CadType, hLinkBatch.ScheduleCode.CodeTypes type)
        {
            string command = "SELECT code, description, start, end, xml FROM hlink_codes WHERE type=" + ((int)type).ToString() + " and CAD_Type_id=" + ((int)CadType).ToString() + " ORDER BY code ASC";
            DatabaseReader resultSet = SqlHandler.MainDatabaseHandler().runQuery(command);

            // returns a list for faster manipulation of potential large arraylists
            List<hLinkBatch.ScheduleCode> list = new List<hLinkBatch.ScheduleCode>();

            if (resultSet != null && resultSet.Read())
            {
                do
                {
                    // gets all and parses them accordingly
                    string code = getString(resultSet, 0, null);
                    string desc = getString(resultSet, 1, null);
                    DateTime? start = getDate(resultSet, 2, null);
                    // Missing start or end dates become DateTime.MinValue, which is formatted
                    // below as "00010101".
                    if (start == null)
                        start = DateTime.MinValue;
                    DateTime? end = getDate(resultSet, 3, null);
                    if (end == null)
                        end = DateTime.MinValue;
                    string xml = getString(resultSet, 4, null);

                    hLinkBatch.ScheduleCode sc = new hLinkBatch.ScheduleCode(type, code, desc, start.Value.ToString("yyyyMMdd"), end.Value.ToString("yyyyMMdd"), xml);
                    if (sc != null)
                        list.Add(sc);
                } while (resultSet.Read());
            }
            DatabaseReader.close(resultSet);

            // returns as an array, until any changes have to be made to existing C# hLink library code
            return list.ToArray();
        }

        /// <summary>
        /// Saves given code type codes into configuration database
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool saveCanadaCodes(hLinkBatch.ScheduleCode[] codes, hLinkBatch.ScheduleCode.CodeTypes type)
        {
            // The channel comes only from whether codes is null. Any non-null array, even an empty
            // one, is saved under Ohip.
            NORMETOAdmin.CadType cadType;
            // If array of codes are given, then set cadType to Ohip specific, else set to hLink
            if (codes != null)
                cadType = NORMETOAdmin.CadType.Ohip;
            else
                cadType = NORMETOAdmin.CadType.Hlink;

            // Retrieve cad institution ID
            int insid = getCanadaInsid(cadType);

            // Delete all of given type and cadcode before adding to the table of code entries
            string deleteCommand = "DELETE FROM hlink_codes WHERE type=" + ((int)type).ToString() + " and CAD_Type_id=" + ((int)cadType).ToString();
            // The old codes of this type are removed before the length check, so an empty array
            // clears that type's codes and returns true.
            SqlHandler.MainDatabaseHandler().runUpdate(deleteCommand, false);
            if (codes.Length == 0)
                return true;

            // Start adding every 100 entries (code size) to the hlink_code table
            for (int i = 0; i < (codes.Length / 100) + 1; i++)
            {
                // begin string builder query
                StringBuilder insertCommand = new StringBuilder("INSERT INTO hlink_codes (type, code, description, start, end, xml, CAD_Type_id, CAD_Ins_id) VALUES ");
                for (int j = 0; j < 100; j++)
                {
                    if (i * 100 + j >= codes.Length)
                    {
                        // hit the end of array
                        break;
                    }
                    if (j != 0)
                        insertCommand.Append(',');
                    insertCommand.Append("(").Append((int)type).Append(',').
                        Append(validateStr(codes[i * 100 + j].Code)).Append(',').
                        Append(validateStr(codes[i * 100 + j].Description)).Append(',').
                        Append(validateDateTime(codes[i * 100 + j].EffectiveStart)).Append(',').
                        Append(validateDateTime(codes[i * 100 + j].EffectiveEnd)).Append(',').
                        Append(validateStr(codes[i * 100 + j].getXml())).Append(",").
                        Append((int)cadType).Append(',').
                        Append(insid.ToString()).Append(')');
                }
                // run query to add entry batch of 100 to code table entry
                if(SqlHandler.MainDatabaseHandler().runUpdate(insertCommand.ToString(), false) < 1)
                    return false;
            }
            // finished adding all values, return true
            return true;
        }

        /// <summary>
        /// Saves a CAD Web log into cad_audit_log
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        public bool saveCadWebLog(webLog log, NORMETOAdmin.CadType type)
        {
            // Single quotes are stripped from the end user ID, the request and the serialized
            // results before quoting. endUserId and request_message must not be null, since
            // Replace is called on them.
            string command = "INSERT INTO cad_audit_log (date, CAD_Type_id, action, service_user_id, end_user_id, transaction_id, response_id, request_message, response_message, success, error_message) VALUES "+
                "("+validateDateTime(log.timeStamp)+","+
                ((int)type).ToString() + ","+
                ((int)log.actionType).ToString()+","+
                validateStr(log.serviceUser)+","+
                validateStr(log.endUserId.Replace("'",""))+","+
                validateStr(log.requestAuditId)+","+
                validateStr(log.responseAuditId)+","+
                validateStr(log.request_message.Replace("'", ""))+", "+
                validateStr(NORMETOAdmin.Serialize<System.Collections.Generic.List<Canadian_Claim_Integrations.Objects.Ohip.HcvPatient>>(log.results.Count > 0 ? log.results : null).Replace("'", ""))+"," +
                Convert.ToInt32(log.requestSuccess) +","+
                validateStr(log.error_message) +");";
            // False when the audit row was not written.
            if (SqlHandler.MainDatabaseHandler().runUpdate(command, false) < 1)
                return false;
            return true;
        }
    }
}
