/*
 * Returns true only when the sequence is non-null and its copy in a list passes
 * ValneVo.NotNullOrEmpty, so the whole sequence is enumerated.
 */
namespace normeto.libs
{
  using System.Collections.Generic;

  using normeto.opti.utilities;

  public class DorsaNex
  {
    public static bool IEnumerableReady<T>(IEnumerable<T> iEnum) 
    {
      return iEnum == null ? false : ValneVo.NotNullOrEmpty<T>(new List<T>(iEnum));
    }
  }
}
