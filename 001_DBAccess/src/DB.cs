/*
 * Defines a database access contract and an ODBC implementation that runs text SQL or prepared
 * commands through one OdbcConnection per instance. Constructors build a DSN connection string
 * from ConfigReader settings or from arguments, and set up the shared ErrorReporter. Most members
 * open the connection when it is not open and close it before returning. Failures are mailed
 * through ErrorReporter.sendErrorReport and turned into sentinel results such as -1, 1900-01-01,
 * "Error", a table named "Empty" or false. Write members wrap their work in a transaction and
 * commit or roll back, and identity-returning inserts leave the value in intIdentity for
 * LastIdentity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;

/*
 * This Class was built based on the Config class
 * (which is holding code). This code holds any
 * code that doesn't change from database to database
 * since the DBs (are different) polymorph from this point
 */

namespace DBAccess
{
    /// <summary>
    /// Holds the connection settings that implementations share and declares the operations;
    /// subclasses supply the database-specific bodies.
    /// </summary>
    public abstract class DB
    {

        /////////////////////
        // Common Class Members
        //////////////////////////////////////////////////////////////
        #region Code Region -> COMMON MEMBERS
        #region Code Region -> COMMON MEMBERS -> INTERNAL ABSTRACT METHODS
        public abstract bool PingDB();
        /// <summary>
        /// In ODBC a failure is signalled through the returned table's name rather than an
        /// exception.
        /// </summary>
        public abstract DataTable Query(string SQL);
        /// <summary>
        /// Runs several SELECTs into one DataSet; TableNames supplies each returned table's name in
        /// the same order as SQL.
        /// </summary>
        public abstract DataSet Query(Queue<string> SQL, Queue<string> TableNames);
        /// <summary>
        /// In ODBC, senderrorAlert set to false only suppresses the error mail; the failure
        /// sentinel is still returned.
        /// </summary>
        public abstract Int32 getScalarInteger(string SQL, bool senderrorAlert = true);
        public abstract DateTime getScalarDate(string SQL, bool senderrorAlert = true);
        public abstract string getScalarString(string SQL, bool senderrorAlert = true);
        /// <summary>
        /// Runs an INSERT and returns the identity value it generated, which is also kept for
        /// LastIdentity.
        /// </summary>
        public abstract Int32 executeAutoIncInsertCommand(string SQL);
        public abstract Int32 executeAutoIncInsertCommand(System.Data.Common.DbCommand Command);
        /// <summary>
        /// incAutoIncrement controls whether the identity after each statement is read into
        /// LastIdentity.
        /// </summary>
        public abstract bool executeBatch(Queue<string> SQL, bool incAutoIncrement = true);
        public abstract bool executeBatch(Queue<System.Data.Common.DbCommand> SQL);
        public abstract bool executeDBCommand(System.Data.Common.DbCommand dbCommand);
        public abstract bool executeDBCommand(string SQL);
        /// <summary>
        /// Returns the driver's affected-row count rather than a success flag.
        /// </summary>
        public abstract Int32 executeDBCommandRowsAffected(string SQL);
        public abstract bool TableExists(string TableName);
        public abstract DataTable ShowTables();
        #endregion
        #region"Code Region -> COMMON MEMBERS -> PROPERTY FIELDS"
        /// <summary>
        /// The constructors fill these; in ODBC only _DatabaseName and the two credentials reach
        /// the connection string.
        /// </summary>
        protected string _DBServer;
        protected string _DBFailOverServer;
        protected string _DatabaseName;
        protected string _DBUserName;
        protected string _DBPassword;
        protected string _ConnectionString;
        /// <summary>
        /// Set only by the ODBC constructors that take arguments; the parameterless one leaves them
        /// null.
        /// </summary>
        protected string _errorAlertEmailAddress;
        protected string _errorSMTPServer;
        /// <summary>
        /// Static, so shared by every instance.
        /// </summary>
        protected static ConfigReader Config;
        /// <summary>
        /// Static like Config; the first ODBC constructor to run sets it and later ones keep it.
        /// </summary>
        protected static ErrorReporter Reporter;
        /// <summary>
        /// Identity from the last auto-increment insert or batch; 0 until one succeeds, and
        /// executeBatch resets it to 0 before running.
        /// </summary>
        protected int intIdentity;

