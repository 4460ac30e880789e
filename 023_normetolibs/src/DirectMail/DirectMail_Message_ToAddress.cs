/*
 * Turns the To header of a parsed Limilabs mail into one recipient row per address, each tied to a
 * stored message by its table number and id, and narrows copy and equality to this type before
 * deferring to the base class. generateFrom gathers mailbox addresses into a sorted list, cuts
 * addresses whose alphanumeric form is all digits down to a numeric string, and then builds the
 * rows. The nested ObjSqlHandler points the base SQL handler at the message and recipient tables
 * and the base column list.
 */
using System.Collections.Generic;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using normeto.libs.DirectMail_Base;
using normeto.opti.utilities;


namespace normeto.libs.DirectMail
{
  [System.Serializable]
  public class DirectMail_Message_ToAddress: DirectMail_Base_Message_ToAddress
  {
    public DirectMail_Message_ToAddress(): base() { }


    //-------------------------------------------------------------------------

    public static List<DirectMail_Message_ToAddress> generateFrom(DirectMail_Message msg, IMail msgResource)
    {
      // Returns null, not an empty list, when the message is missing, has no id yet, or the mail
      // has no To entries, because every row needs msg.id.
      if (msg == null ||
          !msg.id.HasValue ||
          msgResource == null ||
          msgResource.To == null ||
          msgResource.To.Count < 1)
      {
        return null;
      }

      var list = new List<string>();
      if (msgResource.To != null && msgResource.To.Count > 0)
      {
        // Each To entry is expanded through GetMailboxes, and entries that yield no mailboxes add
        // nothing.
        foreach (var address in msgResource.To)
        {
          var mailboxes = address.GetMailboxes();
          if (ValneVo.NotNullOrEmpty(mailboxes))
          {
            foreach (var mbox in mailboxes)
            {
              // Mailboxes with a null or empty address are skipped, and if all are skipped the
              // method returns null below.
              if (string.IsNullOrEmpty(mbox.Address))
              {
                continue;
              }

              // Addresses go in through a sorted insert with the normal string comparison, so the
              // rows are built in that order.
              ValneVo.InsertIntoSortedList(ref list, mbox.Address, NORMETOString.CompareNormal());
            }
          }
        }
      }

      if (!ValneVo.NotNullOrEmpty(list))
      {
        return null;
      }

      List<DirectMail_Message_ToAddress> rlist = null;
      foreach (var toAddress in list)
      {
        string td = toAddress;
        // When the address's alphanumeric characters are all digits, a leading "1-" is cut off and
        // the rest is reduced to its digits; for example "1-555-0100" becomes "555-0100" and then
        // "5550100". Other addresses are stored unchanged.
        if (NORMETOString.containsOnlyNumeric(NORMETOString.getAlphaNumericStr(td, false)))
        {
          if (td.StartsWith("1-"))
          {
            td = td.Remove(0, 2);
          }

          td = NORMETOString.getNumericStr(td);
        }

        DirectMail_Message_ToAddress nliEntry = new DirectMail_Message_ToAddress();
        // Each row carries the message's source table number and id so that it can be tied back to
        // that message.
        nliEntry.message_tableNumber = msg.sourceTableNumber;
        nliEntry.message_id = msg.id.Value;
        nliEntry.toAddress = td;

        // rlist starts null and is passed by ref so the helper can replace the list it holds.
        ValneVo.Add(ref rlist, nliEntry);
      }

      return rlist;
    }

    //-------------------------------------------------------------------------

    public sealed override void Copy(NORMETOObject source)
    {
      if (source == null || !(source is DirectMail_Message_ToAddress))
      {
        return;
      }

      Copy((DirectMail_Message_ToAddress)source, true, false);
    }

    public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
    {
      if (source == null || !(source is DirectMail_Message_ToAddress))
      {
        return;
      }

      Copy((DirectMail_Message_ToAddress)source, copyId, partialClone);
    }

    public virtual void Copy(DirectMail_Message_ToAddress source, bool copyId, bool partialClone)
    {
      if (source == null)
      {
        return;
      }

      base.Copy((DirectMail_Base_Message_ToAddress)source, copyId, partialClone);
    }

    //-------------------------------------------------------------------------

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      if (obj == null || !(obj is DirectMail_Message_ToAddress))
      {
        return false;
      }

      return Equals((DirectMail_Message_ToAddress)obj);
    }

    public bool Equals(DirectMail_Message_ToAddress other)
    {
      if (other == null)
      {
        return false;
      }

      return Equals(this, other);
    }

    public static bool Equals(DirectMail_Message_ToAddress a, DirectMail_Message_ToAddress b)
    {
      if (a == null && b == null)
      {
        return true;
      }
      if ((a != null && b == null) || (a == null && b != null))
      {
        return false;
      }

      return DirectMail_Base_Message_ToAddress.Equals(a, b);
    }

    //-------------------------------------------------------------------------

    [System.Xml.Serialization.XmlIgnore]
    public override string TableName { get { return "directmail_message_to_address"; } }


    //-------------------------------------------------------------------------

    public class ListContainer: DirectMail_Base_Message_ToAddress.ListContainer<DirectMail_Message_ToAddress>
    {
      public ListContainer() { }
    }

    //-------------------------------------------------------------------------

    public class ObjSqlHandler: DirectMail_Base_Message_ToAddress.ObjSqlHandler<DirectMail_Message_ToAddress>
    {
      /// <summary>
      /// The column list is the base class's static list rather than one defined here.
      /// </summary>
      public override List<SqlColumn> SqlColumnList { get { return DirectMail_Base_Message_ToAddress.SqlColumnListStatic; } }

      /// <summary>
      /// Table names for the message and for the recipient rows; the second matches TableName
      /// above.
      /// </summary>
      public override string TableName_Message { get { return "directmail_message"; } }
      public override string TableName_Message_ToAddress { get { return "directmail_message_to_address"; } }
    }
  }
}
