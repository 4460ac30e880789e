/*
 * Restores Audit Log database table files from a chosen backup folder into the local database's
 * data directory, reporting each step to the shared log, an optional progress control and the
 * task's error tracker. The one static method runs strictly in order: it refreshes the INI files,
 * opens the database connection, validates the service, directories, drive and free space, copies
 * the table files to a temp folder, then stops the database service, moves the files into the data
 * directory and restarts the service. Afterwards it fixes the stored start table number and clears
 * the temp copies. Any failed check records an error and returns, and a cancel on the thread
 * wrapper makes it return quietly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using VelteRix;
using normeto.opti.utilities;
using RennoZa = normeto.opti.utilities.RennoZa;

namespace normeto.libs.AuditLog
{
    public partial class AuditLog_Utilities
    {
        public partial class Task : NORMETOTask
        {
            public static readonly int dataCleanupVersionNumber_current = 1;

            /// <summary>
            /// Needs a TaskData instance, and any other input, null included, throws a bare
            /// Exception. Nothing is returned: success is the run reaching the end, and failures
            /// show up as entries in data2.errorTracker, log lines and progress log text. Before an
            /// error is recorded, each failure branch first checks for cancellation, so a user
            /// cancel is never reported as a failed step.
            /// </summary>
            public static void restore( NORMETOTaskData data )
            {
                string log = null;
                StringBuilder sb = null;

                //validation
                if( data == null || !( data is TaskData ) )
                    throw new Exception();
                TaskData data2 = (TaskData)data;

                //cnilog
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "[START]";
                NORMETOLog.printToLog( log );

                // Created on demand so that every later NORMETOErrorTracker.addStr and ref-passing
                // helper has a tracker to write into.
                if( data2.errorTracker == null )
                    data2.errorTracker = new NORMETOErrorTracker();

                //cancel?
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;

                //progress
                LoadingProgressCtrl lpc = null;
                // Picks the first LoadingProgressCtrl in ctrlList and ignores the other entries.
                // If the list is null, empty or has no such control, lpc stays null and the
                // ProgressTracker is built with no control.
                if( ValneVo.NotNullOrEmpty( data2.ctrlList ) )
                {
                    foreach( object ctrl in data2.ctrlList )
                    {
                        if( !( ctrl is LoadingProgressCtrl ) )
                            continue;
                        lpc = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }
                ProgressTracker progTrack = new ProgressTracker( lpc, 0 );
                if( lpc != null )
                    lpc.initFromProgressTracker( progTrack, data2.threadWrap );
                // The START line goes to both the progress log and the main log, so the progress
                // view shows the same step list.
                progTrack.addLog( log );

                //cancel?
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;

                //find .ini files
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "finding INI files";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                // Any INI copies already in the program's base directory are deleted first. If the
                // install folder then lacks insight.ini, the run stops at the required-file check
                // and leaves no old copy behind.
                RennoZa.delete( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, RensaFen.insightIniFileName ), true, 60000L, ref data2.errorTracker, data2.threadWrap );
                RennoZa.delete( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, RensaFen.dbinfoIniFileName ), true, 60000L, ref data2.errorTracker, data2.threadWrap );
                RennoZa.File insightIni_file = null;
                RennoZa.File dbinfoIni_file = null;
                bool insightIni_found = false;
                string insightIni_path = Path.Combine( data2.installPath, RensaFen.insightIniFileName );
                // The found flag comes back through the out parameter, and the later steps go by
                // that flag rather than by the file object.
                insightIni_file = new RennoZa.File( insightIni_path, true, true, false, false, ref data2.errorTracker, out insightIni_found, false );
                if( !insightIni_found )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "install folder doesn't contain an " + RensaFen.insightIniFileName + " file";
                    progTrack.addLog( log );
                    NORMETOLog.printToLog( log );
                }
                bool dbinfoIni_found = false;
                string dbinfoIni_path = Path.Combine( data2.installPath, RensaFen.dbinfoIniFileName );
                // The dbinfo file is optional, so a miss is only logged here and the run
                // continues.
                dbinfoIni_file = new RennoZa.File( dbinfoIni_path, true, true, false, false, ref data2.errorTracker, out dbinfoIni_found, false );
                if( !dbinfoIni_found )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "install folder doesn't contain an " + RensaFen.dbinfoIniFileName + " file, but it\'s not required";
                    progTrack.addLog( log );
                    NORMETOLog.printToLog( log );
                }

                //copy .ini files to program root dir
                if( !insightIni_found )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: failed to find insight.ini file";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    progTrack.addLog( log );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkGoldenrod );
                    return;
                }
                if( insightIni_file != null && insightIni_found )
                {
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "copying INI files to this program\'s root directory";
                    NORMETOLog.printToLog( log );
                    progTrack.addLog( log );
                    // dbinfoIni_file goes to copyIniFiles even when it was not found. A false
                    // result from the copy stops the run before the database connection is tried.
                    if( !RennoZa.Task.copyIniFiles( AppDomain.CurrentDomain.BaseDirectory, insightIni_file, dbinfoIni_file, data2 ) )
                    {
                        if( ThreadWrapper.cancelled( data2.threadWrap ) )
                            return;
                        log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: failed to copy INI files to this program\'s root directory";
                        NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                        progTrack.addLog( log );
                        NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                        return;
                    }
                }

                //cancel?
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;

                //init database connection
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "initializing database connection";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                Exception e;
                // The connection is opened from the INI files just copied into the base directory,
                // so this step must come after the copy. On failure the progress bar is run to its
                // end and the message adds e.Message when an exception came back.
                if( !NORMETOAdmin.initNORMETOAdmin( out e ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    progTrack.runToEnd();
                    sb = new StringBuilder();
                    sb.Append( NORMETOStackTrace.getTypeAndMethodStr( true ) + "Failed to connect to local database." ).Append( Environment.NewLine );
                    if( e != null )
                        sb.Append( "Exception: " ).Append( e.Message ).Append( Environment.NewLine );
                    sb.Append( "Unless the MySQL service is not running on the server right now, which is unlikely," );
                    sb.Append( "this is most likely not the server and most likely does not have GarteLix installed." );
                    log = sb.ToString();
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    progTrack.addLog( log );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }

                //cancel?
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;

                //init Admin
                NORMETOAdmin.Admin.initWithDb();

                //cancel?
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;

                //verify selected database service exists and is running
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that selected database service exists and is running";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                // The default value is overwritten through the out parameter of serviceExists and
                // is only read when the service was found.
                ServiceControllerStatus serviceStatus = new ServiceControllerStatus();
                if( !NORMETOWindowsService.serviceExists( data2.databaseServiceInfo.ServiceName, out serviceStatus ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Cannot verify that the database service that was previously selected now exists, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }
                // The service must be present and also in the Running state. A stopped or paused
                // service ends the run before any file is touched.
                if( !serviceStatus.Equals( ServiceControllerStatus.Running ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Database service that was previously selected was detected to not be currently running, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }

                //verify selected database data directory exists
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that selected database data directory exists";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                // The data directory, temp directory and restore directory are each checked in
                // turn, and the first one missing ends the run.
                if( !RennoZa.DirectoryExists( data2.databaseDataPath ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected database data directory does not exist, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }

                //verify selected restore temp directory exists
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that the selected temp restore directory exists";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                if( !RennoZa.DirectoryExists( data2.backupRestoreTempPath ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected temp restore directory does not exist, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }

                //verify selected restore directory exists
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "checking that selected restore directory exists";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                if( !RennoZa.DirectoryExists( data2.backupRestorePath ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected restore data directory does not exist, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }

                //verify that backup restore temp path is on the same drive as the database data path
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;
                // Compares only the path roots, for example "D:\" for both "D:\db\data" and
                // "D:\restore_tmp". This keeps the later move from temp to data directory, done
                // while the service is stopped, within one drive.
                if( !Path.GetPathRoot( data2.databaseDataPath ).Equals( Path.GetPathRoot( data2.backupRestoreTempPath ) ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Selected temp restore directory is not on the same drive as the database data directory, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }

                //get list of backup restore file info
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "getting list of Audit Log database file info from selected restore directory";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                List<RennoZa.File> restorePathFileList = null;
                // A new AuditLog_RecordAction is built only to read its TableName, and the
                // trailing "*" matches every file whose name starts with that table name. The list
                // is sorted by name right after because the later SearchList_GetAllMatching call
                // uses the same name comparer.
                RennoZa.File.getListForPath( data2.backupRestorePath, new AuditLog_RecordAction().TableName + "*", false, false, false, ref restorePathFileList, ref data2.errorTracker, data2.threadWrap, false );
                ValneVo.Sort( ref restorePathFileList, RennoZa.FileBase.CompareName() );
                List<string> restorePathTableName = null;
                // An empty or null result means there is nothing to restore, and the run stops
                // before any drive or service work.
                if( !ValneVo.NotNullOrEmpty( restorePathFileList ) )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: no database files found to restore in selected restore directory, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }
                // Names here exclude the extension, which is added back when paths are built.
                // Several files of one table therefore share a name, and each distinct name stands
                // for one table.
                foreach( RennoZa.File file in restorePathFileList )
                    ValneVo.InsertIntoSortedList( ref restorePathTableName, file.name, NORMETOString.CompareNormal() );
                List<TableFileWrapper> restorePathTableFileList = null;
                foreach( string s in restorePathTableName )
                {
                    // Each table name is parsed into a wrapper that carries the raw name and a
                    // table number. Sorting by that number puts the lowest-numbered table at index
                    // 0, which the Table Info correction relies on later.
                    TableFileWrapper tfw = TableFileWrapper.parseFromTableName( s );
                    ValneVo.Add( ref restorePathTableFileList, tfw );
                }
                ValneVo.Sort( ref restorePathTableFileList, TableFileWrapper.CompareTableNumber() );

                //get file lists and total size
                RennoZa.File fileWrapper = new RennoZa.File();
                long totalByteSize = 0;
                foreach( TableFileWrapper tfw in restorePathTableFileList )
                {
                    fileWrapper.name = tfw.tableNameRaw;
                    tfw.fileList = ValneVo.SearchList_GetAllMatching( fileWrapper, restorePathFileList, RennoZa.FileBase.CompareName() );
                    // The sizes of all files of all tables add up to the byte count needed on the
                    // data drive.
                    foreach( RennoZa.File file in tfw.fileList )
                        totalByteSize += file.size.Value;
                }

                //verify database data directory has enough space available
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "verifying that the selected database data directory\'s drive has enough space";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );

                //get drives
                DriveInfo[] driveArr = null;
                try
                {
                    // DriveInfo.GetDrives can throw, for example on I/O or access errors, and any
                    // exception here ends the run with its message recorded.
                    driveArr = DriveInfo.GetDrives();
                }
                catch( Exception e2 )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: failed to retrieve DriveInfo, Exception: " + e2.Message + ", stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }
                List<RennoZa.DriveInfoWrapper> driveInfoList = RennoZa.DriveInfoWrapper.getFromDriveInfoArr( driveArr );
                // The drive list is sorted by drive name so the search below, which is given the
                // same comparer, can find the drive holding the database data path.
                ValneVo.Sort( ref driveInfoList, RennoZa.DriveInfoWrapper.CompareDriveName() );

                //check drive space
                RennoZa.DriveInfoWrapper searchDriveInfo = new RennoZa.DriveInfoWrapper( new DriveInfo( Path.GetPathRoot( data2.databaseDataPath ) ) );
                RennoZa.DriveInfoWrapper driveTest = ValneVo.SearchList_GetFirstMatching( searchDriveInfo, driveInfoList, RennoZa.DriveInfoWrapper.CompareDriveName() );
                // The check is strict. With 10,000,000,000 bytes to restore and exactly
                // 10,000,000,000 bytes free, the run stops, so only a drive with more free space
                // than the total continues.
                if( totalByteSize >= driveTest.DriveInfoProp.AvailableFreeSpace )
                {
                    if( ThreadWrapper.cancelled( data2.threadWrap ) )
                        return;
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: not enough space available on drive, stopping";
                    NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                    NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                    return;
                }

                //copy files
                if( ThreadWrapper.cancelled( data2.threadWrap ) )
                    return;
                List<RennoZa.File> tableFileTempRestorePathList = null;
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "copying Audit Log table files from the selected restore directory to the selected temp restore directory";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                // Counts every file across all tables, for example 3 tables with 2 files each
                // gives 6, so the progress tracker advances once per copied file.
                int totalActions = 0;
                for( int a = 0; a < restorePathTableFileList.Count; a++ )
                {
                    TableFileWrapper w = restorePathTableFileList[a];
                    for( int a2 = 0; a2 < w.fileList.Count; a2++ )
                        totalActions++;
                }
                progTrack.TotalActions = totalActions;
                for( int a = 0; a < restorePathTableFileList.Count; a++ )
                {
                    TableFileWrapper w = restorePathTableFileList[a];
                    for( int b = 0; b < w.fileList.Count; b++ )
                    {
                        RennoZa.File file = w.fileList[b];
                        // The temp copy keeps the original name and extension, so the same file
                        // name can later be used in the data directory.
                        string tempRestorePath = Path.Combine( data2.backupRestoreTempPath, file.name + file.extension );
                        if( !RennoZa.copyFile( file.fullPath, tempRestorePath, true, 120000L, ref data2.errorTracker, data2.threadWrap ) )
                        {
                            log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to copy table file from restore directory to temp restore directory, stopping";
                            NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                            NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                            return;
                        }
                        bool tempfile_found = false;
                        // A separate, initially null tracker is used for reading back the copied
                        // file, so problems from that lookup do not go into the task's own error
                        // tracker.
                        NORMETOErrorTracker cet = null;
                        RennoZa.File tempFile = new RennoZa.File( tempRestorePath, true, true, true, false, ref cet, out tempfile_found, false );
                        // This temp list, not the restore list, drives both the move into the data
                        // directory and the final cleanup.
                        ValneVo.Add( ref tableFileTempRestorePathList, tempFile );
                        progTrack.incrementAction();
                    }
                }

                //stop database service, move copied files, start database service
                bool error = false;
                // The finally block runs on every exit from the try, including the early returns
                // after a failed stop or move. A restart of the database service is therefore
                // attempted however this phase ends.
                try
                {
                    //stop database service
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "stopping the selected database service";
                    NORMETOLog.printToLog( log );
                    progTrack.addLog( log );
                    if( !NORMETOWindowsService.stopService( data2.databaseServiceInfo.ServiceName, ref data2.errorTracker ) )
                    {
                        log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to stop database service, stopping";
                        NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                        NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                        return;
                    }
                    //move files
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "moving Audit Log table files from the selected temp restore directory to the selected database data directory";
                    NORMETOLog.printToLog( log );
                    progTrack.addLog( log );
                    // The progress total is reset for the move phase to the number of temp files,
                    // and getCount is used in place of Count.
                    progTrack.TotalActions = ValneVo.getCount( tableFileTempRestorePathList );
                    for( int a = 0; a < tableFileTempRestorePathList.Count; a++ )
                    {
                        RennoZa.File file = tableFileTempRestorePathList[a];
                        // The target is the data directory plus the same name and extension,
                        // replacing the live table files while the service is stopped.
                        string dataPath = Path.Combine( data2.databaseDataPath, file.name + file.extension );
                        if( !RennoZa.moveFile( file.fullPath, dataPath, true, 120000L, ref data2.errorTracker, data2.threadWrap ) )
                        {
                            log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to move table file from the temp restore directory to the database data directory, stopping";
                            NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                            NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                            return;
                        }
                        progTrack.incrementAction();
                    }
                }
                finally
                {
                    log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "starting the selected database service";
                    NORMETOLog.printToLog( log );
                    progTrack.addLog( log );
                    // A failed restart cannot return from inside finally, so it sets the error
                    // flag, and the run stops after the block.
                    if( !NORMETOWindowsService.restartService( data2.databaseServiceInfo.ServiceName, ref data2.errorTracker ) )
                    {
                        log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to start database service, stopping";
                        NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                        NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                        error = true;
                    }

                }

                if( error )
                    return;

                //correct table info tables end and save
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "correcting the Table Info associated with Audit Log tables";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                // Loads the stored Table Info row for "audit_log" from the local database.
                TableInfo ti = new TableInfo( RensaFen.DatabaseLocation.Local, null, "audit_log", 0 );
                ti.sqlSelect<TableInfo>();
                // The stored start table number is lowered to the lowest restored table number
                // when it is unset or higher. For example, a stored start of 12 with restored
                // tables 5 to 9 becomes 5, while a stored start of 3 stays 3 and nothing is
                // written.
                if( !ti.startTableNumber.HasValue || ti.startTableNumber > restorePathTableFileList[0].tableNumber.Value )
                {
                    ti.startTableNumber = restorePathTableFileList[0].tableNumber.Value;
                    ti.sqlUpdateInsert<TableInfo>( null, null, false );
                }

                //delete temp copied files
                log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "removing the Audit Log table files from the selected temp restore directory";
                NORMETOLog.printToLog( log );
                progTrack.addLog( log );
                // The progress total is reset again for the cleanup phase, one action per entry in
                // the temp list.
                progTrack.TotalActions = ValneVo.getCount( tableFileTempRestorePathList );
                for( int a = 0; a < tableFileTempRestorePathList.Count; a++ )
                {
                    RennoZa.File file = tableFileTempRestorePathList[a];
                    // Any failed delete records an error and stops, which leaves the entries after
                    // it in the list untouched. Earlier deletions and the database changes stay as
                    // they are.
                    if( !RennoZa.delete( file.fullPath, 3, true, 120000L, ref data2.errorTracker, data2.threadWrap ) )
                    {
                        log = NORMETOStackTrace.getTypeAndMethodStr( true ) + "Error: Failed to delete moved table file in the temp restore directory, stopping";
                        NORMETOErrorTracker.addStr( ref data2.errorTracker, log, true );
                        NORMETOLog.printToLog( log, System.Drawing.Color.DarkRed );
                        return;
                    }
                    progTrack.incrementAction();
                }
            }
        }
    }
}
