using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs.Messaging_v1
{
    [Serializable]
    /// <summary>
    /// This class represents a Provider Message entity (employee / machine) and
    /// related details on the object.
    /// This class can be extended to be more generic and support other types of entities when required.
    /// </summary>
    public class RALNEDORMessageEntity
    {
        /// <summary>
        /// For determining the entity-type to which this class object represents.
        /// </summary>
        public EntityType entityType;

        /// <summary>
        /// An entity of type 'Employee' would have a valid empid.
        /// Otherwise this field will be null.
        /// 
        /// Doing this instead of creating RALNEDORMessageEmployee and RALNEDORMessageMachine, which both would extend
        /// an Abstract class for RALNEDORMessageEntity.
        /// </summary>
        public int? empid;

        /// <summary>
        /// An entity of type 'Machine' would have a valid computerName.
        /// Otherwise this field will be null.
        /// </summary>
        public String computerName;

        /// <summary>
        /// To determine if this entity was in the 'To' or 'Cc' field of the message.
        /// <see cref="SendingType"/>
        /// </summary>
        public SendingType sendingType;

        /// <summary>
        /// Did this entity (employee / machine) read the message?
        /// Not applicable if <see cref="entityType"/> = 'EntityType.From" from this logged in user's perspective.
        /// </summary>
        public Boolean readMsg;

        /// <summary>
        /// Did the sending employee delete this message?
        /// This field is updated on sent and inbox message details.
        /// This will not be updated anywhere, when a recipient deletes the message from inbox.
        /// This field will determine whether to show this message by default on sent-message details view.
        /// </summary>
        public Boolean isDeleted;

        public RALNEDORMessageEntity()
        {
            this.readMsg = false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals (Object obj)
        {
            if (obj == null)
                return false;
            else if (!(obj is RALNEDORMessageEntity))
                return false;
            else
                return Equals((RALNEDORMessageEntity)obj);
        }

        /// <summary>
        /// The fields compared are entityType, empid, computerName (case-sensitive), sendingType
        /// and readMsg. isDeleted is not compared, so entities that differ only in isDeleted are
        /// equal.
        /// </summary>
        public Boolean Equals(RALNEDORMessageEntity other)
        {
            if (other == null)
                return false;
            else if (!this.entityType.Equals(other.entityType))
                return false;
            else if (!this.empid.Equals(other.empid))
                return false;
            else if (!string.Equals(this.computerName, other.computerName))
                return false;
            else if (!this.sendingType.Equals(other.sendingType))
                return false;
            else if (!this.readMsg.Equals(other.readMsg))
                return false;
            return true;
        }

        /// <summary>
        /// Purpose: Get list of all employee entities from message-entities list.
        /// This method will be used to get a List of Emp-ids for 'From', 'To', 'Cc' colummn, when we pull data from DB for message view. 
        /// </summary>
        /// <param name="ralnedorMsgEntityList">Complete list of Employee and machine entities used in a RALNEDOR Msg.</param>
        /// <returns>List of EntityEmployee(s) out of the given list.</returns>
        public static List<int> getListOfEmpids(List<RALNEDORMessageEntity> ralnedorMsgEntityList)
        {
            // A null or empty input returns null rather than an empty list, so callers must check
            // for null.
            if (!ValneVo.NotNullOrEmpty(ralnedorMsgEntityList))
                return null;

            List<int> empidsList = new List<int>();
            foreach (RALNEDORMessageEntity ralnedorMsgEntity in ralnedorMsgEntityList)
            {
                // Employees without an empid are skipped, so the result can be shorter than the
                // number of employee entities.
                if (!ralnedorMsgEntity.entityType.Equals(RALNEDORMessageEntity.EntityType.Employee) || !ralnedorMsgEntity.empid.HasValue)
                    continue;

                empidsList.Add(ralnedorMsgEntity.empid.Value);
            }

            // If no entity qualified, the result is also null, not an empty list.
            if (!ValneVo.NotNullOrEmpty(empidsList))
                return null;

            return empidsList;
        }

        /// <summary>
        /// Purpose: Get list of all machine entities from message-entities list.
        /// <remarks>
        /// This method will be used to get a List of ComputerNames for 'From', 'To', 'Cc' colummn, when we pull data from DB for message view. 
        /// </remarks>
        /// </summary>
        /// <param name="ralnedorMsgEntityList">Complete list of Employee and machine entities used in a RALNEDOR Msg.</param>
        /// <returns>List of EntityMachinee(s) out of the given list.</returns>
        public static List<String> getListOfComputerNames(List<RALNEDORMessageEntity> ralnedorMsgEntityList)
        {
            if (!ValneVo.NotNullOrEmpty(ralnedorMsgEntityList))
                return null;

            List<String> computerNamesList = new List<string>();
            foreach (RALNEDORMessageEntity ralnedorMsgEntity in ralnedorMsgEntityList)
            {
                // Machine entries are added even when computerName is null or empty.
                // getStringForEntities drops those.
                if (!ralnedorMsgEntity.entityType.Equals(RALNEDORMessageEntity.EntityType.Machine))
                    continue;

                // Names are upper-cased, so the stored casing is not kept in this list.
                computerNamesList.Add(NORMETOString.ToUpper(ralnedorMsgEntity.computerName));
            }

            if (!ValneVo.NotNullOrEmpty(computerNamesList))
                return null;

            return computerNamesList;
        }

        public enum EntityType
        {
            None = 0,
            Employee = 1,
            Machine = 2
        }

        public enum SendingType
        {
            None = 0,
            To = 1,
            CarbonCopy = 2,
            BlindCarbonCopy = 3
        }
        
        public enum EntityListPurpose
        {
            From = 0,
            Receiving = 1,
            Deleted = 2
        }

        /// <summary>
        /// For the given list of message-entities return a string of comma-seperated empids (in case of HIS Employee) 
        /// and computer-names (in case of Machines) depending upon the purpose for which it is required.
        /// <para>For 'From' / 'Receiving': Seperate by comma</para>
        /// <para>For 'Deleted': Return computerNames and employee ids seperated by comma.</para>        
        /// </summary>
        /// <param name="entityList">List of entities to seperate by comma and generate a string.</param>
        /// <param name="purpose">EntityListPurpose enum - Determines whether the string is for deleting in DB.</param>
        /// <returns>if entityList has no values, return empty string. 
        /// Else comma seperated string for employee id's and computer names seperated by colon to be saved in DB.</returns>
        public static string getStringForEntities(List<RALNEDORMessageEntity> entityList, EntityListPurpose purpose)
        {
            // A null or empty list gives the empty string, not null, unlike the getListOf methods.
            if (!ValneVo.NotNullOrEmpty(entityList))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (RALNEDORMessageEntity ralnedorMsgEntity in entityList)
            {
                // For 'Deleted', only entities flagged isDeleted are written. For the other
                // purposes the flag is ignored.
                if (purpose.Equals(EntityListPurpose.Deleted) && !ralnedorMsgEntity.isDeleted)
                    continue;

                string uniqueid = null;
                if (ralnedorMsgEntity.entityType.Equals(EntityType.Employee))
                {
                    // Employees with no empid, or an empid below 1, are left out.
                    if (!ralnedorMsgEntity.empid.HasValue || ralnedorMsgEntity.empid.Value < 1)
                    {
                        continue; // body of the foreach loop
                    }
                    uniqueid = ralnedorMsgEntity.empid.Value.ToString();
                }
                else if (ralnedorMsgEntity.entityType.Equals(EntityType.Machine))
                {
                    if (String.IsNullOrEmpty(ralnedorMsgEntity.computerName))
                    {
                        continue; // body of the foreach loop
                    }
                    // The "CN:" prefix separates machine names from numeric empids in the same
                    // string. The name keeps its stored casing here, unlike
                    // getListOfComputerNames.
                    uniqueid = "CN:" + ralnedorMsgEntity.computerName;
                }

                // Entities of type None leave uniqueid null and are skipped here.
                if (string.IsNullOrEmpty(uniqueid))
                    continue;
                // Each id gets a leading comma and the whole string gets a trailing one, so every
                // id sits between two commas. For example, employee 12 and machine PC01 give
                // ",12,CN:PC01,", and a single id can be found by searching for ",12,".
                sb.Append(",");
                sb.Append(uniqueid);

                // For 'Receiving' the output of makexml is appended straight after the id, before
                // the next comma. It is built from the inverse of readMsg.
                if (purpose.Equals(EntityListPurpose.Receiving))
                    sb.Append(CNIcomponent.makexml(!ralnedorMsgEntity.readMsg, "ur"));
            }
            // If nothing qualified, the result is the empty string, the same as for an empty input
            // list, never a bare ",".
            if (sb.Length > 0)
            {
                sb.Append(",");
                return sb.ToString();
            }
            return string.Empty;
        }
    }
}
