/*
 * Manages the application's two Jet database links through one shared instance: a reference
 * database and a project file that is first decompressed to a working copy. Setting a path drives
 * the work: setTheRS1Path and setTheRETPath store the path, open or close the matching nested
 * DBConnection and, for project files, delete the old working copy and record the source file's
 * last write time. The getRS1DataSet and getRETDataSet methods connect lazily, then either run the
 * DataManager batch or fill one named table, always returning the connection's single cached
 * DataSet. Static helpers compact or create database files through DAO and show failures in a
 * message box.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using ProjectForm.Model.Data;
using ProjectForm.Model.Tools;

namespace ProjectForm.Model.Database
{
	public class DBManager
	{		
		// Constants.
		public const string STR_OPEN_DIALOG_DIRECTLY = "Open Now";

		/* Private Constants */

		// Default values that the path of DB of RS1 and RET file can have.
		private const string STR_DEFAULT_RS1_PATH = "C:\\Program Files\\RETScreen\\RETScreen4\\Program";
		/// <summary>
		/// Empty, so a new instance starts with no project file and the first setTheRETPath call
		/// takes its first-load branch.
		/// </summary>
		private const string STR_DEFAULT_RET_PATH = "";
	
		// Default language
		private const string STR_DEFAULT_LANGUAGE = "English";
		
		// Default Tutorial Manual
		private const string STR_DEFAULT_MANUAL_LANGUAGE = "English";
		
		// OleDbStrings.
		private const string STR_DB_NAME = "RETScreen4.RS1";
		/// <summary>
		/// Shared by both databases; DBConnection.connect joins it with the data source and one of
		/// the password fragments below.
		/// </summary>
		private const string STR_DB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0";
		private const string STR_RS1_DB_PASSWORD = "Jet OLEDB:Database Password=<RS1_DB_PASSWORD>";
		/// <summary>
		/// Project files are opened with this fragment first and, if that throws, with the
		/// reference database fragment as the alternate.
		/// </summary>
		private const string STR_RET_DB_PASSWORD = "Jet OLEDB:Database Password=<RET_DB_PASSWORD>";
		
		/* Private variabless */
		
		// The 2 database connections used by the application.
		private DBConnection theRS1Connection;
		/// <summary>
		/// Null until a project file connects, and set back to null whenever the project path is
		/// cleared or replaced, so null means no open project.
		/// </summary>
		private DBConnection theRETConnection;
		
		// Path of RS1 and RET files.
		private string theOriginalRETPath = "";
		/// <summary>
		/// Path of the decompressed working copy that the connection really opens; it is deleted
		/// when the project is cleared or replaced.
		/// </summary>
		private string theDecompressedRETPath = "";
		private string theOriginalRS1Path = "";
		
		// Determines if this application is about to die.
		private bool isAboutToDieAndClickedOnOk = false;
		
		private string theLanguage = "";
		/// <summary>
		/// Sole instance, created by the first getInstance call; the constructor is private.
		/// </summary>
		private static DBManager theDBManager = null;
		/// <summary>
		/// Last write time of the original project file, taken when setTheRETPath ends with a
		/// non-empty path.
		/// </summary>
		private DateTime theLastRETWriteTime;
		
		/* Constructors/Destructors */
		
		private DBManager()
		{
			// The field initializers have just set these to empty, so the defaults are always
			// applied here.
			if( this.theOriginalRETPath.Equals("") ) {
				theOriginalRETPath = STR_DEFAULT_RET_PATH;
			}
			if( theOriginalRS1Path.Equals("") ) {
				theOriginalRS1Path = STR_DEFAULT_RS1_PATH;
			}
			if( theLanguage.Equals("") ) {
				theLanguage = DBManager.STR_DEFAULT_LANGUAGE;
			}
		}

		/// <summary>
		/// Clearing both paths disconnects both connections and deletes the working copy unless
		/// youHaveClickedOnOK was called.
		/// </summary>
		~DBManager()
		{
			setTheRETPath("");
			setTheRS1Path("");
		}

		/* Public Methods */
		// Instance (Singleton).
		public static DBManager getInstance() 
		{
			if( theDBManager == null ) {
				theDBManager = new DBManager();
			}
			return theDBManager;
		}
		
		/// <summary>
		/// Writes a compacted copy of cnxPath to tmpPath through the DAO engine, with
		/// passwordString as the connect argument; errors are shown in a message box and not
		/// rethrown, so callers get no failure signal.
		/// </summary>
		public static void CompactDB(string cnxPath, string tmpPath, string passwordString)
		{
			try
			{
				DAO.DBEngine oDbEng = new DAO.DBEngine();
				oDbEng.CompactDatabase(cnxPath, tmpPath, null, null, passwordString);
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}
		/// <summary>
		/// Creates the file with connect as the DAO locale argument, sets a password only when one
		/// is given (replacing an empty old password), then closes the file; errors are shown and
		/// not rethrown.
		/// </summary>
		public static void CreateEmptyDatabaseFile(string filepath, string connect, string password)
		{
			try
			{
				DAO.DBEngine oDbEng = new DAO.DBEngine();
				DAO.Database newFile = oDbEng.Workspaces[0].CreateDatabase(filepath, connect,null);
				if (password.Length>0)
					newFile.NewPassword("",password);
				newFile.Close();
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}
		// Executes a connection with the given path and password on the RS1 file.
		private static bool isConnectCanceled = false;
		/// <summary>
		/// Builds a connection only when none exists, so a connection that failed stays in place
		/// and later calls do not retry; an exception from connect shows a stop message.
		/// </summary>
		private void connectRS1()
		{
			if( theRS1Connection == null ) {
				theRS1Connection = new DBConnection(theOriginalRS1Path, STR_RS1_DB_PASSWORD, theLanguage);
				try {
					if( theRS1Connection.connect() ) {
						// If we're connected, we've got to save the changes, 
						// and update the RS1 path if it has changed.
						if( !theRS1Connection.getTheDBPath().Equals( theOriginalRS1Path ) ) {
							theOriginalRS1Path = theRS1Connection.getTheDBPath();
						}
					}
				}
				catch(Exception e) {
					MessageBox.Show(  "Can't connect to RS1, try again. If the problem persist, please contact RETScreen team." ,
						"RETScreen" , MessageBoxButtons.OK , MessageBoxIcon.Stop );
				}
			}
			
		}
		
		// Returns true if connected, false otherwise.
		// If false, the connection to RET file has failed because of wrong
		// format of RET or because the user has clicked on cancel button of
		// the file choice.
		private bool connectRET()
		{
			// Connects only when a working copy path is known and no connection exists yet;
			// otherwise the existing connection's state is reported.
			if( !theDecompressedRETPath.Equals("") && theRETConnection == null ) {
				theRETConnection = new DBConnection(theDecompressedRETPath, STR_RET_DB_PASSWORD, STR_RS1_DB_PASSWORD, theLanguage);
				
				if( theRETConnection.connect() ) {
					// The user had cliked on Open ... , but had chosen a RET file
					// within the RET zip file. So it didn't fail . Except that
					// the DecompressedPath isn't the right one
					if( !theRETConnection.getTheDBPath().Equals(theDecompressedRETPath) ) {
						theDecompressedRETPath = theRETConnection.getTheDBPath();
					}
				}
			}
			
			// If connected we're sure that the userChoiceOfRET file has succeded			
			return theRETConnection.isConnected();
		}
		
		/// <summary>
		/// Connects if needed and runs the DataManager batch unless that batch is already
		/// executing; the batch fills the shared cache that is returned.
		/// </summary>
		public DataSet getRS1DataSet()
		{
			connectRS1();
			if( theRS1Connection.isConnected() && !DataManager.getInstance().getExecutingRS1Query() ) {
				DataManager.getInstance().executeBatchOfRS1Query();
			}
			return theRS1Connection.getTheCache();
		}
		
		/// <summary>
		/// Fills or adds sTableName in the reference connection's cache and returns that whole
		/// cache, not a new DataSet.
		/// </summary>
		public DataSet getRS1DataSet(string sSQL, string sTableName)
		{
			connectRS1();
			return theRS1Connection.launchQuery( sSQL, sTableName);
		}
		
		public DataSet getRETDataSet()
		{
			connectRET();
			if( theRETConnection.isConnected() && !DataManager.getInstance().getExecutingRETQuery() ) {
				DataManager.getInstance().executeBatchOfRETQuery();
			}
			return theRETConnection.getTheCache();
		}
		
		public DataSet getRETDataSet( string sSQL, string sTableName )
		{
			DataSet theDataSet = null;
			
			connectRET();
			theDataSet = theRETConnection.launchQuery( sSQL , sTableName );
			theRETConnection.update(sTableName);
			return theDataSet;
		}
		
		/// <summary>
		/// Flag read by setTheRETPath: while it is set, clearing the project leaves the working
		/// copy on disk.
		/// </summary>
		public void youHaveClickedOnOK()
		{
			this.isAboutToDieAndClickedOnOk = true;
		}
		
		/// <summary>
		/// Resets the flag so a later clear deletes the working copy again.
		/// </summary>
		public void youAbortedTheOKClick()
		{
			this.isAboutToDieAndClickedOnOk = false;
		}

		/// <summary>
		/// A non-empty path is stored, but connectRS1 opens it only if no connection exists yet; an
		/// empty path disconnects and drops the connection so the next use reconnects.
		/// </summary>
		public void setTheRS1Path(string strNewPath)
		{
			if( !strNewPath.Equals("") ) {
				
				this.theOriginalRS1Path = strNewPath;
				connectRS1();
			}
			else {	// If I want to setTheRS1Path to "", i.e. to empty the path.
				this.theOriginalRS1Path = "";
				if( theRS1Connection != null && theRS1Connection.isConnected() ) {
					theRS1Connection.disconnect();
				}
				theRS1Connection = null;
			}
		}
		
		public string getTheRS1Path()
		{
			return theOriginalRS1Path;
		}
		
		// Return true if connected, false otherwise.
		// If false, the connection to RET file has failed because of wrong
		// format of RET or because the user has clicked on cancel button of
		// the file choice.
		public bool setTheRETPath(string sNewPath)
		{
			// Clearing branch, taken for an empty path or one that is neither an existing file nor
			// the dialog sentinel: it closes the connection, deletes the working copy and empties
			// both paths.
			if( sNewPath.Equals("") || ( !File.Exists(sNewPath) && !sNewPath.Equals(STR_OPEN_DIALOG_DIRECTLY) ) ) {
				if( theRETConnection != null && theRETConnection.isConnected() ) {
					theRETConnection.disconnect();
				}

				theRETConnection = null;
				
				// Because it's our app that created it . 
				bool isDeleteDone = false;
				// Up to six delete attempts (0 to 5); a missing file or the OK flag ends the loop
				// at once, and a thrown delete leaves isDeleteDone false for another pass.
				for( int currentAttempt = 0 ; !isDeleteDone && currentAttempt <= 5 ; ++currentAttempt ) {
					try {
						if( File.Exists( theDecompressedRETPath ) && !isAboutToDieAndClickedOnOk ){
							File.Delete( theDecompressedRETPath );
							isDeleteDone = true;
						}
						else {
							isDeleteDone = true;
						}
					}
					catch(Exception e) {
						isDeleteDone = false;
					}
				}

				theDecompressedRETPath = "";
				theOriginalRETPath = "";
			}
			else {
				// Because this function my be called at the start
				// of the execution of KeyFigures screen, backgroundRET must 
				// be empty, by initialisation. So it'll skip in this case
				if( theOriginalRETPath.Equals("") && sNewPath.Equals(STR_OPEN_DIALOG_DIRECTLY) == false ) {
					if( File.Exists( sNewPath ) ) {
						// A connection kept after a cancelled file choice is closed, so connectRET
						// opens the new file instead of reporting the old connection.
						if( theRETConnection != null ) {
							theRETConnection.disconnect();
							theRETConnection = null;
						}
						this.theOriginalRETPath = sNewPath;

						//Decompress .ret
						theDecompressedRETPath = FileTool.decompressRETfile(sNewPath);
														
						// Connects only when decompression produced a file; otherwise the paths
						// stay set with no connection and the method returns false.
						if( File.Exists(theDecompressedRETPath) ) {
							connectRET();
						}
						
					} else {
						this.theOriginalRETPath = "";
						theDecompressedRETPath = "";
					}
				}
				else {
					// If backgroundRET isn't empty, it means that the RET file
					// may be loaded in the current session
					if( sNewPath.Equals(STR_OPEN_DIALOG_DIRECTLY) == false ) {
						// Replacing a loaded project: the old connection is closed and its working
						// copy deleted before the new file is decompressed, so one working copy
						// exists at a time.
						if( File.Exists( sNewPath ) ) {
							if( theRETConnection != null && theRETConnection.isConnected() ) {
								theRETConnection.disconnect();
							}
							theRETConnection = null;
							
							// Because it's our app that created it . 
							// A copy still locked after the disconnect is left behind rather than
							// stopping the new project.
							try {
								if( File.Exists( this.theDecompressedRETPath ) ) {
									File.Delete( this.theDecompressedRETPath );
								}
							}
							catch( IOException ) {
							}
							
							this.theOriginalRETPath = sNewPath;
	
							//Decompress .ret
							theDecompressedRETPath = FileTool.decompressRETfile(sNewPath);
							
							if( File.Exists(theDecompressedRETPath) ) {
								connectRET();
							}
						}
					} 
					else { // sNewPath.Equals(STR_OPEN_DIALOG_DIRECTLY)
						// The chooser starts from the current project path and its result replaces
						// the stored path; an empty, missing or non-.ret choice (checked
						// case-insensitively) empties the path but leaves any earlier connection
						// and working copy as they were.
						this.theOriginalRETPath = FileTool.askForFilePath(FileTool.RET_FILE_FILTER, this.theOriginalRETPath );
						if( !theOriginalRETPath.Equals("")
							&& File.Exists(theOriginalRETPath) 
							&& theOriginalRETPath.ToLower().EndsWith(".ret") ) {
							
								//Decompress .ret
								this.theDecompressedRETPath = FileTool.decompressRETfile(this.theOriginalRETPath);
								
								if( File.Exists(theDecompressedRETPath) ) {

									// If theRETConnection exists, it means that another one (but the
									// same user Choice) opened the connection, so we've
									// got to shutdown it before reconnecting to it
									// The previous working copy goes with its connection.
									if( theRETConnection != null ) {
										theRETConnection.disconnect();
										try {
											File.Delete( theRETConnection.getTheDBPath() );
										}
										catch( IOException ) {
										}
										theRETConnection = null;
									}

									// A file that decompresses but will not open is reported as
									// the wrong format by a localized NotSupportedException, after
									// the original path is emptied.
									if( !connectRET() ) {
										theOriginalRETPath = "";
										throw new NotSupportedException( LanguageTool.GetWrongRETFormatMsg( theLanguage ) );
									}
								}
						} 
						else {
							theOriginalRETPath = "";
						}
					}
				}
			}

			// Now update the theLastRETWriteTime if needed.
			// If we're reading the data :
			if( !theOriginalRETPath.Equals("") ) {
				// Taken only for a non-empty path, so clearing keeps the previous write time.
				this.theLastRETWriteTime = System.IO.File.GetLastWriteTime( this.theOriginalRETPath );
			}
			
			// Reflects the connection, not the stored path: a first load whose decompression
			// failed returns false with the path still set.
			return( theRETConnection != null && theRETConnection.isConnected() );
		}
		
		public DateTime getRETWriteTime()
		{
			return this.theLastRETWriteTime;
		}

		public string getTheRETPath() {
			return theOriginalRETPath;
		}

		public string getDecompRETPath() {
			return theDecompressedRETPath;
		}

		public void setLanguage(string sLanguage) {
			this.theLanguage = sLanguage;
		}
		
		public string getLanguage() {
			return theLanguage;
		}

		public string getManualLanguage()
		{
			// Reads the manual language from the registry; a blank or whitespace value falls back
			// to the default.
			string theManualLanguage = ( string ) RETScreenRegistry.ReadRSKey( RETScreenRegKey.UserManualLang );
			
			if( theManualLanguage.Trim().Equals("") ) {
				theManualLanguage = DBManager.STR_DEFAULT_MANUAL_LANGUAGE;
			}
			
			return theManualLanguage;
			
		}

		public bool isRS1Connected() {
			return ( theRS1Connection != null && theRS1Connection.isConnected() );
		}

		public bool isRETConnected() {
			return ( theRETConnection != null && theRETConnection.isConnected() );
		}
		
		/* Private classes */
		private class DBConnection {
			
			private const int INT_MAX_DISCONNECT_ATTEMPT = 10;
			
			/// <summary>
			/// One DataSet per connection; every query adds its table here and every caller gets
			/// this same object.
			/// </summary>
			private DataSet theCache;
			private OleDbConnection theConnection;
			private OleDbCommand theCommand;
			private OleDbDataAdapter theDataAdapter;
			
			private string theDBPath;
			private string theDBPassword;
			/// <summary>
			/// Tried only when opening with theDBPassword throws; empty for the reference
			/// connection.
			/// </summary>
			private string theAlternateDBPassword;
			private string theLanguage;
			
			public DBConnection(string sDBPath, string sDBPassword, string sAlternateDBPassword, string sLanguage)
			{
				this.theDBPath = sDBPath;
				this.theDBPassword = sDBPassword;
				this.theAlternateDBPassword = sAlternateDBPassword;
				this.theLanguage = sLanguage;
				
				this.theCommand = new OleDbCommand();
				this.theDataAdapter = new OleDbDataAdapter();
				this.theCache = new DataSet();
			}
						
			public DBConnection(string sDBPath, string sDBPassword, string sLanguage)
			{
				this.theDBPath = sDBPath;
				this.theDBPassword = sDBPassword;
				this.theAlternateDBPassword = "";
				this.theLanguage = sLanguage;
				
				this.theCommand = new OleDbCommand();
				this.theDataAdapter = new OleDbDataAdapter();
				this.theCache = new DataSet();
			}
						
			/// <summary>
			/// Loops until the connection is open or the cancel flag is set: each pass tries the
			/// main password, then the alternate, and the flag is set when both throw. The flag is
			/// static on DBManager, so both connections share it and it is reset at each call.
			/// </summary>
			public bool connect()
			{
				DBManager.isConnectCanceled = false;
					while( !isConnected() && !isConnectCanceled ) {
					try {
						this.theConnection = new OleDbConnection( DBManager.STR_DB_PROVIDER + ";Data Source= " + this.theDBPath + ";" + this.theDBPassword );
						this.theConnection.Open();
					}
					catch(Exception e) {
						try {
							this.theConnection = new OleDbConnection( DBManager.STR_DB_PROVIDER + ";Data Source= " + this.theDBPath + ";" + this.theAlternateDBPassword );
							this.theConnection.Open();
						}
						catch(Exception f) {
							DBManager.isConnectCanceled = true;
						}
					}
				} // End of While
				
				return isConnected();
			}

			/// <summary>
			/// When not connected nothing is queried and the cache is returned as it is. Fill adds
			/// rows to sTableName, creating it if needed; the command and adapter are kept for
			/// update.
			/// </summary>
			public DataSet launchQuery(string sSQL, string sTableName)
			{
			
				if( isConnected() ) {
					// Fill the DataSet.
					this.theCommand = new OleDbCommand( sSQL , this.theConnection );
					this.theDataAdapter = new OleDbDataAdapter(this.theCommand);
				
					this.theDataAdapter.Fill(this.theCache, sTableName);
				}
				
				return this.theCache;
			}

			/// <summary>
			/// Uses the adapter from the last launchQuery; changes are accepted before Update, so
			/// rows reach the adapter already marked unchanged.
			/// </summary>
			public void update(string sTableName)
			{
				this.theCache.AcceptChanges();
				this.theDataAdapter.Update( this.theCache , sTableName );
			}
			
			/// <summary>
			/// Retries Close until it succeeds or the connection is no longer open.
			/// </summary>
			public void disconnect()
			{
				int iCurrentAttempt = 0;
				bool isDisconnected = false;
				
				while( !isDisconnected && isConnected() ) {
					try {
						this.theConnection.Close();
						isDisconnected = true;
					}
					catch(Exception e) {
						isDisconnected = false;
					}
					
					iCurrentAttempt++;
				}
			}

			public DataSet getTheCache() {
				return this.theCache;
			}
			
			/// <summary>
			/// Connected means the OleDbConnection exists and its State is Open; a closed or broken
			/// connection counts as disconnected.
			/// </summary>
			public bool isConnected() {
				bool b = false;
				if( this.theConnection != null && this.theConnection.State == ConnectionState.Open ) {
					b = true;
				}

				return b;
			}
			
			public string getTheDBPath() {
				return this.theDBPath;
			}
		}
	}
}
