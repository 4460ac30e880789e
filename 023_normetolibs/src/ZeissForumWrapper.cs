/*
 * Carries one FORUM request through ZeissForum: the caller sets actions, patient, async mode,
 * controls and enabled, and sync fills in settings, user and paths. err and errMsgSb collect
 * problems for syncDone.
 */
using System.Collections.Generic;
using System.Text;

namespace normeto.libs {
  public class ZeissForumWrapper {
    public enum ZeissForumAction { None = 0, CheckSetup, SendPatient, OpenPatient }

    public ZeissForumSettings settings;
    public ZeissForumUser     user;
    public bool               async;
    public List<ZeissForumAction> actionList;
    public Patient            pat;
    public Employee           doctor;
    public List<object>       controlList;
    public bool               err;
    public StringBuilder      errMsgSb;
    public bool               enabled;
    public string             apiPath;
    public string             emrPath;

    public ZeissForumWrapper() {
      // Created here so every error path can append without a null check.
      errMsgSb = new StringBuilder();
    }
  }
}
