/*
 * Binds the base message-user-action entity to the directmail_message_user_action table and
 * narrows its copy and equality to DirectMail_Message_User_Action, forwarding the real work to the
 * base class once the type is confirmed. Copy with a null or foreign-typed source returns without
 * change, and the one-argument form copies the id and does a full copy. The nested ListContainer
 * and ObjSqlHandler bind the base list and SQL handler types to this class.
 */
using normeto.libs.DirectMail_Base;

namespace normeto.libs.DirectMail
{
  [System.Serializable]
  public class DirectMail_Message_User_Action: DirectMail_Base_Message_User_Action
  {
    /// <summary>
    /// The public parameterless constructor lets XML serialization create instances.
    /// </summary>
    public DirectMail_Message_User_Action() { }


    //-------------------------------------------------------------------------

    public sealed override void Copy(NORMETOObject source)
    {
      if (source == null || !(source is DirectMail_Message_User_Action))
      {
        return;
      }

      Copy((DirectMail_Message_User_Action)source, true, false);
    }

    public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
    {
      if (source == null || !(source is DirectMail_Message_User_Action))
      {
        return;
      }

      Copy((DirectMail_Message_User_Action)source, copyId, partialClone);
    }

    public virtual void Copy(DirectMail_Message_User_Action source, bool copyId, bool partialClone)
    {
      if (source == null)
      {
        return;
      }

      base.Copy((DirectMail_Base_Message_User_Action)source, copyId, partialClone);
    }

    //-------------------------------------------------------------------------

    public override int GetHashCode()
    {
      // Left to the base, as Equals also ends in the base comparison.
      return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      if (obj == null || !(obj is DirectMail_Message_User_Action))
      {
        return false;
      }

      return Equals((DirectMail_Message_User_Action)obj);
    }

    public bool Equals(DirectMail_Message_User_Action other)
    {
      if (other == null)
      {
        return false;
      }

      return Equals(this, other);
    }

    public static bool Equals(DirectMail_Message_User_Action a, DirectMail_Message_User_Action b)
    {
      // Two nulls are equal and exactly one null is unequal, so only two non-null objects reach
      // the base comparison.
      if (a == null && b == null)
      {
        return true;
      }
      if ((a != null && b == null) || (a == null && b != null))
      {
        return false;
      }

      return DirectMail_Base_Message_User_Action.Equals(a, b);
    }

    //-------------------------------------------------------------------------

    [System.Xml.Serialization.XmlIgnore]
    public override string TableName { get { return "directmail_message_user_action"; } }


    //-------------------------------------------------------------------------

    public class ListContainer: DirectMail_Base_Message_User_Action.ListContainer<DirectMail_Message_User_Action>
    {
      public ListContainer() { }
    }

    //-------------------------------------------------------------------------

    public class ObjSqlHandler: DirectMail_Base_Message_User_Action.ObjSqlHandler<DirectMail_Message_User_Action>
    {}
  }
}
