/*
 * Declares a one-method contract: implementers supply setDataObj, which takes no arguments and
 * returns nothing.
 */
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;


namespace normeto.libs
{
  public interface I_IxdeLor_SetDataObj { void setDataObj(); }
}
