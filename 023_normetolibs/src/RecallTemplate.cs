/*
 * Keeps a recall message template as tagged XML and fills it in for one patient. getValue reads a
 * tag and turns a missing tag into an empty string. Tag "a" is the display name. Tag "b" is the
 * body, except when type is 1: then "b" holds the sender and "d" holds the body. getText replaces
 * angle-bracket placeholders with patient details, next-appointment details and the email address.
 * It also returns an audit-log wrapper that names the data types it used. getFrom and getFromEmail
 * split a sender written as name followed by an address in angle brackets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs
{
  public class RecallTemplate : CNIcomponent
  {
    public int tempid;
    public short type;
    public string xml;

    public RecallTemplate(int _tempid, short _type, string _xml)
    {
      this.tempid = _tempid;
      this.type = _type;
      this.xml = _xml;
    }

    public string getFrom()
    {
      // Only type 1 templates carry a sender.
      if (this.type != 1)
        return "";
      string valueCensor = this.getValue("b");
      if (string.IsNullOrEmpty(valueCensor))
        return "";
      // When '<' is not the first character, the text up to one character before it is kept, which
      // drops the separating space: "Front Desk <box>" gives "Front Desk". With no '<', the whole
      // value is returned.
      if (valueCensor.IndexOf("<") > 0)
        return valueCensor.Substring(0, valueCensor.IndexOf('<') - 1);
      return valueCensor;
    }

    public string getFromEmail()
    {
      if (this.type != 1)
        return "";
      string valueCensor = this.getValue("b");
      // With '<' missing or first, there is no address. Otherwise the text from just after '<' up
      // to the next-to-last character is taken, which assumes the value ends in '>': "Front Desk
      // <box>" gives "box".
      if (string.IsNullOrEmpty(valueCensor) || valueCensor.IndexOf("<") == 0 || valueCensor.IndexOf("<") == -1)
        return "";
      else
        return valueCensor.Substring(valueCensor.IndexOf('<') + 1, valueCensor.Length - 1 - (valueCensor.IndexOf('<') + 1));
    }

    public virtual string getText(PatRecall pr, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
    {
      // The list starts as null and receives exactly one wrapper through ValneVo.Add before the
      // method returns.
      alAddWrapList = null;
      string template = this.getValue("b");
      // The body moves to "d" for type 1 because "b" holds the sender there.
      if (this.type == 1)
        template = this.getValue("d");

      string nickName = pr.p.patient_nickname;
      // An empty or missing nickname falls back to the first name.
      if (string.IsNullOrEmpty(nickName))
        nickName = pr.p.patient_first_name;

      AuditLog_RecordAction.AddWrapper infoWrap = null;
      // Each Replace works on the previous result, so a substituted value that happens to contain
      // a later placeholder gets replaced as well. A null replacement value makes string.Replace
      // remove the placeholder.
      template = template
        .Replace("<CourtesyTitle>", pr.p.patient_title)
        .Replace("<FirstName>", pr.p.patient_first_name)
        .Replace("<PrimaryDoc>", NORMETOAdmin.Admin.getEmpName(pr.p.getPrimaryDrEmpid(), NORMETOAdmin.Admin.getAllEmps()))
        .Replace("<MiddleName>", pr.p.patient_middle_name)
        .Replace("<LastName>", pr.p.patient_last_name)
        .Replace("<Suffix>", pr.p.patient_suffix)
        .Replace("<NickName>", nickName)
        .Replace("<Address1>", pr.p.patient_address1)
        .Replace("<Address2>", pr.p.patient_address2)
        .Replace("<City>", pr.p.patient_city)
        .Replace("<State>", pr.p.patient_state)
        .Replace("<PostalCode>", pr.p.patient_zip)
        .Replace("<Sex>", pr.p.patient_sex.ToString())
        .Replace("<HomePhone>", pr.p.patient_home_phone)
        .Replace("<BuisnessPhone>", pr.p.patient_work_phone)
        .Replace("<Birthday>", NORMETOAdmin.displayDate(pr.p.birthday))
        .Replace("<AddressBlock>", pr.p.getPatientInfo(out infoWrap))
        .Replace("<Balance>", NORMETOAdmin.displayMoney(pr.p.balance, false))
        .Replace("<Today>", NORMETOAdmin.displayDate(DateTime.Today));

      DateTime? lastExam = pr.p.last_exam;
      // With no last exam on record, the placeholder gets fixed text instead of a date.
      template = template.Replace("<LastExamDate>", lastExam.HasValue ? NORMETOAdmin.displayDate(lastExam) : "No Previous Exam");

      if (pr.ne != null)
      {
        string apptDay = pr.ne.date.GetValueOrDefault().DayOfWeek.ToString();
        string apptDate = NORMETOAdmin.displayDate(pr.ne.date);
        string apptTime = NORMETOAdmin.displayTime(pr.ne.time);
        var apptBlock = new StringBuilder();
        // The block reads as "on", then the weekday, the date, "at" and the time.
        apptBlock.Append("on ").Append(apptDay).Append(" ").Append(apptDate).Append(" at ").Append(apptTime);
        template = template.Replace("<NextApptBlock>", apptBlock.ToString())
          .Replace("<NextApptDay>", apptDay)
          .Replace("<NextApptDate>", apptDate)
          .Replace("<NextApptTime>", apptTime);
      }
      else
      {
        const string notScheduled = "Not on Schedule";
        template = template.Replace("<NextApptBlock>", "no future appointments on the schedule")
          .Replace("<NextApptDay>", notScheduled)
          .Replace("<NextApptDate>", notScheduled)
          .Replace("<NextApptTime>", notScheduled);
      }

      // The audit entry always lists patient demographics, and it adds the appointment data type
      // and text only when a next appointment exists. Its description joins those parts with
      // NORMETOString.getConjunctiveStrFromList.
      var notifyNote = new AuditLog_RecordAction(pr.p.acctid, null, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.None);
      notifyNote.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] {
        NORMETOAdmin.SubDataType.Demographics
      });
      var notifyParts = new List<string>(new string[] { "Patient Demographics" });
      if (pr.ne != null)
      {
        ValneVo.Add(ref notifyNote.dataTypeList, NORMETOAdmin.DataType.Appointment);
        ValneVo.Add(ref notifyParts, "next Appointment");
      }
      notifyNote.description = NORMETOString.getConjunctiveStrFromList(notifyParts);
      var notifyWrap = new AuditLog_RecordAction.AddWrapper(notifyNote);
      ValneVo.Add(ref alAddWrapList, notifyWrap);

      // The email placeholder is filled last, from the patient's "AA" value.
      return template.Replace("<EmailAddress>", pr.p.getValue("AA"));
    }
    
    public virtual string getValue(string pattern)
    {
      // Mapping a missing tag to an empty string means the IndexOf and Replace calls in this class
      // never see null.
      string strFromXml = CNIcomponent.getStrFromXML(this.xml, pattern);
      if (strFromXml != null)
        return strFromXml;
      else
        return "";
    }

    public virtual bool hasNextExam()
    {
      string valueCensor = this.getValue("b");
      if (this.type == 1)
        valueCensor = this.getValue("d");
      // Matching the "<NextAppt" prefix covers the Block, Day, Date and Time placeholders. It
      // checks the same tag that getText uses as the body.
      return valueCensor.IndexOf("<NextAppt") != -1;
    }

    public override string ToString()
    {
      // The display name comes from tag "a".
      return this.getValue("a");
    }
  }
}
