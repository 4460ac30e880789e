/*
 * Kno2_Message_ToAddress stores one recipient address of a Kno2 message in
 * "kno2_message_to_address". generateFrom splits the service message's ToAddress text on
 * semicolons and commas and makes one record per piece, linked to the saved message. Pieces made
 * only of letters, digits and separators that contain no letters are reduced to digits. Copy and
 * Equals check the runtime type and then defer to the base. ObjSqlHandler gives the base handler
 * the shared base column list and the message and address table names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_Message_ToAddress : DirectMail_Base.DirectMail_Base_Message_ToAddress
    {
        // CONSTRUCTORS
        public Kno2_Message_ToAddress()
            : base()
        {
        }

        public static List<Kno2_Message_ToAddress> generateFrom(Kno2_Message msg, global::Kno2.ApiTestClient.Core.Resources.MessageResource msgResource)
        {
            // Returns null when the message is null or unsaved, or the message resource has no
            // ToAddress text.
            if (msg == null || !msg.id.HasValue || msgResource == null || String.IsNullOrEmpty(msgResource.ToAddress)) return null;
            List<string> tmpStrList = NORMETOString.Split(msgResource.ToAddress, new string[] { "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(tmpStrList)) return null;

            List<Kno2_Message_ToAddress> kno_ToAddresses = null;
            foreach (string tmpStr in tmpStrList)
            {
                string toAddress = tmpStr;
                // if toAddress is numeric, remove "1-" prefix and non-numeric characters (dashes, spaces, etc.)
                if (NORMETOString.containsOnlyNumeric(NORMETOString.getAlphaNumericStr(toAddress)))
                {
                    if (toAddress.StartsWith("1-")) toAddress = toAddress.Remove(0, 2);
                    toAddress = NORMETOString.getNumericStr(toAddress);
                }

                // Each piece becomes its own record, repeats included, linked to the message's
                // table number and id.
                Kno2_Message_ToAddress kno_toAddress = new Kno2_Message_ToAddress();
                kno_toAddress.message_tableNumber = msg.sourceTableNumber;
                kno_toAddress.message_id = msg.id.Value;
                kno_toAddress.toAddress = toAddress;

                ValneVo.Add<Kno2_Message_ToAddress>(ref kno_ToAddresses, kno_toAddress);
            }

            return kno_ToAddresses;
        }



        // EQUALITY / COPY
        public sealed override void Copy(NORMETOObject source)
        {
            // A null source or one of another type is ignored. The one-argument form copies the id
            // and asks for a full copy.
            if (source == null || !(source is Kno2_Message_ToAddress)) return;
            Copy((Kno2_Message_ToAddress)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Kno2_Message_ToAddress)) return;
            Copy((Kno2_Message_ToAddress)source, copyId, partialClone);
        }
        public virtual void Copy(Kno2_Message_ToAddress source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            base.Copy((DirectMail_Base.DirectMail_Base_Message_ToAddress)source, copyId, partialClone);
        }

        /// <summary>
        /// The hash and equality both come from the base, since this class adds no fields.
        /// </summary>
        public override Int32 GetHashCode() { return base.GetHashCode(); }
        public override bool Equals(Object obj)
        {
            if (obj == null || !(obj is Kno2_Message_ToAddress)) return false;
            else return Equals((Kno2_Message_ToAddress)obj);
        }
        public bool Equals(Kno2_Message_ToAddress other)
        {
            if (other == null) return false;
            else return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise the base comparison decides.
        /// </summary>
        public static bool Equals(Kno2_Message_ToAddress a, Kno2_Message_ToAddress b)
        {
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;
            else return DirectMail_Base.DirectMail_Base_Message_ToAddress.Equals(a, b);
        }



        //  I/O - SQL //

        // "tableName" member -- connects this object to a specific SQL table.
        [XmlIgnore]
        public override string TableName
        {
            get { return "kno2_message_to_address"; }
        }


        // "ListContainer" and "ObjSqlHandler" child classes -- enables/outlines how a "group" of this object may be requested from the SQL database.
        public class ListContainer : DirectMail_Base.DirectMail_Base_Message_ToAddress.ListContainer<Kno2_Message_ToAddress>
        {
            // CONSTRUCTORS
            public ListContainer()
                : base()
            {
            }
        }
        /// <summary>
        /// The handler uses the base static column list because this type declares no columns of
        /// its own. It also supplies the Kno2 message table and this class's own table name.
        /// </summary>
        public class ObjSqlHandler : DirectMail_Base.DirectMail_Base_Message_ToAddress.ObjSqlHandler<Kno2_Message_ToAddress>
        {
            // SQL COLUMN LIST
            public override List<SqlColumn> SqlColumnList
            {
                get { return DirectMail_Base.DirectMail_Base_Message_ToAddress.SqlColumnListStatic; }
            }

            // SQL TABLE NAMES
            public override string TableName_Message
            {
                get { return "kno2_message"; }
            }
            public override string TableName_Message_ToAddress
            {
                get { return "kno2_message_to_address"; }
            }
        }
    }
}