        #endregion
        #region"Code Region -> COMMON MEMBERS -> INTERNAL PROPERTIES"
        /// <summary>
        /// Includes the user name and password as Uid and Pwd pairs when both were given.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _ConnectionString;
            }
        }
        /// <summary>
        /// Only reported back; the ODBC connection string is built from the DSN name and does not
        /// use it.
        /// </summary>
        public string DatabaseServer
        {
            get
            {
                return _DBServer;
            }
        }
        public string Database
        {
            get
            {
                return _DatabaseName;
            }
        }
        /// <summary>
        /// The value executeAutoIncInsertCommand last returned, or the last non-NULL identity
        /// executeBatch read.
        /// </summary>
        public int LastIdentity
        {
            get
            {
                return intIdentity;
            }
        }
        #endregion
        #region"Code Region -> COMMON MEMBERS -> CONSTRUCTORS"
        /// <summary>
        /// Protected, so only subclasses construct a DB.
        /// </summary>
        protected DB()
        {

        }
        #endregion
        #region"Code Region -> COMMON MEMBERS -> INTERNAL METHODS"
        #endregion
        #region"Code Region -> COMMON MEMBERS -> INTERNAL FUNCTIONS"
        #endregion
        #endregion
 


    }

    //////////////////////////////////////////////////////////////
    // ODBC DB CLASS
    // This Class Holds Very Generic ODBC DB Code. You should
    // use this class as generically as possible in connecting
    // to any db that we may use. This will help us to
    // polymorph between say sqlserver to oracle or hadoop
    // to other unforseen future technology databases
    //////////////////////////////////////////////////////////////
    #region Code Region -> ODBC DB CLASS
    public class ODBC : DB
    {

        /////////////////////
        // CONSTRUCTORS DESTROYERS
        // FOR CLASS
        //////////////////////////////////////////////////////////////
        #region"Code Region -> CONSTRUCTORS/DESTROYERS/ETC."
        #region"Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> PROPERTY VARS"

        #region "Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> PROPERTY VARS -> FIELDS"
        private OdbcConnection _DBConnection;
        #endregion
        #region "Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> PROPERTY VARS -> PROPERTIES"

        #region "Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> PROPERTY VARS -> PROPERTIES -> PUBLIC"

        #endregion
        #region "Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> PROPERTY VARS -> PROPERTIES -> PRIVATE"

        #endregion
        #endregion
        #endregion

        #region "Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> CONSTRUCTORS"
        #region "Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> CONSTRUCTORS -> PUBLIC"
        /// <summary>
        /// Builds the connection from configuration: dbName is the ODBC data source name, and
        /// dbUserName and dbPassword are added only when both are non-empty.
        /// </summary>
        public ODBC()
        {
            //Set the properties using the Config Object
            if (Config == null) ODBC.Config = ConfigReader.getInstance;

            _DBServer = ConfigReader.dbServer;
            _DatabaseName = ConfigReader.dbName;
            // This getter and dbPassword return an empty string, never null, when the key is
            // missing.
            _DBUserName = ConfigReader.dbUserName;
            _DBPassword = ConfigReader.dbPassword;
            if (ODBC.Reporter == null)
            {
                ODBC.Reporter = ErrorReporter.getInstance;
            }

            // Example: dbName Sales, user u and password p give DSN=Sales;Uid=u;Pwd=p; while an
            // empty password leaves just DSN=Sales.
            _ConnectionString = "DSN=" + _DatabaseName;
            if (_DBUserName != "" && _DBPassword != "")
            {
                _ConnectionString = _ConnectionString + ";Uid=" + _DBUserName + ";Pwd=" + _DBPassword + ";";
            }

            //Create the Connection Object Based on the
            //settings saved in the configuration file
            _DBConnection = new OdbcConnection();
            _DBConnection.ConnectionString = _ConnectionString;
        }
        /// <summary>
        /// Database is the DSN name and Server is stored only; no credentials are added to the
        /// connection string.
        /// </summary>
        public ODBC(string Server, string Database)
        {
            _DBServer = Server;
            _DatabaseName = Database;
            _ConnectionString = "DSN=" + _DatabaseName;
            _DBConnection = new OdbcConnection(_ConnectionString);

            //For errors
            ODBC.Config = ConfigReader.getInstance;
            // The ConfigReader instance was created just before, so these read the configured
            // error address and SMTP server instead of the defaults.
            _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            if (ODBC.Reporter == null)
            {
                ODBC.Reporter = ErrorReporter.getInstance;
            }

        }

        /// <summary>
        /// Like the two-argument form, but appends Uid and Pwd under the same both-non-empty rule
        /// as the parameterless constructor.
        /// </summary>
        public ODBC(string Server, string Database, string UserName, string Password)
        {
            _DBServer = Server;
            _DatabaseName = Database;
            _DBUserName = UserName;
            _DBPassword = Password;
            _ConnectionString = "DSN=" + _DatabaseName;
            if (_DBUserName != "" && _DBPassword != "")
            {
                _ConnectionString = _ConnectionString + ";Uid=" + _DBUserName + ";Pwd=" + _DBPassword + ";";
            }
            _DBConnection = new OdbcConnection(_ConnectionString);

            //For errors
            _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            if (ODBC.Reporter == null)
            {
                ODBC.Reporter = ErrorReporter.getInstance;
            }

        }
        #endregion
        #region "Code Region -> CONSTRUCTORS/DESTROYERS/ETC. -> CONSTRUCTORS -> PRIVATE"
        #endregion
        #endregion
        #endregion

        #region"Code Region -> FUNCTIONS"
        #region"Code Region -> FUNCTIONS -> PUBLIC"
        /// <summary>
        /// Checks reachability by reading the server clock: a date later than 1900-01-01 means
        /// success. The query is SELECT GETDATE(), so a source without that function sends an error
        /// mail and gives false.
        /// </summary>
        public override bool PingDB()
        {
            bool retVal = false;
            try
            {
                // Every member opens only when needed and closes before returning, so no
                // connection is held between calls.
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                //Standard aren't Date times Sadly
                DateTime testDate = new DateTime(1900, 1, 1);
                // getScalarDate opens and closes the connection itself and returns 1900-01-01 on
                // any failure, which the check below turns into false.
                testDate = getScalarDate("SELECT GETDATE()");

                if (testDate > new DateTime(1900, 1, 1))
                {
                    retVal = true;
                }


                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (Exception)
            {
                // An Open failure lands here without a mail; only failures inside getScalarDate
                // are reported.
                retVal = false;
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return retVal;
        }
        /// <summary>
        /// Success names the table Result and failure names it Empty, so callers test TableName
        /// rather than catching; the failing SQL and message are mailed.
        /// </summary>
        public override DataTable Query(string SQL)
        {
            //Conduct a database query transaction
            var retVal = new System.Data.DataTable();

            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                var DA = new System.Data.Odbc.OdbcDataAdapter();
                // Fill leaves an already open connection open, which is why it is closed
                // explicitly afterwards.
                DA.SelectCommand = new System.Data.Odbc.OdbcCommand(SQL, _DBConnection);
                DA.Fill(retVal);
                retVal.TableName = "Result";

                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (System.Exception ex)
            {
                retVal.TableName = "Empty";
                ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message);
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return retVal;
        }
        /// <summary>
        /// A failed query is reported and skipped, and the rest still run. Each query uses up its
        /// name, so names pair with queries in order: if the second of three fails, the first and
        /// third names are used. Both queues are consumed.
        /// </summary>
        public override DataSet Query(Queue<string> SQL, Queue<string> TableNames)
        {
            //Conduct a database query transaction
            var ds = new DataSet();
            // Declared outside the loop so the outer catch can name the statement that was running
            // when the whole batch aborted.
            var sqlString = "";

            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                //Process all the commands in the Query Queue
                var DA = new System.Data.Odbc.OdbcDataAdapter();
                // One adapter serves every statement, with its SelectCommand replaced each turn;
                // the loop runs until SQL is empty, so the caller's queue is emptied.
                while (SQL.Count > 0)
                {
                    // The table starts as Empty, becomes Result when Fill succeeds and goes back
                    // to Empty on failure; that name is the only signal the check below reads.
                    var dt = new DataTable("Empty");
                    sqlString = SQL.Dequeue();

                    //Ignore any empty entries that fail to return
                    //a response. This prevents an early abort in case
                    //of a bad table, but still allows for other table
                    //results to be returned from the batch
                    try
                    {
                        DA.SelectCommand = new System.Data.Odbc.OdbcCommand(sqlString, _DBConnection);
                        DA.Fill(dt);
                        dt.TableName = "Result";
                    }
                    catch (Exception ex)
                    {
                        dt.TableName = "Empty";
                        // The failed query's name is discarded so the next success takes its own
                        // name. If TableNames is already empty this Dequeue throws, the outer
                        // catch reports it, and the tables gathered so far are returned.
                        TableNames.Dequeue();
                        ErrorReporter.sendErrorReport("Unable to Process MySQL DB Query Batch\r\n" + sqlString + "\r\n" + ex.Message);
                    }

                    if (dt.TableName != "Empty")
                    {
                        // A DataSet rejects two tables with the same name, so a repeated entry in
                        // TableNames makes Add throw and ends the batch in the outer catch.
                        dt.TableName = TableNames.Dequeue();
                        ds.Tables.Add(dt);
                    }

                }

                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (System.Exception ex)
            {
                ErrorReporter.sendErrorReport("Unable to Process MySQL DB Query Batch\r\n" + sqlString + "\r\n" + ex.Message);
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return ds;
        }
        /// <summary>
        /// Returns the first column of the first row as an int, or -1 on failure, so a genuine -1
        /// from the query looks the same as an error.
        /// </summary>
        public override int getScalarInteger(string SQL, bool senderrorAlert = true)
        {
            //Conduct a database query transaction

            int retVal = -1;
            var DBCmd = new OdbcCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                DBCmd.Connection = _DBConnection;
                DBCmd.CommandType = CommandType.Text;
                DBCmd.CommandText = SQL;
                // Convert.ToInt32 turns a null result (no rows) into 0, but a database NULL
                // arrives as DBNull and throws, giving -1.
                retVal = Convert.ToInt32(DBCmd.ExecuteScalar());

                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (System.Exception ex)
            {
                retVal = -1;
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message);
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return retVal;
        }
        /// <summary>
        /// Same pattern as getScalarInteger, with 1900-01-01 as the failure value that PingDB
        /// compares against.
        /// </summary>
        public override DateTime getScalarDate(string SQL, bool senderrorAlert = true)
        {
            //Conduct a database query transaction

            DateTime retVal = new DateTime(1900, 1, 1);
            var DBCmd = new OdbcCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                DBCmd.Connection = _DBConnection;
                DBCmd.CommandType = CommandType.Text;
                DBCmd.CommandText = SQL;
                // No rows gives null, which Convert.ToDateTime turns into DateTime.MinValue rather
                // than the 1900 sentinel; a database NULL throws and gives 1900-01-01.
                retVal = Convert.ToDateTime(DBCmd.ExecuteScalar());

                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (System.Exception ex)
            {
                retVal = new DateTime(1900, 1, 1);
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message);
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return retVal;
        }
        /// <summary>
        /// Returns the scalar as text, or the literal Error on failure; a query whose result is the
        /// text Error looks the same.
        /// </summary>
        public override string getScalarString(string SQL, bool senderrorAlert = true)
        {
            //Conduct a database query transaction
            String retVal;
            var DBCmd = new OdbcCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                DBCmd.Connection = _DBConnection;
                DBCmd.CommandType = CommandType.Text;
                DBCmd.CommandText = SQL;
                // Both a missing row (null) and a database NULL become an empty string here, so
                // neither counts as a failure.
                retVal = Convert.ToString(DBCmd.ExecuteScalar());

                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (System.Exception ex)
            {
                retVal = "Error";
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message);
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return retVal;
        }
        public override int executeAutoIncInsertCommand(string SQL)
        {
            var DBCmd = new OdbcCommand();
            OdbcTransaction DBTrans;
            int retVal = 0;

            //Open the Connection Object
            if (_DBConnection.State != ConnectionState.Open)
            {
                // Open and BeginTransaction sit outside the try, so a connection failure reaches
                // the caller as an exception and is not mailed.
                _DBConnection.Open();
            }


            DBTrans = _DBConnection.BeginTransaction();
            try
            {
                DBCmd.Connection = _DBConnection;
                DBCmd.Transaction = DBTrans;
                DBCmd.CommandType = CommandType.Text;
                DBCmd.CommandText = SQL;
                DBCmd.ExecuteNonQuery();
                DBCmd.CommandText = "SELECT @@IDENTITY AS IDNUMBER";
                // A NULL identity makes Convert.ToInt32 throw, so the catch rolls the insert back
                // and 0 is returned.
                retVal = Convert.ToInt32(DBCmd.ExecuteScalar());
                intIdentity = retVal;
                DBTrans.Commit();

                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                DBTrans.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Auto INC INSERT\r\n" + SQL + "\r\n" + ex.Message);

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            DBCmd.Dispose();
            return retVal;
        }
        /// <summary>
        /// The prepared command must be an OdbcCommand, or the cast throws before anything runs. It
        /// is bound to this connection, has its CommandText replaced by the identity query and is
        /// disposed at the end, so the caller cannot reuse it.
        /// </summary>
        public override int executeAutoIncInsertCommand(System.Data.Common.DbCommand dbCommand)
        {
            var DBCmd = (OdbcCommand)dbCommand;
            OdbcTransaction DBTrans;
            int retVal = 0;

            //Open the Connection Object
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }


            DBTrans = _DBConnection.BeginTransaction();
            try
            {
                DBCmd.Connection = _DBConnection;
                DBCmd.Transaction = DBTrans;
                DBCmd.ExecuteNonQuery();
                DBCmd.CommandText = "SELECT @@IDENTITY AS IDNUMBER";
                retVal = Convert.ToInt32(DBCmd.ExecuteScalar());
                intIdentity = retVal;
                DBTrans.Commit();

                //Clean Up and close the DB connection
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                DBTrans.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Auto INC INSERT\r\n" + DBCmd.CommandText + "\r\n" + ex.Message);

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            DBCmd.Dispose();
            return retVal;
        }
        /// <summary>
        /// Runs every statement in one transaction: all commit together, or any failure rolls back
        /// the lot and returns false. Statements are dequeued as they run, so after a failure the
        /// queue holds only those after the failing one.
        /// </summary>
        public override bool executeBatch(Queue<string> SQL, bool incAutoIncrement = true)
        {
            bool retVal;
            var DBCmd = new OdbcCommand();

            intIdentity = 0;
            retVal = false;

            //Open the Connection Object
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }

            OdbcTransaction DBTrans = _DBConnection.BeginTransaction();
            DBCmd.Connection = _DBConnection;
            DBCmd.Transaction = DBTrans;
            try
            {
                while (SQL.Count > 0)
                {
                    DBCmd.CommandText = SQL.Dequeue();
                    DBCmd.ExecuteNonQuery();
                    if (incAutoIncrement)
                    {
                        DBCmd.CommandText = "SELECT @@IDENTITY AS IDNUMBER";
                        // NULL while no statement of the session has made an identity.
                        var identity = DBCmd.ExecuteScalar();
                        // Only non-NULL reads overwrite, so the last identity produced wins.
                        // Example: reads of 5, 5 and 9 leave 9; if every read is NULL it stays at
                        // the 0 set above.
                        if (!(identity is DBNull)) intIdentity = Convert.ToInt32(identity);
                    }
                }

                //Commit the Batch
                retVal = true;
                DBTrans.Commit();

                //Clean Up
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                retVal = false;
                DBTrans.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process  SQL Server DB Batch Command\r\n" + DBCmd.CommandText + "\r\n" + ex.Message);

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }

            DBTrans.Dispose();
            DBCmd.Dispose();
            return retVal;
        }
        /// <summary>
        /// Runs caller-built commands in one transaction under the same all-or-nothing rule. A
        /// command that is not an OdbcCommand makes the cast throw inside the try, so the batch
        /// rolls back and false is returned.
        /// </summary>
        public override bool executeBatch(Queue<System.Data.Common.DbCommand> SQL)
        {
            bool retVal = false;
            var DBCmd = new OdbcCommand();

            //Open the Connection Object
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }

            OdbcTransaction DBTrans = _DBConnection.BeginTransaction();
            try
            {
                while (SQL.Count > 0)
                {
                    DBCmd = (OdbcCommand)SQL.Dequeue();
                    // Each command is bound to this connection and the shared transaction as it
                    // leaves the queue, replacing whatever connection it had.
                    DBCmd.Connection = _DBConnection;
                    DBCmd.Transaction = DBTrans;
                    DBCmd.ExecuteNonQuery();
                }

                //Commit the Batch
                retVal = true;
                DBTrans.Commit();

                //Clean Up
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                retVal = false;
                DBTrans.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process  SQL Server DB Batch Command\r\n" + DBCmd.CommandText + "\r\n" + ex.Message);

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }

            DBTrans.Dispose();
            // DBCmd now refers to the last command dequeued, or the new command if the queue was
            // empty, so only that one is disposed here.
            DBCmd.Dispose();
            return retVal;
        }
        /// <summary>
        /// Runs one command in its own transaction and returns true only after the commit. The cast
        /// and Open come before the try, so a non-ODBC command or a connection failure throws to
        /// the caller; the command is disposed afterwards.
        /// </summary>
        public override Boolean executeDBCommand(System.Data.Common.DbCommand dbCommand)
        {
            var DBCmd = (OdbcCommand)dbCommand;
            OdbcTransaction DBTrans;
            bool retVal = false;

            //Open the Connection Object
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }

            DBTrans = _DBConnection.BeginTransaction();
            try
            {
                DBCmd.Connection = _DBConnection;
                DBCmd.Transaction = DBTrans;
                DBCmd.ExecuteNonQuery();
                DBTrans.Commit();
                retVal = true;
                //Clean Up
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                DBTrans.Rollback();
                retVal = false;
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Command\r\n" + DBCmd.CommandText + "\r\n" + ex.Message);

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            DBCmd.Dispose();
            return retVal;
        }
        public override Boolean executeDBCommand(string SQL)
        {
            // Wraps the text in a new command so it follows the transactional path above.
            return this.executeDBCommand(new OdbcCommand(SQL));
        }
        /// <summary>
        /// Runs without a transaction and returns ExecuteNonQuery's count, or -1 on failure.
        /// ADO.NET also reports -1 for statements other than INSERT, UPDATE and DELETE, so -1 alone
        /// does not mean an error.
        /// </summary>
        public override Int32 executeDBCommandRowsAffected(string SQL)
        {
            //Conduct a database query transaction
            int RetVal;
            // Open happens inside the try, so an Open failure is mailed and gives -1.
            var DBCmd = new OdbcCommand(SQL);
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                DBCmd.Connection = _DBConnection;
                RetVal = DBCmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                RetVal = -1;
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Command\r\n" + DBCmd.CommandText + "\r\n" + ex.Message);

            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return RetVal;
        }
        /// <summary>
        /// Looks the name up in the driver's TABLES schema; the restriction array is catalog,
        /// schema and table, and the two nulls match any catalog and schema. Nothing is caught, so
        /// a failure reaches the caller without an error mail.
        /// </summary>
        public override Boolean TableExists(string TableName)
        {
            Boolean RetVal = false;

            //Open the Connection Object
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }

            DataTable dt = _DBConnection.GetSchema("TABLES", new string[] { null, null, TableName });
            _DBConnection.Close();
            if (dt.Rows.Count > 0)
            {
                RetVal = true;
            }
            return RetVal;
        }
        /// <summary>
        /// Returns the driver's whole Tables schema collection unfiltered; its columns depend on
        /// the driver, and failures are not caught.
        /// </summary>
        public override DataTable ShowTables()
        {
            //Open the Connection Object
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            var TablesDT = _DBConnection.GetSchema("Tables");
            _DBConnection.Close();
            return TablesDT;
        }
        #endregion
        #region"Code Region -> FUNCTIONS -> PRIVATE"

        #endregion
        #endregion
    }
    #endregion
}
