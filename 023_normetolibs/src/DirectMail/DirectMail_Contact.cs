/*
 * Binds the base contact entity to the directmail_contact table and narrows its copy and equality
 * to DirectMail_Contact, handing the real work to the base class once the type is confirmed. The
 * two NORMETOObject Copy overloads return silently on a null or foreign-typed source, then funnel
 * into the typed overload, which calls the base copy.
 */
using normeto.libs.DirectMail_Base;

namespace normeto.libs.DirectMail
{
  [System.Serializable]
  public class DirectMail_Contact: DirectMail_Base_Contact
  {
    public DirectMail_Contact() { }


    //-------------------------------------------------------------------------

    public sealed override void Copy(NORMETOObject source)
    {
      if (source == null || !(source is DirectMail_Contact))
      {
        return;
      }

      // Defaults to copyId true and partialClone false, so a plain Copy also takes over the
      // source's id.
      Copy((DirectMail_Contact)source, true, false);
    }

    public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
    {
      if (source == null || !(source is DirectMail_Contact))
      {
        return;
      }

      Copy((DirectMail_Contact)source, copyId, partialClone);
    }

    public virtual void Copy(DirectMail_Contact source, bool copyId, bool partialClone)
    {
      if (source == null)
      {
        return;
      }

      base.Copy((DirectMail_Base_Contact)source, copyId, partialClone);
    }

    //-------------------------------------------------------------------------

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      // A plain DirectMail_Base_Contact instance fails this type check and compares unequal.
      if (obj == null || !(obj is DirectMail_Contact))
      {
        return false;
      }

      return Equals((DirectMail_Contact)obj);
    }

    public bool Equals(DirectMail_Contact other)
    {
      if (other == null)
      {
        return false;
      }

      return Equals(this, other);
    }

    public static bool Equals(DirectMail_Contact a, DirectMail_Contact b)
    {
      // Two nulls count as equal and exactly one null as unequal, so only two non-null contacts
      // reach the base comparison.
      if (a == null && b == null)
      {
        return true;
      }
      if ((a != null && b == null) || (a == null && b != null))
      {
        return false;
      }

      return DirectMail_Base_Contact.Equals(a, b);
    }

    //-------------------------------------------------------------------------

    [System.Xml.Serialization.XmlIgnore]
    public override string TableName { get { return "directmail_contact"; } }


    //-------------------------------------------------------------------------

    public class ListContainer: DirectMail_Base_Contact.ListContainer<DirectMail_Contact>
    {
      public ListContainer() { }
    }
  }
}
