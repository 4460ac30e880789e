/*
 * Builds the settings control for one appointment type. It adds a weekly time-slot grid
 * (WeeklySlots) to the float panel that OverrideControl2 supplies. The grid can be filled from
 * saved XML or from booked schedules, and can be read back as a plan. The grid is the only state
 * kept here, and notDefaults, getSlots and ToString each combine the base control's data with the
 * grid's. ButtonTemplates_Click pulls schedules of this type for one future week, groups them by
 * weekday and loads their times into the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static normeto.opti.easyappt.One2Many;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using BRIBERO;

namespace normeto.opti.easyappt {
	public class ApptTypeUserControl : OverrideControl2, SortablePanel.ISortableControl {
		/// <summary>
		/// Weekly slot grid built from the timeslots passed to the constructor; every public method
		/// below reads from it or loads into it.
		/// </summary>
		private WeeklySlots weeks;
		private IContainer components = null;

		/// <summary>
		/// Layout is suspended while the grid is placed, so the control lays out once at
		/// ResumeLayout(true). The grid sits 30 px in and is 220 px wide (250 - 30) by 150 high.
		/// Anchoring left and right makes it stretch with the panel's width.
		/// </summary>
		public ApptTypeUserControl( bool enabled, int sort, int id, List<ManyItem> timeslots, string name, string displayName, string description ) : base ( enabled, sort, id, name, displayName, description, "Description" ) {
			this.SuspendLayout();

			weeks = new WeeklySlots( timeslots );
			var xa = 30;
			weeks.Location = new System.Drawing.Point ( xa, 0 );
			weeks.Size = new System.Drawing.Size ( 250 - xa, 150 );
			weeks.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			weeks.Margin = new Padding ( 3 );

			addToFloatPanel ( weeks );

			this.ResumeLayout ( true );
		}

		private void ButtonTemplates_Click( object sender, EventArgs e ) {
			// Start is the Sunday of the week after next, because DayOfWeek counts from Sunday =
			// 0. On a Wednesday (3) this adds 11 days, and on a Sunday it adds 14. End is six days
			// later, the Saturday of that week.
			var sameDateLYStart = DateTime.Today.AddDays( 14 - (int)DateTime.Today.DayOfWeek );
			var sameDateLYEnd = sameDateLYStart.AddDays( 6 );

			var adminA = new libs.AuditLog_RecordAction.AddWrapper();
			// The loop below keeps only schedules whose Typec matches this control's ID and whose
			// date lies between the start and end bounds.
			var appts = libs.NORMETOAdmin.Admin.getScheds( 1, out adminA );

			// create a list of appointments for each day of this week
			var sundayAppts = new List<libs.Schedule>();
			var mondayAppts = new List<libs.Schedule>();
			var tuesdayAppts = new List<libs.Schedule>();
			var wednesdayAppts = new List<libs.Schedule>();
			var thursdayAppts = new List<libs.Schedule>();
			var fridayAppts = new List<libs.Schedule>();
			var saturdayAppts = new List<libs.Schedule>();

			// fill the weekday lists with appointments
			foreach ( var appt in appts ) {
				// check to see if the appt ID is even us, or within the correct date range
				if ( !this.ID.Equals( appt.Typec ) || appt.date < sameDateLYStart || appt.date > sameDateLYEnd ) {
					continue;
				}
				// add the appointment to the correct weekday list
				switch ( appt.date.GetValueOrDefault().DayOfWeek ) {
					case DayOfWeek.Sunday:
						sundayAppts.Add( appt );
						break;
					case DayOfWeek.Monday:
						mondayAppts.Add( appt );
						break;
					case DayOfWeek.Tuesday:
						tuesdayAppts.Add( appt );
						break;
					case DayOfWeek.Wednesday:
						wednesdayAppts.Add( appt );
						break;
					case DayOfWeek.Thursday:
						thursdayAppts.Add( appt );
						break;
					case DayOfWeek.Friday:
						fridayAppts.Add( appt );
						break;
					case DayOfWeek.Saturday:
						saturdayAppts.Add( appt );
						break;
				}
			}

			// form the xml
			var format = "h:mm tt";
			OnlineApptTypePlanWeek plan = new OnlineApptTypePlanWeek();
			plan.id = "0";
			var sundayPlan = new OnlineApptTypePlanDay();
			sundayPlan.day = "Sun";
			plan.days.Add( sundayPlan );
			foreach ( var appt in sundayAppts ) {
				sundayPlan.slots.Add( appt.time.GetValueOrDefault().ToString( format ) );
			}
			var mondayPlan = new OnlineApptTypePlanDay();
			mondayPlan.day = "Mon";
			plan.days.Add( mondayPlan );
			foreach ( var appt in mondayAppts ) {
				mondayPlan.slots.Add( appt.time.GetValueOrDefault().ToString( format ) );
			}
			var tuesdayPlan = new OnlineApptTypePlanDay();
			tuesdayPlan.day = "Tue";
			plan.days.Add( tuesdayPlan );
			foreach ( var appt in tuesdayAppts ) {
				tuesdayPlan.slots.Add( appt.time.GetValueOrDefault().ToString( format ) );
			}
			var wednesdayPlan = new OnlineApptTypePlanDay();
			wednesdayPlan.day = "Wed";
			plan.days.Add( wednesdayPlan );
			foreach ( var appt in wednesdayAppts ) {
				wednesdayPlan.slots.Add( appt.time.GetValueOrDefault().ToString( format ) );
			}
			var thursdayPlan = new OnlineApptTypePlanDay();
			thursdayPlan.day = "Thu";
			plan.days.Add( thursdayPlan );
			foreach ( var appt in thursdayAppts ) {
				thursdayPlan.slots.Add( appt.time.GetValueOrDefault().ToString( format ) );
			}
			var fridayPlan = new OnlineApptTypePlanDay();
			fridayPlan.day = "Fri";
			plan.days.Add( fridayPlan );
			foreach ( var appt in fridayAppts ) {
				fridayPlan.slots.Add( appt.time.GetValueOrDefault().ToString( format ) );
			}
			var saturdayPlan = new OnlineApptTypePlanDay();
			saturdayPlan.day = "Sat";
			plan.days.Add( saturdayPlan );
			foreach ( var appt in saturdayAppts ) {
				saturdayPlan.slots.Add( appt.time.GetValueOrDefault().ToString( format ) );
			}
			// Replaces what the grid shows with the plan just built.
			weeks.loadSavedInfo( plan );
		}


		/// <summary>
		/// Passes saved XML straight to the grid.
		/// </summary>
		public void loadSavedInfo( string xml ) {
			weeks.loadSavedInfo( xml );
		}

		/// <summary>
		/// True when either the base control's fields or the grid differ from their defaults.
		/// </summary>
		public bool notDefaults() {
			if ( base.notDefaults() ||
				weeks.notDefaults() ) return true;
			else return false;
		}

		/// <summary>
		/// Returns a one-element list holding the grid's current plan.
		/// </summary>
		public List<OnlineApptTypePlanWeek> getSlots() {
			var retList = new List<OnlineApptTypePlanWeek>();
			retList.Add( weeks.getPlan() );
			return retList;
		}

		public override string ToString() {
			var builder = new StringBuilder();
			builder.Append( base.ToString() );
			// Appends the grid's text, wrapped by Utilities.makexml under the name "slots", after
			// the base control's text.
			builder.Append( Utilities.makexml( weeks.ToString(), "slots" ) );
			return builder.ToString();
		}

		#region Component Designer generated code

		/// <summary>
		/// Disposes the designer container if one was created, then lets the base control release
		/// its own resources.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// This method is required by the Windows Forms designer.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container ();
			this.Name = "ApptTypeUserControl";
			this.Size = new System.Drawing.Size ( 300, 250 );
			this.Margin = new System.Windows.Forms.Padding ( 4 );
			this.ResumeLayout ( false );

		}
		#endregion
	}
}
