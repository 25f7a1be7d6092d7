/*
 * Implements the DB operations for MySQL through one MySqlConnection per object. Each method opens
 * the connection if it is not already open, does its work, and closes it again on its normal path.
 * Most failures are reported through ErrorReporter.sendErrorReport and turned into a sentinel
 * return value instead of an exception. Inserts and batches wrap their statements in a transaction
 * that is rolled back on error. The insert methods and the string batch leave the last generated
 * key in intIdentity for callers to read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using MySql.Data.Common;

namespace DBAccess
{
    public class mySQL : DB
    {
        private MySqlConnection _DBConnection;

        /// <summary>
        /// Reads server, database, user and password from ConfigReader and always puts credentials
        /// into the connection string, even when they are empty. Config and Reporter are assigned
        /// only while still null, so an instance set earlier is kept.
        /// </summary>
        public mySQL()
        {
            if (Config == null) Config = ConfigReader.getInstance;
            _DBServer = ConfigReader.dbServer;
            _DatabaseName = ConfigReader.dbName;
            _DBUserName = ConfigReader.dbUserName;
            _DBPassword = ConfigReader.dbPassword;

            if (Reporter == null)
            {
                Reporter = ErrorReporter.getInstance;
            }

            // Example: server "db1", user "app", password "pw" and database "shop" give
            // "Server=db1;Uid=app;Pwd=pw;Database=shop;".
            _ConnectionString = "Server=" + _DBServer + ";Uid=" + _DBUserName + ";Pwd=" + _DBPassword + ";Database=" + _DatabaseName + ";";
            _DBConnection = new MySqlConnection();
            _DBConnection.ConnectionString = _ConnectionString;
        }

        /// <summary>
        /// Builds a connection string without Uid or Pwd, and reads from ConfigReader the SMTP
        /// server and address used for error reports.
        /// </summary>
        public mySQL(string Server, string Database)
        {
            _DBServer = Server;
            _DatabaseName = Database;
            _ConnectionString = "Server=" + _DBServer + ";Database=" + _DatabaseName + ";";
            _DBConnection = new MySqlConnection(_ConnectionString);
            Config = ConfigReader.getInstance;
            _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            if (Reporter == null)
            {
                Reporter = ErrorReporter.getInstance;
            }
        }

        public mySQL(string Server, string Database, string UserName, string Password)
        {
            _DBServer = Server;
            _DatabaseName = Database;
            _DBUserName = UserName;
            _DBPassword = Password;
            // Credentials are left out only when both are empty; user "app" with an empty password
            // still yields "Uid=app;Pwd=;".
            if ((_DBUserName == "") && (_DBPassword == ""))
            {
                _ConnectionString = "Server=" + _DBServer + ";Database=" + _DatabaseName + ";";
            }
            else
            {
                _ConnectionString = "Server=" + _DBServer + ";Uid=" + _DBUserName + ";Pwd=" + _DBPassword + ";Database=" + _DatabaseName + ";";
            }
            _DBConnection = new MySqlConnection(_ConnectionString);
            _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            if (Reporter == null)
            {
                Reporter = ErrorReporter.getInstance;
            }
        }

        /// <summary>
        /// Reports whether the server answers SELECT NOW() with a date later than 1900-01-01, which
        /// is the value getScalarDate returns on failure. A failed query still sends an error
        /// report, because the alert flag is passed as true.
        /// </summary>
        public override bool PingDB()
        {
            bool blnSuccess = false;
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                DateTime ServerDate = new DateTime(1900, 1, 1);
                ServerDate = getScalarDate("SELECT NOW()", true);
                if (ServerDate > new DateTime(1900, 1, 1))
                {
                    blnSuccess = true;
                }
                _DBConnection.Close();
            }
            catch
            {
                blnSuccess = false;
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return blnSuccess;
        }

        public override DataTable Query(string SQL)
        {
            // Returns a table named "Result" on success. On failure the table is named "Empty",
            // the error is reported together with the SQL text, and no exception reaches the
            // caller, so callers must check TableName.
            DataTable dtResult = new DataTable();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                MySqlDataAdapter Adapter = new MySqlDataAdapter();
                Adapter.SelectCommand = new MySqlCommand(SQL, _DBConnection);
                Adapter.Fill(dtResult);
                dtResult.TableName = "Result";
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                dtResult.TableName = "Empty";
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message, "", "Application Error");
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
            return dtResult;
        }

        /// <summary>
        /// Runs each queued query in turn and consumes both queues. Every query dequeues one name
        /// from TableNames whether it succeeds or fails, so names stay paired with their queries.
        /// Failed queries are reported and left out of the DataSet; for example, queries A, B and C
        /// named a, b and c, where B fails, give a DataSet holding only tables a and c.
        /// </summary>
        public override DataSet Query(Queue<string> SQL, Queue<string> TableNames)
        {
            DataSet Result = new DataSet();
            String strSQL = "";
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                MySqlDataAdapter Adapter = new MySqlDataAdapter();
                while (SQL.Count > 0)
                {
                    DataTable dtResult = new DataTable("Empty");
                    strSQL = SQL.Dequeue();
                    try
                    {
                        Adapter.SelectCommand = new MySqlCommand(strSQL, _DBConnection);
                        Adapter.Fill(dtResult);
                        dtResult.TableName = "Result";
                    }
                    catch (Exception ex)
                    {
                        dtResult.TableName = "Empty";
                        // Discarding the failed query's name keeps the next query paired with its
                        // own name. If TableNames is already empty, this throws and the outer
                        // catch ends the whole batch.
                        TableNames.Dequeue();
                        ErrorReporter.sendErrorReport("Unable to Process MySQL DB Query Batch\r\n" + strSQL + "\r\n" + ex.Message, "", "Application Error");
                    }
                    if (dtResult.TableName != "Empty")
                    {
                        // Tables in one DataSet need distinct names, so a duplicate name throws
                        // here and the outer catch stops the remaining queries. Tables added
                        // before that point stay in the result.
                        dtResult.TableName = TableNames.Dequeue();
                        Result.Tables.Add(dtResult);
                    }
                }
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                ErrorReporter.sendErrorReport("Unable to Process MySQL DB Query Batch\r\n" + strSQL + "\r\n" + ex.Message, "", "Application Error");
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
            return Result;
        }

        /// <summary>
        /// Returns the first column of the first row as an Int32, or -1 when the query or
        /// conversion fails. A query with no rows yields 0, because Convert.ToInt32 maps null to 0.
        /// A NULL value throws on conversion and yields -1 with a report when senderrorAlert is
        /// true.
        /// </summary>
        public override int getScalarInteger(string SQL, bool senderrorAlert = true)
        {
            Int32 iReturn = -1;
            MySqlCommand DBCommand = new MySqlCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                DBCommand.Connection = _DBConnection;
                DBCommand.CommandType = CommandType.Text;
                DBCommand.CommandText = SQL;
                iReturn = Convert.ToInt32(DBCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                iReturn = -1;
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message, "", "Application Error");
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
            return iReturn;
        }

        /// <summary>
        /// Follows the same pattern with a DateTime: failure gives 1900-01-01. A query with no rows
        /// gives DateTime.MinValue, which is earlier still and so also fails the PingDB check.
        /// </summary>
        public override DateTime getScalarDate(string SQL, bool senderrorAlert = true)
        {
            DateTime dtReturn = new DateTime(1900, 1, 1);
            MySqlCommand DBCommand = new MySqlCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                DBCommand.Connection = _DBConnection;
                DBCommand.CommandType = CommandType.Text;
                DBCommand.CommandText = SQL;
                dtReturn = Convert.ToDateTime(DBCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                dtReturn = new DateTime(1900, 1, 1);
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message, "", "Application Error");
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
            return dtReturn;
        }

        /// <summary>
        /// Returns the scalar as text. No rows and a NULL value both give an empty string, because
        /// Convert.ToString maps null and DBNull to "". The literal "Error" is therefore the only
        /// sign of failure.
        /// </summary>
        public override string getScalarString(string SQL, bool senderrorAlert = true)
        {
            string strReturn;
            MySqlCommand DBCommand = new MySqlCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                DBCommand.Connection = _DBConnection;
                DBCommand.CommandType = CommandType.Text;
                DBCommand.CommandText = SQL;
                strReturn = Convert.ToString(DBCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                strReturn = "Error";
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Query\r\n" + SQL + "\r\n" + ex.Message, "", "Application Error");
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
            return strReturn;
        }

        /// <summary>
        /// Runs an INSERT and reads LAST_INSERT_ID() inside one transaction on the same open
        /// connection, because MySQL keeps that value per connection and it must be read before
        /// Close. The new key is returned and stored in intIdentity. On failure the transaction is
        /// rolled back, the error is reported, 0 is returned, and intIdentity keeps its old value.
        /// </summary>
        public override Int32 executeAutoIncInsertCommand(string SQL)
        {
            MySqlCommand DBCommand = new MySqlCommand();
            // Open and BeginTransaction sit outside the try, so a connection failure is thrown to
            // the caller rather than reported.
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            MySqlTransaction Transaction = _DBConnection.BeginTransaction();
            Int32 intResult = 0;
            try
            {
                DBCommand.Connection = _DBConnection;
                DBCommand.Transaction = Transaction;
                DBCommand.CommandType = CommandType.Text;
                DBCommand.CommandText = SQL;
                DBCommand.ExecuteNonQuery();
                DBCommand.CommandText = "SELECT LAST_INSERT_ID() AS IDNUMBER";
                intResult = Convert.ToInt32(DBCommand.ExecuteScalar());
                intIdentity = intResult;
                Transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                Transaction.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Auto INC INSERT\r\n" + SQL + "\r\n" + ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            DBCommand.Dispose();
            return intResult;
        }

        /// <summary>
        /// Works like the string overload but takes a prepared command, which must be a
        /// MySqlCommand or the cast throws before any work is done. The command's text is replaced
        /// by the LAST_INSERT_ID query and the command is disposed, so the caller cannot reuse it.
        /// </summary>
        public override Int32 executeAutoIncInsertCommand(DbCommand dbCommand)
        {
            MySqlCommand DBCommand = (MySqlCommand)dbCommand;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            MySqlTransaction Transaction = _DBConnection.BeginTransaction();
            Int32 intResult = 0;
            try
            {
                DBCommand.Connection = _DBConnection;
                DBCommand.Transaction = Transaction;
                DBCommand.ExecuteNonQuery();
                DBCommand.CommandText = "SELECT LAST_INSERT_ID() AS IDNUMBER";
                intResult = Convert.ToInt32(DBCommand.ExecuteScalar());
                intIdentity = intResult;
                Transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                Transaction.Rollback();
                // If the insert itself failed, CommandText still holds the insert; if the key
                // query failed, the report shows that query instead.
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Auto INC INSERT\r\n" + DBCommand.CommandText + "\r\n" + ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            DBCommand.Dispose();
            return intResult;
        }

        /// <summary>
        /// Runs all queued statements in one transaction and empties the queue; any failure rolls
        /// back every statement already run and returns false. When incAutoIncrement is true,
        /// LAST_INSERT_ID() is read after each statement, so intIdentity ends as the key from the
        /// last one; when the flag is false it stays 0. An empty queue commits nothing and returns
        /// true.
        /// </summary>
        public override bool executeBatch(Queue<string> SQL, bool incAutoIncrement = true)
        {
            bool blnResult;
            MySqlCommand DBCommand = new MySqlCommand();
            intIdentity = 0;
            blnResult = false;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            MySqlTransaction Transaction = _DBConnection.BeginTransaction();
            DBCommand.Connection = _DBConnection;
            DBCommand.Transaction = Transaction;
            try
            {
                while (SQL.Count > 0)
                {
                    // On failure, the statements not yet dequeued stay in the caller's queue, and
                    // the report shows whichever statement or key query was running.
                    DBCommand.CommandText = SQL.Dequeue();
                    DBCommand.ExecuteNonQuery();
                    if (incAutoIncrement)
                    {
                        DBCommand.CommandText = "SELECT LAST_INSERT_ID() AS IDNUMBER";
                        intIdentity = Convert.ToInt32(DBCommand.ExecuteScalar());
                    }
                }
                blnResult = true;
                Transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                blnResult = false;
                Transaction.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Batch Command\r\n" + DBCommand.CommandText + "\r\n" + ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            Transaction.Dispose();
            DBCommand.Dispose();
            return blnResult;
        }
        /// <summary>
        /// Runs each queued command on this connection inside one transaction, attaching both to
        /// each command before it executes, so commands may arrive without a connection. Every
        /// command must be a MySqlCommand, or the cast throws and the batch rolls back. Only the
        /// command held at the end is disposed, and an empty queue returns true.
        /// </summary>
        public override bool executeBatch(Queue<DbCommand> SQL)
        {
            bool blnResult = false;
            MySqlCommand DBCommand = new MySqlCommand();
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            MySqlTransaction Transaction = _DBConnection.BeginTransaction();
            try
            {
                while (SQL.Count > 0)
                {
                    DBCommand = (MySqlCommand)SQL.Dequeue();
                    DBCommand.Connection = _DBConnection;
                    DBCommand.Transaction = Transaction;
                    DBCommand.ExecuteNonQuery();
                }
                blnResult = true;
                Transaction.Commit();
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                blnResult = false;
                Transaction.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Batch Command\r\n" + DBCommand.CommandText + "\r\n" + ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            Transaction.Dispose();
            DBCommand.Dispose();
            return blnResult;
        }

        /// <summary>
        /// Executes one prepared MySqlCommand under a transaction that is committed on success and
        /// rolled back on failure, returning true or false accordingly. The command is disposed
        /// afterwards either way. The cast and Open happen before the try, so their failures reach
        /// the caller.
        /// </summary>
        public override bool executeDBCommand(DbCommand dbCommand)
        {
            MySqlCommand DBCommand = (MySqlCommand)dbCommand;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            MySqlTransaction Transaction = _DBConnection.BeginTransaction();
            bool blnResult = false;
            try
            {
                DBCommand.Connection = _DBConnection;
                DBCommand.ExecuteNonQuery();
                Transaction.Commit();
                blnResult = true;
                _DBConnection.Close();
            }
            catch (Exception ex)
            {
                Transaction.Rollback();
                blnResult = false;
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Command\r\n" + DBCommand.CommandText + "\r\n" + ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            DBCommand.Dispose();
            return blnResult;
        }

        public override bool executeDBCommand(string SQL)
        {
            // Wraps the SQL text in a new MySqlCommand and delegates to the overload above, so it
            // shares that method's transaction and error handling.
            return executeDBCommand(new MySqlCommand(SQL));
        }

        /// <summary>
        /// Returns the count from ExecuteNonQuery without using a transaction, or -1 after
        /// reporting a failure. Open sits inside the try here, so connection errors are reported
        /// too.
        /// </summary>
        public override int executeDBCommandRowsAffected(string SQL)
        {
            Int32 iRowsAffected;
            MySqlCommand DBCommand = new MySqlCommand(SQL);
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                DBCommand.Connection = _DBConnection;
                iRowsAffected = DBCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                iRowsAffected = -1;
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Command\r\n" + DBCommand.CommandText + "\r\n" + ex.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return iRowsAffected;
        }

        /// <summary>
        /// Looks the name up in the "TABLES" schema collection. The first two restrictions are
        /// null, so only the table name filters the rows, and any match returns true. Nothing is
        /// caught, so schema errors reach the caller.
        /// </summary>
        public override bool TableExists(string TableName)
        {
            bool blnResult = false;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            DataTable Table = _DBConnection.GetSchema("TABLES", new string[] { null, null, TableName });
            _DBConnection.Close();
            if (Table.Rows.Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// Returns the "Tables" schema collection with no restrictions, opening and closing the
        /// connection around the call; errors are not caught.
        /// </summary>
        public override DataTable ShowTables()
        {
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            DataTable Table = _DBConnection.GetSchema("Tables");
            _DBConnection.Close();
            return Table;
        }
    }
}
