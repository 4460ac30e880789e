/*
 * Pairs an identifier kind from the Type enum with a value and an allowNull flag, and defines
 * equality on the kind alone.
 */
using System;

namespace normeto.libs {
  [Serializable]
  public class NORMETOObjectIdentifier {
    public enum Type { Id, Acctid, Empid, Locid, Date }
    public Type  type;
    public object value;
    public bool  allowNull;

    public NORMETOObjectIdentifier () {}
    public NORMETOObjectIdentifier (Type type, object value) : this (type, value, false) {}
    public NORMETOObjectIdentifier (Type type, object value, bool allowNull) : this () {
      this.type  = type;
      this.value = value;
      this.allowNull = allowNull;
    }

    public override int GetHashCode () { return base.GetHashCode(); }
    public override bool Equals (object obj) {
      if (obj == null) return false;
      if (!(obj is NORMETOObjectIdentifier)) return false;
      return Equals((NORMETOObjectIdentifier)obj); }
    public bool Equals (NORMETOObjectIdentifier other) {
      if (other == null) return false;
      return Equals(this, other); }
    /// <summary>
    /// Two nulls are equal, and the exclusive-or returns false when exactly one is null. Past that
    /// only type is compared, so (Id, 5) equals (Id, 7), and value and allowNull never affect the
    /// result.
    /// </summary>
    public static bool Equals (NORMETOObjectIdentifier a, NORMETOObjectIdentifier b) {
      if (a == null && b == null) return true;
      if (a == null ^ b == null) return false;
      if (!a.type.Equals(b.type)) return false;
      return true; }
  }
}
