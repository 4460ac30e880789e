/*
 * Backs up and removes the oldest Audit Log tables as a background task driven by a TaskData. It
 * first refreshes the two INI files in the program's base directory from the install path and
 * connects to the database. It then checks the database service and the data, temp and backup
 * directories, and pairs each Audit Log table reported by the database with its files on disk. A
 * modal dialog on the UI thread asks the user which table is the last to remove. The files of
 * every table up to that one are moved to the temp directory while the service is stopped, the
 * service is restarted, the table info is advanced past the chosen table, and the files are copied
 * to the backup directory and then deleted from temp. Most failures are written to the task's
 * error tracker and the log before the method returns, and a cancelled thread wrapper makes it
 * return silently between steps.
 */
using System;

namespace normeto.libs.AuditLog
{
	public partial class AuditLog_Utilities
	{
		#region Task

		public partial class Task : normeto.opti.utilities.NORMETOTask
		{
			#region task
			
			//what to do in the background thread
			public static void backupAndRemove( normeto.opti.utilities.NORMETOTaskData data ) {
				// funcLog is reused for every step's message so the same text can go to both the
				// log and the progress tracker; strBuilder is only needed to build the database
				// connection failure message.
				String funcLog = null;
				System.Text.StringBuilder strBuilder = null;

				// Only a TaskData is accepted. Null or any other NORMETOTaskData throws before
				// anything is logged or touched.
				if( data == null || !(data is TaskData) ) {
					throw new System.Exception();
				}
				TaskData machSuppBackupRemoveTaskData = (TaskData)data;

				// This start message goes to the log now and is added to the progress tracker once
				// that exists, so it appears in both.
				funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "[START]";
				normeto.opti.utilities.NORMETOLog.printToLog( funcLog );

				// Makes sure a tracker instance exists before it is passed by ref to the file,
				// service and error helpers below.
				if( machSuppBackupRemoveTaskData.errorTracker == null ) {
					machSuppBackupRemoveTaskData.errorTracker = new normeto.opti.utilities.NORMETOErrorTracker();
				}

				// Cancellation checks like this one recur between steps and return without
				// logging, leaving whatever has already been done in place.
				if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
					return;
				}

				#region loadingProgressCtrl and progressTracker

				// Takes the first LoadingProgressCtrl found in ctrlList and ignores the rest; with
				// no list, an empty list or no such control, loadProgCtrl stays null.
				normeto.opti.utilities.LoadingProgressCtrl loadProgCtrl = null;
				if( normeto.opti.utilities.ValneVo.NotNullOrEmpty(machSuppBackupRemoveTaskData.ctrlList) ) { 
					foreach( Object obj in machSuppBackupRemoveTaskData.ctrlList ) {
						if( !(obj is normeto.opti.utilities.LoadingProgressCtrl) ) {
							continue;
						}
						loadProgCtrl = (normeto.opti.utilities.LoadingProgressCtrl)obj;
						break;
					}
				}
				// The tracker is built even without a control, so the addLog, TotalActions and
				// incrementAction calls below always have a target.
				normeto.opti.utilities.ProgressTracker progTrack = new normeto.opti.utilities.ProgressTracker( loadProgCtrl, 0 );

				//only initialize loadProgCtrl with progTrack here, then let the GUI update its progress with progTrack
				if( loadProgCtrl != null ) {
					loadProgCtrl.initFromProgressTracker( progTrack, machSuppBackupRemoveTaskData.threadWrap );
				}
				progTrack.addLog( funcLog );

				#endregion

				if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
					return;
				}

				funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "finding INI files";
				normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
				progTrack.addLog( funcLog );

				// Both INI files are deleted from the program's base directory first; the
				// copyIniFiles step later fills them again from the install path.
				normeto.opti.utilities.RennoZa.delete( System.IO.Path.Combine( System.AppDomain.CurrentDomain.BaseDirectory, normeto.opti.utilities.RensaFen.insightIniFileName ), true,
					60000, ref machSuppBackupRemoveTaskData.errorTracker, machSuppBackupRemoveTaskData.threadWrap );
				normeto.opti.utilities.RennoZa.delete( System.IO.Path.Combine( System.AppDomain.CurrentDomain.BaseDirectory, normeto.opti.utilities.RensaFen.dbinfoIniFileName ), true,
					60000, ref machSuppBackupRemoveTaskData.errorTracker, machSuppBackupRemoveTaskData.threadWrap );

