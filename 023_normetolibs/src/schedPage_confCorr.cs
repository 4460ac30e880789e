using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
	public partial class schedPage_confCorr : Form, ISchedPageConflictCorrection
	{
		private NORMETOAdmin admin;
		private List<Control> ctrlList;
		private SchedConf_TaskData taskData;

		/// <summary>
		/// runComplete must come after InitializeComponent because it writes to the grid and the
		/// date box. It is passed false because the Designer has already attached the Click
		/// handlers, and enabling here would attach them a second time.
		/// </summary>
		public schedPage_confCorr( NORMETOAdmin admin, SchedConf_TaskData taskData )
		{
			//common members setting from auxiliary constructors
			setMembers( admin, taskData );

			//continue with initialization
			InitializeComponent();

			//set the event handlers with this class, added by constructor, rather than Designer
			setEventHandlers();

			//run the complete task with this object
			runComplete( this.taskData, false );
		}

		public void setMembers( NORMETOAdmin admin, SchedConf_TaskData taskData )
		{
			this.admin = admin;
			this.taskData = taskData;
			ValneVo.Add( ref ctrlList, (Control)this );
		}

		private void reloadData()
		{
			taskData.softReload = false;
			taskData.taskList = new List<SchedConf_TaskData.Task>();
			taskData.taskList.Add( SchedConf_TaskData.Task.ReloadData );
			SchedConfCorr_Task bgTask = new SchedConfCorr_Task();
			bgTask.runTask( taskData, true );	//run asynchronously
			setLoading( true );
		}
		/// <summary>
		/// A null argument asks for a soft reload, which refreshes only the combos. An edited row
		/// is recorded as currModifiedScw and forces a full rebuild of the rows.
		/// </summary>
		public void checkForConflicts( SchedConfWrap modifiedScw )
		{
			if( modifiedScw != null )
			{
				taskData.currModifiedScw = modifiedScw;
				taskData.softReload = false;
			}
			else
			{
				taskData.softReload = true;
			}

			taskData.taskList = new List<SchedConf_TaskData.Task>();
			taskData.taskList.Add( SchedConf_TaskData.Task.CheckForConflicts );
			SchedConfCorr_Task bgTask = new SchedConfCorr_Task();
			bgTask.runTask( taskData, true );	//run asynchronously
			setLoading( true );
		}
		private void saveChanges()
		{
			taskData.softReload = false;
			taskData.taskList = new List<SchedConf_TaskData.Task>();
			taskData.taskList.Add( SchedConf_TaskData.Task.SaveChanges );
			SchedConfCorr_Task bgTask = new SchedConfCorr_Task();
			bgTask.runTask( taskData, true );	//run asynchronously
			setLoading( true );
		}

		/// <summary>
		/// Pass true only when returning from a background run that disabled the controls, so each
		/// disable is matched by exactly one enable.
		/// </summary>
		public void runComplete( SchedConf_TaskData procWrap, bool setLoading )
		{
			//get taskData
			taskData = procWrap;

			//turn off the loading state
			if( setLoading ) this.setLoading( false );

			//if this is a soft reload - then update the grid combos fields rather than completely refreshing all the rows of the datagridview
			if( !procWrap.softReload )
			{
				hardReloadGridField();
			}
			else softReloadGridField();

			//update the current date
			if( procWrap.currTargetScw != null ) currentDateTB.Text = procWrap.currTargetScw.newAppt.date.Value.ToString( "yyyy/MM/dd" );
			else currentDateTB.Text = "None";

			if( procWrap.messageSb.Length > 0 ) CustomMessageBox.ShowBox( "Warning", procWrap.messageSb.ToString() );
		}
		private void hardReloadGridField()
		{
			//refresh the grid
			this.schedGridField.hardReload( taskData );
		}
		private void softReloadGridField()
		{
			//softly reload the grid's data combos
			this.schedGridField.softReload();
		}

		private void setLoading( bool loading )
		{
			//set the controls enabled/disabled
			enableControls( !loading );
		}
		/// <summary>
		/// Buttons are locked by unsubscribing their Click handlers, not by disabling them. Every
		/// enable adds another subscription, so calls must alternate disable and enable, or one
		/// click runs its handler twice.
		/// </summary>
		private void enableControls( bool enable )
		{
			if( enable )
			{
				//add the form's general event handlers
				this.refreshDataBtn.Click += new System.EventHandler( this.refreshDataBtn_Click );
				this.closeBtn.Click += new System.EventHandler( this.closeBtn_Click );
				this.saveChangesBtn.Click += new System.EventHandler( this.saveChangesBtn_Click );
				this.leftBtn.Click += new System.EventHandler( this.leftBtn_Click );
				this.rightBtn.Click += new System.EventHandler( this.rightBtn_Click );
			}
			else
			{
				//remove the general event handlers
				this.refreshDataBtn.Click -= new System.EventHandler( this.refreshDataBtn_Click );
				this.closeBtn.Click -= new System.EventHandler( this.closeBtn_Click );
				this.saveChangesBtn.Click -= new System.EventHandler( this.saveChangesBtn_Click );
				this.leftBtn.Click -= new System.EventHandler( this.leftBtn_Click );
				this.rightBtn.Click -= new System.EventHandler( this.rightBtn_Click );
			}
			this.schedGridField.Enabled = enable;
		}

		private void setEventHandlers()
		{
			//add the form closing method to the closing event
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this_FormClosing );
		}
		private void schedGridField_ColumnWidthChanged( object sender, DataGridViewColumnEventArgs e )
		{

		}
		private void leftBtn_Click( object sender, EventArgs e )
		{
			taskData.direction = SchedConf_TaskData.Direction.Past;
			reloadData();
		}
		private void rightBtn_Click( object sender, EventArgs e )
		{
			taskData.direction = SchedConf_TaskData.Direction.Future;
			reloadData();
		}
		private void refreshDataBtn_Click( object sender, EventArgs e )
		{
			taskData.direction = SchedConf_TaskData.Direction.None;
			reloadData();
		}
		private void saveChangesBtn_Click( object sender, EventArgs e )
		{
			//save changes
			saveChanges();
		}
		private void closeBtn_Click( object sender, EventArgs e )
		{
			//close
			Close();
		}

		/// <summary>
		/// Clears the back reference only if it still points at this form, so another form attached
		/// to the same task data is left in place.
		/// </summary>
		private void this_FormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
		{
			//set the form to null in the taskdata
			if( taskData.confCorrForm != null ) if( taskData.confCorrForm == this ) taskData.confCorrForm = null;
		}
	}
}
