/*
 * Runs SQL Server queries and commands for the DB base class through one SqlConnection that each
 * instance builds from either the application configuration or the server, database and login
 * passed to a constructor. Every public method opens that connection if it is not already open,
 * does its work, and closes it again in a finally block, so no call leaves it open for the next.
 * Failures are mostly caught and reported through ErrorReporter.sendErrorReport, and the method
 * then returns a marker value (-1, 1900-01-01, "Error", false, 0 or a table named "Empty") instead
 * of throwing. Writes that change data run inside a transaction that is committed only when every
 * step succeeds, and the insert methods store the generated identity in intIdentity.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace DBAccess
{
    public class MSSQL : DB
    {
        #region "Variables"

        /// <summary>
        /// Shared by all methods of the instance; its connection string is fixed when the object is
        /// built, and BulkCopy is the only method that does not use it.
        /// </summary>
        SqlConnection _DBConnection;
        
        #endregion

        #region "Object Constructor"

        /// <summary>
        /// Access the database configured in the App.Config file
        /// </summary>
        public MSSQL()
        {
            // Every connection setting comes from ConfigReader. Only when both user name and
            // password are empty does the string use Windows integrated security; a null name
            // fails the equality test and selects the SQL login form.
            Config = ConfigReader.getInstance;
            _DBServer = ConfigReader.dbServer;
            _DatabaseName = ConfigReader.dbName;
            _DBUserName = ConfigReader.dbUserName;
            _DBPassword = ConfigReader.dbPassword;

            // Fills Reporter only while it is still unset, so a reporter that is already assigned
            // is kept.
            if (Reporter == null)
            {
                Reporter = ErrorReporter.getInstance;
            }

            if ((_DBUserName == "") && (_DBPassword == ""))
            {
                // Example: server "srv" and database "app" with no credentials give "Data
                // Source=srv;Initial Catalog=app;Integrated Security=True".
                _ConnectionString = "Data Source=" + _DBServer + ";Initial Catalog=" + _DatabaseName + ";Integrated Security=True";
            }
            else
            {
                _ConnectionString = "Data Source=" + _DBServer + ";Initial Catalog=" + _DatabaseName + ";User Id=" + _DBUserName + ";Password=" + _DBPassword;
            }
            _DBConnection = new System.Data.SqlClient.SqlConnection();
            _DBConnection.ConnectionString = _ConnectionString;
        }

        /// <summary>
        /// Connect to a DB server to create and manage a database
        /// </summary>
        /// <remarks>
        /// This version does not require a DB username and password of the account connecting
        /// </remarks>
        /// <param name="Server">The DB Server</param>
        /// <param name="Database">The Database to connect to</param>
        public MSSQL(string Server, string Database)
        {
            _DBServer = Server;
            _DatabaseName = Database;
            // Always uses integrated security, so the account running the process is the one that
            // logs in.
            _ConnectionString = "Data Source=" + _DBServer + ";Initial Catalog=" + _DatabaseName + ";Integrated Security=True";
            _DBConnection = new System.Data.SqlClient.SqlConnection(_ConnectionString);
            Config = ConfigReader.getInstance;
            // Error-report mail settings are read from the configuration even though the
            // connection itself takes its values from the parameters.
            _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;

            if (Reporter == null)
            {
                Reporter = ErrorReporter.getInstance;
            }
        }        

        /// <summary>
        /// Access the database using a defined connection string
        /// </summary>
        /// <param name="Server">DB Server</param>
        /// <param name="Database">Database to connect to</param>
        /// <param name="UserName">DB User name</param>
        /// <param name="Password">DB User's Password</param>
        public MSSQL(string Server, string Database, string UserName, string Password)
        {
            _DBServer = Server;
            _DatabaseName = Database;
            _DBUserName = UserName;
            _DBPassword = Password;
            // Same rule as the configuration constructor: if only one of the two credentials is
            // empty, the SQL login form is still built, with that part left blank.
            if ((_DBUserName == "") && (_DBPassword == ""))
            {
                _ConnectionString = "Data Source=" + _DBServer + ";Initial Catalog=" + _DatabaseName + ";Integrated Security=True";
            }
            else
            {
                _ConnectionString = "Data Source=" + _DBServer + ";Initial Catalog=" + _DatabaseName + ";User Id=" + _DBUserName + ";Password=" + _DBPassword;
            }
            _DBConnection = new System.Data.SqlClient.SqlConnection(_ConnectionString);
            _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            if (Reporter == null)
            {
                Reporter = ErrorReporter.getInstance;
            }
        }

        #endregion

        /// <summary>
        /// Returns TRUE if the configured database can be reached
        /// </summary>
        /// <returns>True | False</returns>
        public override bool PingDB()
        {
            // True only if the server returns a date later than the 1900-01-01 marker that
            // getScalarDate returns when it fails.
            Boolean _returnVal = false;

            try
            {
                if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
                DateTime _result = new DateTime(1900, 1, 1);
                // getScalarDate reports its own failures by mail and closes the connection itself,
                // so a failed ping still sends an error report.
                _result = getScalarDate("SELECT GETDATE()");
                if (_result > new DateTime(1900, 1, 1))
                {
                    _returnVal = true;
                }
                _DBConnection.Close();
            }
            catch
            {
                _returnVal = false;
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }

            return _returnVal;
        }

        /// <summary>
        /// This function performs a simple query
        /// </summary>
        /// <param name="SQL">SQL Query to execute</param>
        /// <return>DataTable containing results</return>
        public override System.Data.DataTable Query(string SQL)
        {
            // Callers can tell success from failure by TableName: "Result" after a successful
            // fill, "Empty" after an exception.
            DataTable _QueryResults = new DataTable();
            
            try
            {
                if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }

                SqlDataAdapter _dbadapter = new SqlDataAdapter();
                _dbadapter.SelectCommand = new SqlCommand(SQL, _DBConnection);

                _dbadapter.Fill(_QueryResults);
                _QueryResults.TableName = "Result";
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _QueryResults.TableName = "Empty";
                ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }

            return _QueryResults;
        }

        /// <summary>
        /// This function performs a query batch.
        /// </summary>
        /// <param name="SQL">Queue containing SQL statements to execute</param>
        /// <param name="TableNames">Queue containing names of results tables to create within DataSet</param>
        /// <return>DataSet containing results</return>
        public override System.Data.DataSet Query(Queue<string> SQL, Queue<string> TableNames)
        {
            // Each statement is paired in order with the next name from TableNames. Example: three
            // statements where the second fails give a DataSet holding two tables, named with the
            // first and third names.
            DataSet _QueryResults = new DataSet();
            String SQLNext = "";
            try
            {

                if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }

                SqlDataAdapter _dbadapter = new SqlDataAdapter();
                // Both queues are drained by this call, so the caller cannot reuse them
                // afterwards.
                while (SQL.Count > 0)
                {
                    DataTable _result = new DataTable("Empty");
                    SQLNext = SQL.Dequeue();
                    try
                    {
                        _dbadapter.SelectCommand = new SqlCommand(SQLNext, _DBConnection);
                        _dbadapter.Fill(_result);
                        _result.TableName = "Result";
                    }
                    catch (Exception Ex)
                    {
                        _result.TableName = "Empty";
                        // Discards the failed statement's name so later names stay aligned with
                        // their statements; the finally block then skips it because the table is
                        // marked "Empty".
                        TableNames.Dequeue();
                        ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query Batch\r\n" + SQLNext + "\r\n" + Ex.Message, "", "Application Error");
                    }
                    finally
                    {
                        if (_result.TableName != "Empty")
                        {
                            // Needs at least as many names as successful statements; running out
                            // throws, and the outer catch reports it and returns the tables
                            // gathered so far.
                            _result.TableName = TableNames.Dequeue();
                            _QueryResults.Tables.Add(_result);
                        }
                    }
                }
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query Batch\r\n" + SQLNext + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }

            return _QueryResults;
        }

        public override int getScalarInteger(string SQL, bool senderrorAlert = true)
        {
            // -1 marks failure, so a genuine result of -1 cannot be told apart from an error.
            int _answer = -1;
            SqlCommand _SQLCommand = new SqlCommand();
            
            try
            {
                if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
                _SQLCommand.Connection = _DBConnection;
                _SQLCommand.CommandType = CommandType.Text;
                _SQLCommand.CommandText = SQL;

                // A query with no rows gives a null scalar, which Convert turns into 0; a NULL
                // column value is DBNull, which throws and so returns -1.
                _answer = Convert.ToInt32(_SQLCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _answer = -1;
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }

            return _answer;
        }

        public override DateTime getScalarDate(string SQL, bool senderrorAlert=true)
        {
            // 1900-01-01 is the failure marker that PingDB compares against.
            DateTime _answer = new DateTime(1900, 1, 1);
            SqlCommand _SQLCommand = new SqlCommand();
            
            try
            {
                if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
                _SQLCommand.Connection = _DBConnection;
                _SQLCommand.CommandType = CommandType.Text;
                _SQLCommand.CommandText = SQL;

                // An empty result (null) converts to DateTime.MinValue rather than the marker,
                // while a DBNull value throws and yields the marker.
                _answer = Convert.ToDateTime(_SQLCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _answer = new DateTime(1900, 1, 1);
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }

            return _answer;
        }

        public override String getScalarString(string SQL, bool senderrorAlert = true)
        {
            String _answer;
            SqlCommand _SQLCommand = new SqlCommand();
            
            try
            {
                if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
                _SQLCommand.Connection = _DBConnection;
                _SQLCommand.CommandType = CommandType.Text;
                _SQLCommand.CommandText = SQL;

                // Both a missing row and a NULL value come back as an empty string; only an
                // exception gives "Error".
                _answer = Convert.ToString(_SQLCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _answer = "Error";
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }
            return _answer;
        }

        public override int executeAutoIncInsertCommand(String SQL)
        {
            SqlCommand _SQLCommand = new SqlCommand();
            SqlTransaction _transaction;
            int _answer=0;
            
            // Opening the connection and starting the transaction happen before the try block, so
            // failures there reach the caller instead of being reported.
            if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
            _transaction = _DBConnection.BeginTransaction();
            try
            {
                _SQLCommand.Connection = _DBConnection;
                _SQLCommand.Transaction = _transaction;
                _SQLCommand.CommandType = CommandType.Text;
                _SQLCommand.CommandText = SQL;
                _SQLCommand.ExecuteNonQuery();
                // Reuses the same command inside the same transaction, so @@IDENTITY reads the
                // value generated in this session.
                _SQLCommand.CommandText = "SELECT @@IDENTITY AS IDNUMBER";
                // If the insert produced no identity, the NULL result fails to convert, the insert
                // is rolled back and 0 is returned.
                _answer = Convert.ToInt32(_SQLCommand.ExecuteScalar());
                // The value is also kept on the instance so callers can read it after the call.
                intIdentity = _answer;
                _transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _transaction.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Auto INC INSERT\r\n" + SQL + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }
            _SQLCommand.Dispose();
            return _answer;
            
        }

        public override int executeAutoIncInsertCommand(DbCommand dbCommand)
        {
            // The cast throws before any work if the command is not a SqlCommand. The caller's
            // command is connected here, has its text replaced by the identity query, and is
            // disposed at the end.
            SqlCommand _SQLCommand = (SqlCommand)dbCommand;
            SqlTransaction _transaction;
            int _answer = 0;
            
            if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
            _transaction = _DBConnection.BeginTransaction();
            try
            {
                _SQLCommand.Connection = _DBConnection;
                _SQLCommand.Transaction = _transaction;
                _SQLCommand.ExecuteNonQuery();
                _SQLCommand.CommandText = "SELECT @@IDENTITY AS IDNUMBER";
                _answer = Convert.ToInt32(_SQLCommand.ExecuteScalar());
                intIdentity = _answer;
                _transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _transaction.Rollback();
                // When the identity query is what failed, the reported text is that query, not the
                // original insert.
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Auto INC INSERT\r\n" + _SQLCommand.CommandText + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }
            _SQLCommand.Dispose();
            return _answer;
            
        }

        public override Boolean executeBatch(Queue<String> SQL, Boolean incAutoIncrement=true)
        {
            Boolean _answer;
            SqlCommand _SQLCommand = new SqlCommand();
            // Reset so that after the call it holds only an identity generated by this batch, or 0
            // if there was none.
            intIdentity = 0;
            
            _answer = false;
            if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
            // One transaction covers the whole queue, so any failing statement undoes every
            // earlier one.
            SqlTransaction _transaction = _DBConnection.BeginTransaction();
            _SQLCommand.Connection = _DBConnection;
            _SQLCommand.Transaction = _transaction;
            try
            {
                while (SQL.Count > 0)
                {
                    // Each statement is dequeued before it runs, so after a failure the queue
                    // still holds only the statements that never ran.
                    _SQLCommand.CommandText = SQL.Dequeue();
                    _SQLCommand.ExecuteNonQuery();
                    if (incAutoIncrement)
                    {
                        _SQLCommand.CommandText = "SELECT @@IDENTITY AS IDNUMBER";
                        // NULL while no statement of the session has made an identity.
                        object _identity = _SQLCommand.ExecuteScalar();
                        // A NULL result leaves the previous value, so intIdentity ends as the last
                        // non-null identity read during the batch.
                        if (!(_identity is DBNull)) intIdentity = Convert.ToInt32(_identity);
                    }
                }
                // An empty queue reaches this point directly, commits an empty transaction and
                // returns true.
                _answer = true;
                _transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _answer = false;
                _transaction.Rollback();
                // The reported text is whatever the command held when the error occurred, which
                // may be the identity query rather than the failing statement.
                ErrorReporter.sendErrorReport("Unable to Process  SQL Server DB Batch Command\r\n" + _SQLCommand.CommandText + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }
            _transaction.Dispose();
            _SQLCommand.Dispose();
            return _answer;            
        }

        public override Boolean executeBatch(Queue<DbCommand> SQL)
        {
            Boolean _answer=false;
            SqlCommand _SQLCommand = new SqlCommand();
            
            if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
            SqlTransaction _transaction = _DBConnection.BeginTransaction();
            try
            {
                while (SQL.Count > 0)
                {
                    // Each queued command is attached to this connection and transaction in turn;
                    // only the command held last is disposed at the end.
                    _SQLCommand = (SqlCommand)SQL.Dequeue();
                    _SQLCommand.Connection = _DBConnection;
                    _SQLCommand.Transaction = _transaction;
                    _SQLCommand.ExecuteNonQuery();
                }
                _answer = true;
                _transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _answer = false;
                _transaction.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process  SQL Server DB Batch Command\r\n" + _SQLCommand.CommandText + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }
            _transaction.Dispose();
            _SQLCommand.Dispose();
            return _answer;
        }

        public override Boolean executeDBCommand(DbCommand dbCommand)
        {
            SqlCommand _SQLCommand = (SqlCommand)dbCommand;
            SqlTransaction _transaction;
            Boolean _answer = false;
            
            if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
            _transaction = _DBConnection.BeginTransaction();
            try
            {
                // A single statement still runs in its own transaction, so it is rolled back if
                // ExecuteNonQuery throws.
                _SQLCommand.Transaction = _transaction;
                _SQLCommand.Connection = _DBConnection;
                _SQLCommand.ExecuteNonQuery();
                _transaction.Commit();
                _answer = true;
                _DBConnection.Close();
            }
            catch (Exception Ex)
            {
                _transaction.Rollback();
                _answer = false;
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Command\r\n" + _SQLCommand.CommandText + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }
            _SQLCommand.Dispose();
            return _answer;
            
        }

        public override Boolean executeDBCommand(String SQL)
        {
            // Wraps the text in a new command so it shares the transaction, error reporting and
            // disposal of the command overload.
            return executeDBCommand(new SqlCommand(SQL));
        }
        
        public override Int32 executeDBCommandRowsAffected(String SQL)
        {
            // Unlike the other write methods, this one uses no transaction and does not dispose
            // its command.
            Int32 _answer;
            
            SqlCommand _SQLCommand = new SqlCommand(SQL);
            try
            {
                if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
                _SQLCommand.Connection = _DBConnection;
                // ExecuteNonQuery also returns -1 for statements other than INSERT, UPDATE and
                // DELETE, so -1 does not by itself mean the failure path below ran.
                _answer = _SQLCommand.ExecuteNonQuery();
            }
            catch (Exception Ex)
            {
                _answer = -1;
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Command\r\n" + _SQLCommand.CommandText + "\r\n" + Ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed) { _DBConnection.Close(); }
            }
            return _answer;
            
        }

        /// <summary>
        /// Returns the tables of the connected database
        /// </summary>
        /// <returns></returns>
        public override System.Data.DataTable ShowTables()
        {
            if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
            // Returns the "Tables" schema collection without filtering, as the provider builds it.
            DataTable _result = _DBConnection.GetSchema("Tables");
            _DBConnection.Close();
            return _result;
        }
        
        /// <summary>
        /// This function checks to see if a specified table exists within a DB
        /// </summary>
        /// <param name="TableName">Name of the table to check for existence</param>
        /// <returns>Boolean</returns>
        public override Boolean TableExists(String TableName)
        {
            Boolean _result = false;

            if (_DBConnection.State != ConnectionState.Open) { _DBConnection.Open(); }
            // The restriction values are catalog, owner and table name; the null entries do not
            // filter, so a table of that name under any owner counts.
            DataTable _schematable = _DBConnection.GetSchema("TABLES", new string[3] {null,null,TableName});
            _DBConnection.Close();
            if (_schematable.Rows.Count > 0)
            {
                _result = true;
            }
            return _result;
        }

        public Boolean BulkCopy(DataTable Data)
        {
            Boolean _result;

            try
            {
                // Uses a separate connection built from the same string, so the shared
                // connection's state does not matter here.
                using (SqlBulkCopy _bulkcopy = new SqlBulkCopy(_ConnectionString))
                {
                    // Rows are sent 100 at a time, and the whole copy must finish within 5 seconds
                    // or it throws and false is returned.
                    _bulkcopy.BatchSize = 100;
                    _bulkcopy.BulkCopyTimeout = 5;
                    // The DataTable's own name selects the destination table, so it must match an
                    // existing table on the server.
                    _bulkcopy.DestinationTableName = Data.TableName;
                    _bulkcopy.WriteToServer(Data);
                    _bulkcopy.Close();
                }
                _result = true;
            }
            catch (Exception Ex)
            {
                _result = false;
                ErrorReporter.sendErrorReport("Unable to Process SQL Server Bulk Copy\r\n" + Data.TableName + "\r\n" + Ex.Message, "", "Application Error");
            }
            return _result;
        }
    }
}