				normeto.opti.utilities.RennoZa.File iniFile = null;
				normeto.opti.utilities.RennoZa.File dbInfoIniFile = null;

				bool foundInsightIni = false;
				// The INI files are looked up in installPath, not in the program's own directory.
				String insightIniFilePath = System.IO.Path.Combine( machSuppBackupRemoveTaskData.installPath, normeto.opti.utilities.RensaFen.insightIniFileName );
				iniFile = new normeto.opti.utilities.RennoZa.File( insightIniFilePath, true, true, false, false, ref machSuppBackupRemoveTaskData.errorTracker, out foundInsightIni, false ); //if it doesn't find it, it won't even try to create it
				// A missing insight INI is only logged here; it is recorded as an error further
				// down, after the dbinfo file has also been checked and logged.
				if( !foundInsightIni ) {
					if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
						return;
					}

					funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "install folder doesn't contain an " + normeto.opti.utilities.RensaFen.insightIniFileName + " file";
					progTrack.addLog( funcLog );
					normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
				}

				// The dbinfo INI is optional: its absence is logged but never recorded as an
				// error, and dbInfoIniFile is passed to copyIniFiles whichever way this lookup
				// went.
				bool foundDbInfoIni = false;
				String dbInfoIniFilePath = System.IO.Path.Combine( machSuppBackupRemoveTaskData.installPath, normeto.opti.utilities.RensaFen.dbinfoIniFileName );
				dbInfoIniFile = new normeto.opti.utilities.RennoZa.File( dbInfoIniFilePath, true, true, false, false, ref machSuppBackupRemoveTaskData.errorTracker, out foundDbInfoIni, false ); //if it doesn't find it, it won't even try to create it
				if( !foundDbInfoIni ) {
					if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
						return;
					}

					funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "install folder doesn't contain an " + normeto.opti.utilities.RensaFen.dbinfoIniFileName + " file, but it's not required";
					progTrack.addLog( funcLog );
					normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
				}
				
				// Without the insight INI the task ends here: the error is recorded and no
				// database work is done. This message uses DarkGoldenrod where the other errors
				// use DarkRed.
				if( !foundInsightIni ) {
					if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
						return;
					}

					funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: failed to find insight.ini file";
					normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
					progTrack.addLog( funcLog );
					normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkGoldenrod );

				} else { //found INI files in install directory

					// If iniFile is null the copy is skipped but the method goes on to initialise
					// the database connection.
					if( iniFile != null && foundInsightIni ) {
						funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "copying INI files to this program's root directory";
						normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
						progTrack.addLog( funcLog );

						// copyIniFiles gets the base directory, both file objects and the whole
						// task data; when it returns false the task ends, silently if it was
						// cancelled, otherwise with a recorded error.
						if( !normeto.opti.utilities.RennoZa.Task.copyIniFiles( System.AppDomain.CurrentDomain.BaseDirectory, iniFile, dbInfoIniFile, machSuppBackupRemoveTaskData ) ) {
							if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
								return;
							}

							funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: failed to copy INI files to this program's root directory";
							normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
							progTrack.addLog( funcLog );
							normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
							return;
						}
					}

					if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
						return;
					}

					funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "initializing database connection";
					normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
					progTrack.addLog( funcLog );

					System.Exception exception;
					// On failure the tracker is run to its end before the message is built, and
					// the message combines this location, a newline and the exception text from
					// printMessage.
					if( NORMETOAdmin.initNORMETOAdmin( out exception ) == false ) {
						progTrack.runToEnd();

						strBuilder = new System.Text.StringBuilder();
						strBuilder.Append( VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Failed to connect to local database." ).Append( System.Environment.NewLine );
						strBuilder.Append( VelteRix.NORMETO_System_Exception.printMessage( exception, false ) );
						funcLog = strBuilder.ToString();
						normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
						progTrack.addLog( funcLog );
						normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

					} else {
						if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
							return;
						}

						// initWithDb runs only after initNORMETOAdmin has succeeded and before any
						// service or directory check.
						NORMETOAdmin.Admin.initWithDb();

						if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
							return;
						}

						funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that selected database service exists and is running";
						normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
						progTrack.addLog( funcLog );

						// serviceExists fills scs, and only a service that exists and reports
						// Running lets the task go on; for example Stopped or StartPending both
						// end it.
						System.ServiceProcess.ServiceControllerStatus scs = default( System.ServiceProcess.ServiceControllerStatus );
						if( !normeto.opti.utilities.NORMETOWindowsService.serviceExists( machSuppBackupRemoveTaskData.databaseServiceInfo.ServiceName, out scs ) ) {
							if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
								return;
							}
							
							funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Cannot verify that the database service that was previously selected now exists, stopping";
							normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
							normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

						} else if( !scs.Equals( System.ServiceProcess.ServiceControllerStatus.Running ) ) {
							if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
								return;
							}
							
							funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Database service that was previously selected was detected to not be currently running, stopping";
							normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
							normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

						} else {

							if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
								return;
							}

							funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that selected database data directory exists";
							normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
							progTrack.addLog( funcLog );

							// The data, temp and backup directories are checked in this order, and
							// the first one missing ends the task with a recorded error.
							if( !normeto.opti.utilities.RennoZa.DirectoryExists( machSuppBackupRemoveTaskData.databaseDataPath ) ) {
								if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
									return;
								}
								
								funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected database data directory does not exist, stopping";
								normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
								normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

							} else {

								if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
									return;
								}

								funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that the selected temp backup directory exists";
								normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
								progTrack.addLog( funcLog );

								if( !normeto.opti.utilities.RennoZa.DirectoryExists( machSuppBackupRemoveTaskData.backupRestoreTempPath ) ) {
									if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
										return;
									}
									
									funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected temp backup directory does not exist, stopping";
									normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
									normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

								} else {

									if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
										return;
									}

									funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that selected backup directory exists";
									normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
									progTrack.addLog( funcLog );

									if( !normeto.opti.utilities.RennoZa.DirectoryExists( machSuppBackupRemoveTaskData.backupRestorePath ) ) {
										if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
											return;
										}
										
										funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected backup data directory does not exist, stopping";
										normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
										normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

									} else {

										if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
											return;
										}

										// The data directory and the temp directory must have the
										// same path root, for example C:\ and C:\; D:\data with
										// E:\temp ends the task. The table files are later moved
										// between these two directories.
										if( !System.IO.Path.GetPathRoot( machSuppBackupRemoveTaskData.databaseDataPath ).Equals( System.IO.Path.GetPathRoot( machSuppBackupRemoveTaskData.backupRestoreTempPath ) ) ) {
											if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
												return;
											}
											
											funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected temp backup directory is not on the same drive as the database data directory, stopping";
											normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
											normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

										} else {

											if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
												return;
											}

											funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "getting list of Audit Log database file info from selected database data directory";
											normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
											progTrack.addLog( funcLog );

											System.Collections.Generic.List<normeto.opti.utilities.RennoZa.File> fileLogList = null;
											// The data directory is searched for files whose names
											// start with the Audit Log record table name, and the
											// result is sorted with CompareName, the same comparer
											// used for the per-table search further down.
											normeto.opti.utilities.RennoZa.File.getListForPath( machSuppBackupRemoveTaskData.databaseDataPath, new AuditLog_RecordAction().TableName + "*", false, false, false, ref fileLogList, ref machSuppBackupRemoveTaskData.errorTracker, machSuppBackupRemoveTaskData.threadWrap, false );
											normeto.opti.utilities.ValneVo.Sort( ref fileLogList, normeto.opti.utilities.RennoZa.FileBase.CompareName() );

											if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
												return;
											}

											funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "getting list of Audit Log database tables from database";
											normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
											progTrack.addLog( funcLog );

											// The tables are looked up by the same table name; a
											// null or empty result ends the task with a recorded
											// error.
											System.Collections.Generic.List<SqlTableWrapper> tableLogList = SqlHandler.getTables( new AuditLog_RecordAction().TableName );
											if( !normeto.opti.utilities.ValneVo.NotNullOrEmpty(tableLogList) ) {
												if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
													return;
												}
												
												funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: No audit_log tables found";
												normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
												normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );

											} else {

												if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
													return;
												}

												funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "combining Audit Log data from database files and database tables";
												normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
												progTrack.addLog( funcLog );

												System.Collections.Generic.List<TableFileWrapper> tableFileWrapList = new System.Collections.Generic.List<TableFileWrapper>(); //create wrapper that has the table info then ties it to the corresponding files
												// One wrapper is made per table in the order
												// getTables returns them, and that order decides
												// which tables fall before the user's selection.
												foreach( SqlTableWrapper tableWrap in tableLogList ) {
													tableFileWrapList.Add( new TableFileWrapper( tableWrap.tableNumber, tableWrap.tableName, tableWrap.tableNameRaw ) );
												}

												// A single File object is reused as a search key:
												// its name is set to each table's raw name, and
												// every file in the sorted list that matches by
												// CompareName becomes that table's fileList.
												normeto.opti.utilities.RennoZa.File searchFileLog = new normeto.opti.utilities.RennoZa.File();
												foreach( TableFileWrapper tableFileWrap in tableFileWrapList ) {
													searchFileLog.name = tableFileWrap.tableNameRaw;
													tableFileWrap.fileList = normeto.opti.utilities.ValneVo.SearchList_GetAllMatching<normeto.opti.utilities.RennoZa.File>(
														searchFileLog, fileLogList, normeto.opti.utilities.RennoZa.FileBase.CompareName() );
												}

												if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
													return;
												}

												funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "getting ready to ask what Audit Log table should be the last that is backed up and removed";
												normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
												progTrack.addLog( funcLog );

												// Each dialog row shows the raw table name, the
												// table number and the summed size of the table's
												// files; optionObjArr holds the wrapper itself, so
												// the selection gives back the wrapper directly.
												String[] columnNameArr = { "Table Name", "Table Number", "Size" };
												int[] columnWidthArr = { 300, 100, 300 };
												String[][] optionStrArr = new String[tableFileWrapList.Count][];
												Object[] optionObjArr = new Object[tableFileWrapList.Count];
												for( int x = 0; x < tableFileWrapList.Count; x++ ) {
													TableFileWrapper tableFileWrap = tableFileWrapList[x];

													// A table with no matching files shows a size of 0.
													System.Int64 totalSize = 0;
													if( normeto.opti.utilities.ValneVo.NotNullOrEmpty( tableFileWrap.fileList ) ) {
														foreach( normeto.opti.utilities.RennoZa.File fileLog in tableFileWrap.fileList ) {
															totalSize += fileLog.size.Value;
														}
													}

													optionStrArr[x] = new String[] { tableFileWrap.tableNameRaw, tableFileWrap.tableNumber.Value.ToString(), totalSize.ToString() };
													optionObjArr[x] = tableFileWrap;
												}

												DORSAREN.ChooseOptionUserCtrl chooseOptionUserCtrl = null;

												if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
													return;
												}

												// The dialog is built and shown inside this
												// delegate, on the thread of loadProgCtrl's parent.
												// The background thread waits for the call to
												// return, and ShowDialog does not return until the
												// form closes, so chooseOptionUserCtrl can be read
												// right after.
												normeto.opti.utilities.UIHelper.UIThreadInvokeSync( loadProgCtrl.Parent, new System.Windows.Forms.MethodInvoker( delegate () {
													// If the task is cancelled before the delegate runs,
													// the control is never created and
													// chooseOptionUserCtrl stays null.
													if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
														return;
													}
														
													chooseOptionUserCtrl = new DORSAREN.ChooseOptionUserCtrl();
													chooseOptionUserCtrl.init( "Select the last table that you want to backup and remove.", columnNameArr, columnWidthArr, optionStrArr, optionObjArr, null, null );

													chooseOptionUserCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
													System.Windows.Forms.Form form = new System.Windows.Forms.Form();
													form.Controls.Add( chooseOptionUserCtrl );
													form.Size = new System.Drawing.Size() { Height = 600, Width = 800 };
													form.ShowDialog();

												} ) );
													
												// The "no selection" path is taken only when the
												// control was created and nothing was chosen; it is
												// logged as a normal stop, not recorded as an error.
												if( (chooseOptionUserCtrl != null) && (chooseOptionUserCtrl.SelectedObj == null) ) {
													if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
														return;
													}
													
													funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "no Audit Log table was selected, stopping";
													normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
													progTrack.addLog( funcLog );

												} else {

													if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
														return;
													}

													funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "calculating size of backup";
													normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
													progTrack.addLog( funcLog );

													TableFileWrapper selTableFileWrap = (TableFileWrapper)chooseOptionUserCtrl.SelectedObj;

													System.Collections.Generic.List<TableFileWrapper> tableFileWrapForBackupList = new System.Collections.Generic.List<TableFileWrapper>();
													System.Collections.Generic.List<TableFileWrapper> tableFileWrapForNoBackupList = new System.Collections.Generic.List<TableFileWrapper>();

													// The selected wrapper's position decides the split.
													// For example, with five tables and the third one
													// selected (index 2), tables 0 to 2 go to the backup
													// list and their file sizes are summed, and tables 3
													// and 4 go to the no-backup list.
													System.Int32? tableFileWrapSelIndex = normeto.opti.utilities.ValneVo.getIndexOfValue<TableFileWrapper>( tableFileWrapList, selTableFileWrap );

													System.Int64 totalSpaceNeeded = 0;
													for( int x = 0; x <= tableFileWrapSelIndex.Value; x++ ) {
														TableFileWrapper tableFileWrap = tableFileWrapList[x];
														tableFileWrapForBackupList.Add( tableFileWrap );
														// If any table in the backup range has no files, the
														// task stops before anything is moved; this is
														// logged but not recorded in the error tracker.
														if( !normeto.opti.utilities.ValneVo.NotNullOrEmpty(tableFileWrap.fileList) ) {
															funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: " + tableFileWrap.tableNameRaw + " - tableFileWrap.fileList is empty, stopping";
															normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
															progTrack.addLog( funcLog );
															return;
														}

														foreach( normeto.opti.utilities.RennoZa.File fileLog in tableFileWrap.fileList ) {
															totalSpaceNeeded += fileLog.size.Value;
														}
													}

													// Tables after the selected one are collected here
													// and left untouched by the steps below.
													for( int x = tableFileWrapSelIndex.Value + 1; x < tableFileWrapList.Count; x++ ) {
														tableFileWrapForNoBackupList.Add( tableFileWrapList[x] );
													}

													if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
														return;
													}

													funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "verifying that the selected backup directory's drive has enough space";
													normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
													progTrack.addLog( funcLog );

													//verify backup directory has enough space
													System.IO.DriveInfo[] driveInfoArr = null;
													// DriveInfo.GetDrives can throw, for example on an
													// I/O or access error; that case is recorded and
													// ends the task.
													try {
														driveInfoArr = System.IO.DriveInfo.GetDrives();
													} catch( System.Exception driveException ) {
														funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: failed to retrieve DriveInfo, Exception: " + driveException.Message + ", stopping";
														normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
														normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
														return;
													}

													// The drives are wrapped and sorted by name, then
													// searched with a wrapper for the backup directory's
													// root to get the matching entry and its free space.
													System.Collections.Generic.List<normeto.opti.utilities.RennoZa.DriveInfoWrapper> driveInfoList = normeto.opti.utilities.RennoZa.DriveInfoWrapper.getFromDriveInfoArr( driveInfoArr );
													normeto.opti.utilities.ValneVo.Sort<normeto.opti.utilities.RennoZa.DriveInfoWrapper>( ref driveInfoList, normeto.opti.utilities.RennoZa.DriveInfoWrapper.CompareDriveName() );

													normeto.opti.utilities.RennoZa.DriveInfoWrapper selectedDriveInfo = new normeto.opti.utilities.RennoZa.DriveInfoWrapper( new System.IO.DriveInfo( System.IO.Path.GetPathRoot( machSuppBackupRemoveTaskData.backupRestorePath ) ) );
													normeto.opti.utilities.RennoZa.DriveInfoWrapper selectedDriveInfoWrap = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching<normeto.opti.utilities.RennoZa.DriveInfoWrapper>(
														selectedDriveInfo, driveInfoList, normeto.opti.utilities.RennoZa.DriveInfoWrapper.CompareDriveName() );
													// The needed size must be strictly below the free
													// space: needing 10 GB with exactly 10 GB free ends
													// the task. Only the backup directory's drive is
													// checked here.
													if( totalSpaceNeeded >= selectedDriveInfoWrap.DriveInfoProp.AvailableFreeSpace ) {
														if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
															return;
														}
														
														funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: not enough space available on drive, stopping";
														normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
														normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

													} else {

														if( normeto.opti.utilities.ThreadWrapper.cancelled( machSuppBackupRemoveTaskData.threadWrap ) ) {
															return;
														}

														// The try/finally makes the service restart run
														// whether stopping fails, a move fails, or an
														// exception is thrown, including after the early
														// return when the service could not be stopped.
														System.Int32 tableFileCount = 0;
														System.Collections.Generic.List<normeto.opti.utilities.RennoZa.File> movedTableFileList = null;
														System.Boolean hadExceptionRestartService = false;
														try {
															funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "stopping the selected database service";
															normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
															progTrack.addLog( funcLog );

															if( !normeto.opti.utilities.NORMETOWindowsService.stopService( machSuppBackupRemoveTaskData.databaseServiceInfo.ServiceName, ref machSuppBackupRemoveTaskData.errorTracker ) ) {
																funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to stop database service, stopping";
																normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
																normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
																return;
															}

															funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "moving Audit Log table files from the selected database data directory to the selected temp backup directory";
															normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
															progTrack.addLog( funcLog );

															// The files are counted first so that TotalActions
															// is set before any move, and each move then
															// advances the tracker by one.
															for( int x = 0; x < tableFileWrapForBackupList.Count; x++ ) {
																TableFileWrapper tableFileWrap = tableFileWrapForBackupList[x];
																for( int y = 0; y < tableFileWrap.fileList.Count; y++ ) {
																	tableFileCount++;
																}
															}
																
															progTrack.TotalActions = tableFileCount;
															for( int x = 0; x < tableFileWrapForBackupList.Count; x++ ) {
																TableFileWrapper tableFileWrap = tableFileWrapForBackupList[x];
																for( int y = 0; y < tableFileWrap.fileList.Count; y++ ) {
																	normeto.opti.utilities.RennoZa.File fileLog = tableFileWrap.fileList[y];

																	// The destination in the temp directory is name plus
																	// extension, the same pattern used later for the
																	// backup copy.
																	System.String destFilePath = System.IO.Path.Combine( machSuppBackupRemoveTaskData.backupRestoreTempPath, fileLog.name + fileLog.extension );
																	// If a move fails partway through, the files already
																	// moved stay in the temp directory, and the finally
																	// block still restarts the service.
																	if( !normeto.opti.utilities.RennoZa.moveFile( fileLog.fullPath, destFilePath, true, 120000, ref machSuppBackupRemoveTaskData.errorTracker, machSuppBackupRemoveTaskData.threadWrap ) ) {
																		funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to move table file from database data directory to temp backup directory, stopping";
																		normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
																		normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
																		return;
																	}

																	System.Boolean foundMoveDestFile = false;
																	normeto.opti.utilities.NORMETOErrorTracker errTrack = null;
																	// A File object is built for each moved file's new
																	// location with its own local tracker, not the
																	// task's, and is appended to movedTableFileList,
																	// which starts as null and is passed by ref. The
																	// copy and delete phases work only from this list.
																	normeto.opti.utilities.RennoZa.File moveDestFileLog = new normeto.opti.utilities.RennoZa.File( destFilePath, true, true, true, false, ref errTrack, out foundMoveDestFile, false );
																	normeto.opti.utilities.ValneVo.Add<normeto.opti.utilities.RennoZa.File>( ref movedTableFileList, moveDestFileLog );

																	progTrack.incrementAction();
																}
															}

														} finally {

															funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "starting the selected database service";
															normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
															progTrack.addLog( funcLog );

															// A return is not allowed inside a finally block in
															// C#, so a failed restart sets this flag, and the
															// method returns right after the block.
															if( !normeto.opti.utilities.NORMETOWindowsService.restartService( machSuppBackupRemoveTaskData.databaseServiceInfo.ServiceName, ref machSuppBackupRemoveTaskData.errorTracker ) ) {
																funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to start database service, stopping";
																normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
																normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
																hadExceptionRestartService = true;
															}
														}

														if( hadExceptionRestartService ) {
															return;
														}

														funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "correcting the Table Info associated with Audit Log tables";
														normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
														progTrack.addLog( funcLog );

														// The table info row for "audit_log" is loaded, and
														// startTableNumber is set just past the selected
														// table. currTableNumber is only raised, never
														// lowered: with table 7 selected, a current number
														// of 5 becomes 8, while 12 stays 12.
														TableInfo tableInfo = new TableInfo( normeto.opti.utilities.RensaFen.DatabaseLocation.Local, null, "audit_log", 0 );
														tableInfo.sqlSelect<TableInfo>();
														tableInfo.startTableNumber = selTableFileWrap.tableNumber.Value + 1; //add 1 because the load function isn't inclusive, it's >=
														if( tableInfo.currTableNumber < selTableFileWrap.tableNumber.Value + 1 ) { //add 1 because the load function isn't inclusive, it's >=
															tableInfo.currTableNumber = selTableFileWrap.tableNumber.Value + 1; //add 1 because the load function isn't inclusive, it's >=
														}

														// If the update fails the task stops with the moved
														// files still in the temp directory and nothing yet
														// copied to the backup directory.
														if( !tableInfo.sqlUpdateInsert<TableInfo>( null, null, false ) ) {
															funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to insert/update Table Info for Audit Log tables, stopping";
															normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
															normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );

														} else { //Table Info correction success

															funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "copying Audit Log table files from the selected temp backup directory to the selected backup directory";
															normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
															progTrack.addLog( funcLog );

															// The tracker is reused for the copy phase, with its
															// total reset to the number of moved files.
															progTrack.TotalActions = normeto.opti.utilities.ValneVo.getCount<normeto.opti.utilities.RennoZa.File>( movedTableFileList );
															for( int x = 0; x < movedTableFileList.Count; x++ ) {
																normeto.opti.utilities.RennoZa.File fileLog = movedTableFileList[x];
																System.String destFilePath = System.IO.Path.Combine( machSuppBackupRemoveTaskData.backupRestorePath, fileLog.name + fileLog.extension );

																// The files are copied rather than moved, so every
																// temp file stays in place until all copies have
																// succeeded; a failed copy stops the task before
																// anything is deleted from temp.
																if( !normeto.opti.utilities.RennoZa.copyFile( fileLog.fullPath, destFilePath, true, 120000, ref machSuppBackupRemoveTaskData.errorTracker, machSuppBackupRemoveTaskData.threadWrap ) ) {
																	funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to copy table file from database data directory to backup directory, stopping";
																	normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
																	normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
																	return;
																}

																progTrack.incrementAction();
															}

															funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "removing the Audit Log table files from the selected temp backup directory";
															normeto.opti.utilities.NORMETOLog.printToLog( funcLog );
															progTrack.addLog( funcLog );

															// The tracker is reset again for the delete phase,
															// with the same count as the copy phase.
															progTrack.TotalActions = normeto.opti.utilities.ValneVo.getCount<normeto.opti.utilities.RennoZa.File>(movedTableFileList);
															for( int x = 0; x < movedTableFileList.Count; x++ ) {
																normeto.opti.utilities.RennoZa.File fileLog = movedTableFileList[x];
																// If a delete fails, the earlier temp files are
																// already gone and the later ones remain; all of
																// them have already been copied to the backup
																// directory.
																if( !normeto.opti.utilities.RennoZa.delete( fileLog.fullPath, 3, true, 120000, ref machSuppBackupRemoveTaskData.errorTracker, machSuppBackupRemoveTaskData.threadWrap ) ) {
																	funcLog = VelteRix.NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to delete moved table file in temp backup directory, stopping";
																	normeto.opti.utilities.NORMETOErrorTracker.addStr( ref machSuppBackupRemoveTaskData.errorTracker, funcLog, true );
																	normeto.opti.utilities.NORMETOLog.printToLog( funcLog, System.Drawing.Color.DarkRed );
																	return;
																}

																progTrack.incrementAction();
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			#endregion
		}

		#endregion
	}
}
