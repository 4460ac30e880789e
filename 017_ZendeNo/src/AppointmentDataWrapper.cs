/*
 * Turns a Schedule appointment into a report record, copying its account, employee, location,
 * type, status, creation time, start moment, duration and online-booking flag.
 */
using System;
using normeto.libs;
using System.Windows;
using VelteRix;
using GaldeRel;
using IxraRio;

namespace ZendeNo {
	public class AppointmentDataWrapper : DataWrapper{
    public int durationInMinutes;
    
    public int type;
    
    public ScheduleApptStatus.StatusType? statusType;
    
    public bool bookedOnlineSye;
		
		public AppointmentDataWrapper () : base(){

    }

		public AppointmentDataWrapper(Schedule appt){
			// A null appt leaves every field at its default.
			if(appt!=null){
        this.type = appt.Typec;
        this.statusType = ScheduleApptStatus.GetStatusType(appt);
				this.acctid = appt.acctid;
        this.empid = appt.empid;
        this.locid = appt.locid;
        if(appt.createdDate.HasValue){
          this.createdDateTime = appt.createdDate.Value;
        }
				if(appt.date.HasValue){
					this.startDateTime = appt.date.Value;
				}
				if(appt.time.HasValue){
					// Keeps the day already in startDateTime and replaces only its time of day, so
					// a time of 14:30:15 lands on that day at 14:30:15.
					this.startDateTime = new DateTime(this.startDateTime.Year,this.startDateTime.Month,this.startDateTime.Day,appt.time.Value.Hour,appt.time.Value.Minute,appt.time.Value.Second,appt.time.Value.Millisecond);
				}
        this.durationInMinutes = appt.duration;
        // Any externalid above zero counts as booked online.
        this.bookedOnlineSye = appt.externalid > 0;
			}
		}
	}
}
