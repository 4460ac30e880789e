using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace normeto.libs
{
  /// <summary>
  /// One appointment under conflict checking: the stored version, the edited version, the location,
  /// employee and patient it uses, and the results of the last check.
  /// </summary>
  public class SchedConfWrap
  {
    public NORMETOLocation loc = null;
    public Employee emp = null;
    public Patient pat = null;
    public Schedule oldAppt = null; //the old appt. - this is only null in the case of "just added" appointments
    public Schedule newAppt = null; //the new appt. (all system-automatic changes will be done on the appt. listed here; "just added" appointments will have this set at creation)
    public ConfApptType confType = ConfApptType.None;
    public EmpSchedDay empSchedDay = null;
    public List<ConfStatus> statusList = null;
    public List<int> confSchedidList = null; //list of other schedule ids which conflict with this appt (this is only used in situations like "Schedule/Location" conflict or similar, where a match being present on an appt. would not automatically adjust the conflicting appt.)
    //When the status list has this appt. as ConflictResolved/ScheduleConflict - then this list would be filled with the appt. with which this appt. is conflicting.
    //When the status list has this appt. as ApptConflict or ScheduleLocationConflict - then this list would be filled with the appts. with which this appt. is conflicting.
    public NORMETOObject.OutsideSave outsideSave = NORMETOObject.OutsideSave.None;

    /// <summary>
    /// Each comparer is built on first request and reused after that. Creation isn't locked, so two
    /// first calls at the same time may build two instances. Neither holds state, so the result is
    /// the same.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<SchedConfWrap> ApptSchedidComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<SchedConfWrap> ApptEmpidComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<SchedConfWrap> ApptDateTimeDurationComparer = null;
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<SchedConfWrap> ApptDateTimeComparer = null;

    public SchedConfWrap()
    {
    }

    public static void cleanListOf( List<SchedConfWrap> confWrapList, bool hardClean )
    {
      //if the listfied list is null or empty - then return without doing anything
      if( !confWrapList.NotNullOrEmpty() ) return;

      //go through each (listfied) item and clean it
      foreach( SchedConfWrap c in confWrapList ) c.clean( hardClean );
    }

    /// <summary>
    /// A soft clean drops only the results of a check, so the next check rebuilds them. A hard
    /// clean also drops loc, emp and pat, so they are looked up again.
    /// </summary>
    public void clean( bool hardClean )
    {
      //clear some properties before sleep
      empSchedDay = null;
      statusList = null;
      confSchedidList = null;

      //if doing a hard clean (i.e. going to start all over and create everything again - from scratch)
      if( hardClean )
      {
        loc = null;
        emp = null;
        pat = null;
      }
    }

    /// <summary>
    /// Returns empty when there is no employee or when empid is below 1. Returns "Not Scheduled"
    /// when no scheduled time can be printed for empSchedDay.
    /// </summary>
    public string getEmpScheduleString()
    {
      //if the emp is null 0 return empty
      if( emp == null ) return string.Empty;

      //if emp is new user - return empty
      if( emp.empid < 1 ) return string.Empty;

      //otherwise, parse out the emp sched string normally
      string outputStr = null;
      if( !EmpSchedDay.printScheduledTime( empSchedDay, false, out outputStr ) )
        return "Not Scheduled";

      //return the output str
      return outputStr;
    }

    /// <summary>
    /// Example: statuses [ScheduleConflict, ApptConflict] with confSchedidList [12, 15] give
    /// "Sched.Conflict, Appt. Conflict (Conflicting Appt. IDs: 12, 15)". A null or empty status
    /// list gives an empty string.
    /// </summary>
    public string getStatusString()
    {
      //get section one of the status (container for all of the status items)
      System.Text.StringBuilder sb = new System.Text.StringBuilder();

      //if status list is not null (it better not be) then continue
      if( statusList.NotNullOrEmpty() )
      {
        //go through each item
        for( int sli = 0; sli < statusList.Count; sli++ )
        {
          if( sli != 0 ) sb.Append( ", " );

          //get the status and append it to the stringbuilder
          ConfStatus status = statusList[sli];
          sb.Append( status.GetEnumDescription() );

          //if the status is conflict - then add the conflicting schedids as well
          if( status.Equals( ConfStatus.ApptConflict ) && confSchedidList.NotNullOrEmpty() )
          {
            sb.Append( " (Conflicting Appt. IDs: " );
            for( int csl = 0; csl < confSchedidList.Count; csl++ )
            {
              if( csl != 0 ) sb.Append( ", " );
              sb.Append( confSchedidList[csl].ToString() );
            }
            sb.Append( ")" );
          }
        }
      }

      //return the output string
      return sb.ToString();
    }

    public static IComparer<SchedConfWrap> CompareApptSchedid()
    {
      if( ApptSchedidComparer == null ) ApptSchedidComparer = new ComparerClasses.CompareApptSchedid();
      return ApptSchedidComparer;
    }
    public static IComparer<SchedConfWrap> CompareApptEmpid()
    {
      if( ApptEmpidComparer == null ) ApptEmpidComparer = new ComparerClasses.CompareApptEmpid();
      return ApptEmpidComparer;
    }
    public static IComparer<SchedConfWrap> CompareApptDateTimeDuration()
    {
      if( ApptDateTimeDurationComparer == null ) ApptDateTimeDurationComparer = new ComparerClasses.CompareApptDateTimeDuration();
      return ApptDateTimeDurationComparer;
    }
    public static IComparer<SchedConfWrap> CompareApptDateTime()
    {
      if( ApptDateTimeComparer == null ) ApptDateTimeComparer = new ComparerClasses.CompareApptDateTime();
      return ApptDateTimeComparer;
    }

    /// <summary>
    /// Every comparer orders by newAppt and never looks at oldAppt, so sorted lists follow the
    /// edited values.
    /// </summary>
    public class ComparerClasses
    {
      public class CompareApptSchedid : IComparer<SchedConfWrap>
      {
        public int Compare( SchedConfWrap a, SchedConfWrap b )
        {
          return CompareStatic( a, b );
        }

        public static int CompareStatic( SchedConfWrap a, SchedConfWrap b )
        {
          return Schedule.ComparerClasses.CompareSchedid.CompareStatic( a.newAppt, b.newAppt );
        }
      }
      public class CompareApptEmpid : IComparer<SchedConfWrap>
      {
        public int Compare( SchedConfWrap a, SchedConfWrap b )
        {
          return CompareStatic( a, b );
        }

        public static int CompareStatic( SchedConfWrap a, SchedConfWrap b )
        {
          return Schedule.ComparerClasses.CompareEmpid.CompareStatic( a.newAppt, b.newAppt );
        }
      }
      public class CompareApptDateTimeDuration : IComparer<SchedConfWrap>
      {
        public int Compare( SchedConfWrap a, SchedConfWrap b )
        {
          return CompareStatic( a, b );
        }

        public static int CompareStatic( SchedConfWrap a, SchedConfWrap b )
        {
          return Schedule.ComparerClasses.CompareDateTimeDuration.CompareStatic( a.newAppt, b.newAppt );
        }
      }
      public class CompareApptDateTime : IComparer<SchedConfWrap>
      {
        public int Compare( SchedConfWrap a, SchedConfWrap b )
        {
          return CompareStatic( a, b );
        }

        public static int CompareStatic( SchedConfWrap a, SchedConfWrap b )
        {
          return Schedule.ComparerClasses.CompareDateTime.CompareStatic( a.newAppt, b.newAppt );
        }
      }
    }

    /// <summary>
    /// These Description texts are what getStatusString shows, so editing them changes what the
    /// grid displays.
    /// </summary>
    public enum ConfStatus
    {
      [Description( "No Conflict" )]
      NoConflict,
      [Description( "Resolved" )]
      ConflictResolved,
      [Description( "Sched.Conflict" )]
      ScheduleConflict,
      [Description( "Appt. Conflict" )]
      ApptConflict,
      [Description( "Sched./Loc. Conflict" )]
      ScheduleLocationConflict    //Schedule versus Location conflict!
    }

    /// <summary>
    /// Per the field notes above, JustAdded goes with a null oldAppt and Existing with a stored
    /// one.
    /// </summary>
    public enum ConfApptType
    {
      [Description( "None" )]
      None,
      [Description( "Just Added" )]
      JustAdded,
      [Description( "Existing" )]
      Existing
    }
  }
}
