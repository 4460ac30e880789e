/*
 * Builds one Kno2 user-action record per recipient of a message and maps it to the
 * kno2_message_user_action table, on top of DirectMail_Base_Message_User_Action. The class adds no
 * fields, so copying, equality and hashing defer to the base after type and null checks. The
 * nested ListContainer and ObjSqlHandler only bind the generic base helpers to this type.
 */
using System;
using System.Collections.Generic;
using normeto.libs.DirectMail_Base;
using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_Message_User_Action : normeto.libs.DirectMail_Base.DirectMail_Base_Message_User_Action
    {
        public Kno2_Message_User_Action() : base() { }

        public static List<Kno2_Message_User_Action> generateFrom(Kno2_Message kno2_msg, global::Kno2.ApiTestClient.Core.Resources.MessageResource msgResource)
        {
            //  10/20/20 - For each recipient identified in the reference generator (ref_gen of type generateFrom... list returned by split on To), create a Kno2_Message_User_Action
            if ((kno2_msg == null) || !kno2_msg.id.HasValue || (msgResource == null) || string.IsNullOrEmpty(msgResource.ToAddress))
                return null;

            // Splits on the same separators as Kno2_Message_Reference.generateFrom, so both
            // produce one entry per recipient. Like that method, it returns null rather than an
            // empty list when the inputs or the split are empty.
            List<string> toAddresses = NORMETOString.Split(msgResource.ToAddress, new string[] { "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
            if (!ValneVo.NotNullOrEmpty(toAddresses))
                return null;

            // Starts null and is created by ValneVo.Add, through its ref parameter, when the first
            // recipient is added.
            List<Kno2_Message_User_Action> contCol_message_user_action = null;
            foreach (string toAddress in toAddresses)
            {
                Kno2_Message_User_Action curr_message_user_action = new Kno2_Message_User_Action();
                curr_message_user_action.message_tableNumber = kno2_msg.sourceTableNumber;
                curr_message_user_action.message_id = kno2_msg.id.Value;
                // The address is stored exactly as split, without the "1-" and digits-only
                // clean-up that Kno2_Message_Reference applies. A numeric address such as
                // "1-555-123-4567" stays in that form here.
                curr_message_user_action.directAddress = toAddress;
                ValneVo.Add(ref contCol_message_user_action, curr_message_user_action);
            }

            return contCol_message_user_action;
        }


        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            // A source that is null or of another type is ignored. Otherwise it is copied with its
            // id and as a full clone.
            if (source == null || !(source is Kno2_Message_User_Action))
                return;

            Copy((Kno2_Message_User_Action)source, true, false);
        }
        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Kno2_Message_User_Action))
                return;

            Copy((Kno2_Message_User_Action)source, copyId, partialClone);
        }
        public virtual void Copy(Kno2_Message_User_Action source, bool copyId, bool partialClone)
        {
            // The class has no fields of its own, so the base copy does all the work with the
            // flags unchanged.
            if (source == null)
                return;

            //  busiobj information
            base.Copy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is Kno2_Message_User_Action)))
                return false;
            else
                return Equals((Kno2_Message_User_Action)obj);
        }

        /// <summary>
        /// Avoids boxing/unboxing in comparision.
        /// </summary>
        public bool Equals(Kno2_Message_User_Action other)
        {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        /// <summary>
        /// Two objects are equal if they are the same type and their primary table properties are equal.
        /// </summary>
        public static bool Equals(Kno2_Message_User_Action a, Kno2_Message_User_Action b)
        {
            // Nulls are handled here, so the base comparison only ever receives two instances.
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            else
                return DirectMail_Base_Message_User_Action.Equals(a, b);
        }


        [System.Xml.Serialization.XmlIgnore]
        public override string TableName
        {
            get
            {
                return "kno2_message_user_action";
            }
        }


        public class ListContainer : DirectMail_Base_Message_User_Action.ListContainer<Kno2_Message_User_Action>
        {
            public ListContainer() : base() { }
        }

        public class ObjSqlHandler : DirectMail_Base_Message_User_Action.ObjSqlHandler<Kno2_Message_User_Action>
        {
            public ObjSqlHandler() : base() { }
        }
    }
}
