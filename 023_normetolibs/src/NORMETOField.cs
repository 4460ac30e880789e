/*
 * Pairs a name with a list of WinForms controls and a visibility flag. It also collects, into one
 * flat list, the controls of every field whose flag matches a requested value.
 */
namespace normeto.libs
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;

  using normeto.opti.utilities;

  public class NORMETOField
  {
    public string name;

    public bool visible;

    public List<Control> ctrlList;

    public NORMETOField(string name, List<Control> ctrlList, bool _visible = true)
    {
      this.name = name;
      this.visible = _visible;
      this.ctrlList = ctrlList;
    }

    public override string ToString()
    {
      if(String.IsNullOrEmpty(this.name))
        return "Unknown";

      return this.name;
    }

    public static List<Control> getControls(List<NORMETOField> fieldList, bool visible)
    {
      // A null or empty field list yields null.
      if(!ValneVo.NotNullOrEmpty<NORMETOField>(fieldList)) return null;

      List<Control> retVal = new List<Control>();

      foreach(NORMETOField field in fieldList)
      {
        // Fields without controls add nothing, whatever their flag.
        if(!ValneVo.NotNullOrEmpty<Control>(field.ctrlList)) continue;

        if(field.visible == visible) retVal.AddRange(field.ctrlList);
      }

      // An empty result is returned as null, so callers get null both when there are no fields and
      // when nothing matches.
      return ValneVo.NotNullOrEmpty<Control>(retVal) ? retVal : null;
    }
  }
}
