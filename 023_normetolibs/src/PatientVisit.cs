/*
 * Holds a visit's provider and defines equality by that provider alone.
 */
using normeto.opti.utilities;
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Net; //WebClient
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms; //Cursor...

namespace normeto.libs {
  [Serializable]
  public class PatientVisit : IEquatable<PatientVisit> {
    public Provider provider;

    public bool Equals(PatientVisit other)
    {
      if (other == null)
        return false;

      return Equals(this, other);
    }

    /// <summary>
    /// Two nulls are equal and one null is not; otherwise the visits match exactly when
    /// Provider.Equals says their providers do.
    /// </summary>
    public static bool Equals(PatientVisit a, PatientVisit b) {
      if (a == null && b == null)
        return true;
      else if ((a != null && b == null) || (a == null && b != null))
        return false;
      else {
        if (!Provider.Equals(a.provider, b.provider))
          return false;

        return true;
      }
    }
  }
}
