/*
 * Wraps a SQLite database file behind the shared DB base class and runs queries, scalar lookups,
 * inserts and batches over a single connection field. Each constructor builds a connection string
 * and, where it checks the folder, creates the file if it is missing. Every operation opens the
 * connection if it is not open and closes it when it finishes, so calling one method inside
 * another closes the outer caller's connection. Failures are mostly caught and sent through
 * ErrorReporter, and a sentinel value is returned instead of the exception. Identity values from
 * inserts are stored in the base class's intIdentity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Reflection;

namespace DBAccess
{
    public class SQLite : DBAccess.DB
    {
        /// <summary>
        /// Assigned only by a constructor and only when its folder check passes; every method below
        /// reads its State without a null check.
        /// </summary>
        private System.Data.SQLite.SQLiteConnection _DBConnection;

        /// <summary>
        /// Reads server, name and credentials from ConfigReader, then places the file next to the
        /// executing assembly. For example, with the assembly in folder D and dbName "main", the
        /// file is D\main.db.
        /// </summary>
        public SQLite()
        {
            if (Config == null) Config = ConfigReader.getInstance;
            _DBServer = ConfigReader.dbServer;
            _DatabaseName = ConfigReader.dbName;
            _DBUserName = ConfigReader.dbUserName;
            _DBPassword = ConfigReader.dbPassword;

            string dbFileFolder = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            string DBFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + _DatabaseName + ".db";

            if (Directory.Exists(dbFileFolder) == true)
            {
                // Reporter is set only when the folder exists, and the file is created before the
                // connection is built.
                if (Reporter == null) Reporter = ErrorReporter.getInstance;
                if (File.Exists(DBFilePath) == false)
                {
                    System.Data.SQLite.SQLiteConnection.CreateFile(DBFilePath);
                }
                _ConnectionString = "Data Source=" + DBFilePath + ";Version=3;Compress=True;";
                // The Password key is added only for a non-empty password, so a blank config value
                // gives an unencrypted connection string.
                if (_DBPassword != "")
                {
                    _ConnectionString = _ConnectionString + "Password=" + _DBPassword + ";";
                }
                _DBConnection = new System.Data.SQLite.SQLiteConnection();
                _DBConnection.ConnectionString = _ConnectionString;
            }
        }

        /// <summary>
        /// The Server argument is not read, and both _DBServer and _DatabaseName receive the full
        /// file path rather than the bare name.
        /// </summary>
        public SQLite(string Server, string Database)
        {
            string dbFileFolder = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            string DBFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + Database + ".db";

            if (Directory.Exists(dbFileFolder) == true)
            {
                if (File.Exists(DBFilePath) == false)
                {
                    System.Data.SQLite.SQLiteConnection.CreateFile(DBFilePath);
                }
                _ConnectionString = "Data Source=" + DBFilePath + ";Version=3;Compress=True;";
                _DBServer = DBFilePath;
                _DatabaseName = DBFilePath;
                _DBConnection = new System.Data.SQLite.SQLiteConnection(_ConnectionString);
                Config = ConfigReader.getInstance;
                _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
                _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
                if (Reporter == null) Reporter = ErrorReporter.getInstance;
            }
        }

        /// <summary>
        /// Uses the given path as is, and the folder part must already exist. Constructing the
        /// connection object before the file exists is harmless because it is not opened here.
        /// </summary>
        public SQLite(string DBFilePath)
        {
            string dbFileFolder = Path.GetDirectoryName(DBFilePath);
            if (Directory.Exists(dbFileFolder) == true)
            {
                _ConnectionString = "Data Source=" + DBFilePath + ";Version=3;Compress=True;";
                _DBConnection = new System.Data.SQLite.SQLiteConnection(_ConnectionString);
                if (File.Exists(DBFilePath) == false)
                {
                    System.Data.SQLite.SQLiteConnection.CreateFile(DBFilePath);
                }
                Config = ConfigReader.getInstance;
                _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
                _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
                if (Reporter == null) Reporter = ErrorReporter.getInstance;
            }
        }

        /// <summary>
        /// Performs no folder check and creates no file. The path is built from Database next to
        /// the assembly, and the Server argument is not read.
        /// </summary>
        public SQLite(string Server, string Database, string UserName, string Password)
        {
            _DBServer = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + Database + ".db";
            _DatabaseName = Database;
            _DBUserName = UserName;
            _DBPassword = Password;
            // The Password key is appended when either the user name or the password is non-empty.
            // For example, UserName "u" with Password "" yields "...Compress=True;Password=;".
            if (_DBUserName == "" && _DBPassword == "")
            {
                _ConnectionString = "Data Source=" + _DBServer + ";Version=3;Compress=True;";
            }
            else
            {
                _ConnectionString = "Data Source=" + _DBServer + ";Version=3;Compress=True;" + "Password=" + _DBPassword + ";";
            }
            _DBConnection = new System.Data.SQLite.SQLiteConnection(_ConnectionString);
            _errorSMTPServer = ConfigReader.ErrorReportSMTPServer;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            if (Reporter == null) Reporter = ErrorReporter.getInstance;
        }

        /// <summary>
        /// Returns true only if the database answers with a date later than the 1900-01-01 sentinel
        /// that getScalarDate returns on failure. A failing ping is therefore also reported through
        /// getScalarDate's default error alert.
        /// </summary>
        public override bool PingDB()
        {
            bool boolReturnValue = false;
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                DateTime SQLDate = new DateTime(1900, 1, 1);
                // getScalarDate reuses the already-open connection and closes it itself, so the
                // Close below runs on a closed connection.
                SQLDate = this.getScalarDate("SELECT datetime('now')");
                if (SQLDate > new DateTime(1900, 1, 1)) boolReturnValue = true;
                _DBConnection.Close();
            }
            catch
            {
                boolReturnValue = false;
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return boolReturnValue;
        }

        /// <summary>
        /// Returns a table named "Result" on success and "Empty" after any error. Callers can use
        /// the name to tell a failed query from one that returned zero rows.
        /// </summary>
        public override DataTable Query(string SQL)
        {
            DataTable resultTable = new DataTable();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                System.Data.SQLite.SQLiteDataAdapter dataAdapter = new System.Data.SQLite.SQLiteDataAdapter();
                dataAdapter.SelectCommand = new System.Data.SQLite.SQLiteCommand(SQL, this._DBConnection);
                dataAdapter.Fill(resultTable);
                resultTable.TableName = "Result";
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                resultTable.TableName = "Empty";
                // The exception is reported rather than rethrown, so the caller only sees the
                // "Empty" table name.
                ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + DBException.Message, "", "Application Error");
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
            return resultTable;
        }

        /// <summary>
        /// Runs each dequeued statement and pairs its result with the next name from TableNames, so
        /// both queues must hold the same count in the same order. Both queues are drained by the
        /// call.
        /// </summary>
        public override DataSet Query(Queue<string> SQL, Queue<string> TableNames)
        {
            DataSet resultDataSet = new DataSet();
            string command = "";
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }

                System.Data.SQLite.SQLiteDataAdapter dataAdapter = new System.Data.SQLite.SQLiteDataAdapter();
                while (SQL.Count > 0)
                {
                    // A fresh table for each statement means one failed statement does not keep
                    // rows from a previous one.
                    DataTable resultTable = new DataTable("Empty");
                    command = SQL.Dequeue();
                    try
                    {
                        dataAdapter.SelectCommand = new System.Data.SQLite.SQLiteCommand(command, this._DBConnection);
                        dataAdapter.Fill(resultTable);
                        resultTable.TableName = "Result";
                    }
                    catch (Exception DBException)
                    {
                        resultTable.TableName = "Empty";
                        // A failed statement still consumes its name, which keeps the later names
                        // aligned with their statements. The failed table is not added to the
                        // DataSet.
                        TableNames.Dequeue();
                        ErrorReporter.sendErrorReport("Unable to Process SQL Lite DB Query Batch\r\n" + command + "\r\n" + DBException.Message, "", "Application Error");
                    }
                    // Only tables renamed to "Result" by a successful Fill reach this branch, so
                    // the DataSet holds only successful results under their caller-supplied names.
                    if (resultTable.TableName != "Empty")
                    {
                        resultTable.TableName = TableNames.Dequeue();
                        resultDataSet.Tables.Add(resultTable);
                    }
                }
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                // Reached when opening fails or when TableNames runs out. Tables added so far are
                // still returned.
                ErrorReporter.sendErrorReport("Unable to Process SQL Lite DB Query Batch\r\n" + command + "\r\n" + DBException.Message, "", "Application Error");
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
            return resultDataSet;
        }

        /// <summary>
        /// Returns -1 on any error. A query that yields no row gives ExecuteScalar null, which
        /// Convert.ToInt32 turns into 0, whereas a NULL column value (DBNull) throws and becomes
        /// -1.
        /// </summary>
        public override int getScalarInteger(string SQL, bool senderrorAlert = true)
        {
            int integerReturnValue = -1;
            SQLiteCommand scalarCommand = new SQLiteCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                scalarCommand.Connection = this._DBConnection;
                scalarCommand.CommandType = CommandType.Text;
                scalarCommand.CommandText = SQL;
                integerReturnValue = Convert.ToInt32(scalarCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                integerReturnValue = -1;
                // senderrorAlert lets callers probe a query quietly; the -1 sentinel is returned
                // either way.
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + DBException.Message, "", "Application Error");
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
            return integerReturnValue;
        }

        /// <summary>
        /// Returns 1900-01-01 on any error, the same sentinel PingDB compares against. SQLite's
        /// datetime() yields text such as "YYYY-MM-DD HH:MM:SS", which Convert.ToDateTime parses.
        /// </summary>
        public override DateTime getScalarDate(string SQL, bool senderrorAlert = true)
        {
            DateTime dateReturnValue = new System.DateTime(1900, 1, 1);
            SQLiteCommand scalarCommand = new SQLiteCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                scalarCommand.Connection = this._DBConnection;
                scalarCommand.CommandType = CommandType.Text;
                scalarCommand.CommandText = SQL;
                dateReturnValue = Convert.ToDateTime(scalarCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                dateReturnValue = new System.DateTime(1900, 1, 1);
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + DBException.Message, "", "Application Error");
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
            return dateReturnValue;
        }

        /// <summary>
        /// Returns the literal "Error" on failure. A missing row or a NULL value converts to an
        /// empty string, so "" means no value while "Error" means the call failed.
        /// </summary>
        public override string getScalarString(string SQL, bool senderrorAlert = true)
        {
            string stringReturnValue;
            SQLiteCommand scalarCommand = new SQLiteCommand();
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                scalarCommand.Connection = this._DBConnection;
                scalarCommand.CommandType = CommandType.Text;
                scalarCommand.CommandText = SQL;
                stringReturnValue = Convert.ToString(scalarCommand.ExecuteScalar());
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                stringReturnValue = "Error";
                if (senderrorAlert) ErrorReporter.sendErrorReport("Unable to Process SQL Server DB Query\r\n" + SQL + "\r\n" + DBException.Message, "", "Application Error");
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
            return stringReturnValue;
        }

        /// <summary>
        /// Runs the insert and reads last_insert_rowid in one transaction on the same open
        /// connection. The rowid is tracked per connection, so reading it after a close or on
        /// another connection would not give this insert's id. Returns 0 on failure.
        /// </summary>
        public override int executeAutoIncInsertCommand(string SQL)
        {
            SQLiteCommand insertCmd = new SQLiteCommand();
            int newIdentity = 0;
            // Opening happens outside the try, so a failure to open propagates to the caller
            // instead of being reported.
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            SQLiteTransaction trn = _DBConnection.BeginTransaction();
            try
            {
                insertCmd.Connection = this._DBConnection;
                insertCmd.Transaction = trn;
                insertCmd.CommandType = CommandType.Text;
                insertCmd.CommandText = SQL;
                insertCmd.ExecuteNonQuery();
                insertCmd.CommandText = "SELECT last_insert_rowid() AS IDNUMBER";
                newIdentity = System.Convert.ToInt32(insertCmd.ExecuteScalar());
                // The id is also kept in intIdentity for callers that read it from the base class
                // after the call.
                base.intIdentity = newIdentity;
                trn.Commit();
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                trn.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Auto INC INSERT\r\n" + SQL + "\r\n" + DBException.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            insertCmd.Dispose();
            return newIdentity;
        }

        /// <summary>
        /// The caller's command is repointed to this connection, its CommandText is overwritten
        /// with the rowid query, and it is disposed, so it cannot be reused afterwards.
        /// </summary>
        public override int executeAutoIncInsertCommand(System.Data.Common.DbCommand dbCommand)
        {
            SQLiteCommand insertCmd = (SQLiteCommand)dbCommand;
            int newIdentity = 0;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            SQLiteTransaction trn = _DBConnection.BeginTransaction();
            try
            {
                insertCmd.Connection = this._DBConnection;
                insertCmd.Transaction = trn;
                insertCmd.ExecuteNonQuery();
                insertCmd.CommandText = "SELECT last_insert_rowid() AS IDNUMBER";
                newIdentity = System.Convert.ToInt32(insertCmd.ExecuteScalar());
                base.intIdentity = newIdentity;
                trn.Commit();
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                trn.Rollback();
                // If the rowid step failed, the reported text is the rowid query rather than the
                // original insert.
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Auto INC INSERT\r\n" + insertCmd.CommandText + "\r\n" + DBException.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            insertCmd.Dispose();
            return newIdentity;
        }

        /// <summary>
        /// Executes every queued statement in one transaction, so either all commit or all roll
        /// back. The queue is drained, and on failure the statements not yet run stay in it. An
        /// empty queue commits nothing and returns true.
        /// </summary>
        public override bool executeBatch(Queue<string> SQL, bool incAutoIncrement = true)
        {
            bool resultBool;
            SQLiteCommand insertCmd = new SQLiteCommand();
            // intIdentity is reset so that a batch with incAutoIncrement false, or one that fails
            // early, leaves 0 rather than a stale id.
            base.intIdentity = 0;
            resultBool = false;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            SQLiteTransaction trn = _DBConnection.BeginTransaction();
            insertCmd.Connection = this._DBConnection;
            insertCmd.Transaction = trn;
            try
            {
                while (SQL.Count > 0)
                {
                    insertCmd.CommandText = SQL.Dequeue();
                    insertCmd.ExecuteNonQuery();
                    // Each statement overwrites intIdentity, so after inserts producing rowids 7,
                    // 8 and 9 it holds 9. A non-insert statement leaves last_insert_rowid at the
                    // previous insert's value.
                    if (incAutoIncrement == true)
                    {
                        // The command object is shared, and the next loop pass replaces this text
                        // with the next queued statement.
                        insertCmd.CommandText = "SELECT last_insert_rowid() AS IDNUMBER";
                        base.intIdentity = System.Convert.ToInt32(insertCmd.ExecuteScalar());
                    }
                }
                resultBool = true;
                trn.Commit();
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                resultBool = false;
                trn.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Batch Command\r\n" + insertCmd.CommandText + "\r\n" + DBException.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            trn.Dispose();
            insertCmd.Dispose();
            return resultBool;
        }

        /// <summary>
        /// Each dequeued command is bound to this connection and transaction before it runs, so
        /// commands built without a connection work. insertCmd ends up pointing at the last command
        /// dequeued, which is the one whose text is reported on failure.
        /// </summary>
        public override bool executeBatch(Queue<System.Data.Common.DbCommand> SQL)
        {
            bool resultBool = false;
            SQLiteCommand insertCmd = new SQLiteCommand();
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            SQLiteTransaction trn = _DBConnection.BeginTransaction();
            try
            {
                while (SQL.Count > 0)
                {
                    insertCmd = (SQLiteCommand)SQL.Dequeue();
                    insertCmd.Connection = this._DBConnection;
                    insertCmd.Transaction = trn;
                    insertCmd.ExecuteNonQuery();
                }
                resultBool = true;
                trn.Commit();
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                resultBool = false;
                trn.Rollback();
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server DB Batch Command\r\n" + insertCmd.CommandText + "\r\n" + DBException.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            trn.Dispose();
            insertCmd.Dispose();
            return resultBool;
        }

        /// <summary>
        /// Wraps a single command in a transaction and returns true on commit or false after a
        /// rollback. The command is disposed afterwards.
        /// </summary>
        public override bool executeDBCommand(System.Data.Common.DbCommand dbCommand)
        {
            SQLiteCommand cmd = (SQLiteCommand)dbCommand;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            SQLiteTransaction trn = _DBConnection.BeginTransaction();
            bool resultBool;
            try
            {
                cmd.Connection = this._DBConnection;
                cmd.ExecuteNonQuery();
                trn.Commit();
                resultBool = true;
                _DBConnection.Close();
            }
            catch (Exception DBException)
            {
                trn.Rollback();
                resultBool = false;
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Command\r\n" + cmd.CommandText + "\r\n" + DBException.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            cmd.Dispose();
            return resultBool;
        }

        /// <summary>
        /// Builds a connectionless command from the text; the overload above attaches the
        /// connection.
        /// </summary>
        public override bool executeDBCommand(string SQL)
        {
            return executeDBCommand(new SQLiteCommand(SQL));
        }

        /// <summary>
        /// Runs without a transaction and returns ExecuteNonQuery's count of affected rows, or -1
        /// on error. The finally block is the only place the connection is closed here.
        /// </summary>
        public override int executeDBCommandRowsAffected(string SQL)
        {
            int intRetValue;
            SQLiteCommand cmd = new SQLiteCommand(SQL);
            try
            {
                if (_DBConnection.State != ConnectionState.Open)
                {
                    _DBConnection.Open();
                }
                cmd.Connection = this._DBConnection;
                intRetValue = cmd.ExecuteNonQuery();
            }
            catch (Exception DBException)
            {
                intRetValue = -1;
                ErrorReporter.sendErrorReport("Unable to Process mySQL Server Command\r\n" + cmd.CommandText + "\r\n" + DBException.Message, "", "Application Error");
            }
            finally
            {
                if (_DBConnection.State != ConnectionState.Closed)
                {
                    _DBConnection.Close();
                }
            }
            return intRetValue;
        }

        /// <summary>
        /// VACUUM rebuilds the database file to reclaim unused space. No exception handling is done
        /// here, so errors reach the caller directly.
        /// </summary>
        public void ShrinkDatabase()
        {
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            using (SQLiteCommand cmd = _DBConnection.CreateCommand())
            {
                cmd.CommandText = "vacuum;";
                cmd.ExecuteNonQuery();
            }
            _DBConnection.Close();
        }

        /// <summary>
        /// The restriction array follows the catalog, schema, table order, so only the third slot
        /// filters by name. Any matching schema row means the table exists.
        /// </summary>
        public override bool TableExists(string TableName)
        {
            bool boolReturnValue = false;
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            DataTable tableSchema;
            tableSchema = _DBConnection.GetSchema("TABLES", new string[] { null, null, TableName });
            // The connection is closed before the row count is checked; the schema DataTable is
            // already filled in memory.
            _DBConnection.Close();
            if (tableSchema.Rows.Count > 0)
            {
                boolReturnValue = true;
            }
            return boolReturnValue;
        }

        /// <summary>
        /// Returns the provider's schema table for all tables, one row per table, with the
        /// connection closed before returning.
        /// </summary>
        public override DataTable ShowTables()
        {
            if (_DBConnection.State != ConnectionState.Open)
            {
                _DBConnection.Open();
            }
            DataTable tableSchema = _DBConnection.GetSchema("Tables");
            _DBConnection.Close();
            return tableSchema;
        }
    }
}
