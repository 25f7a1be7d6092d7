/*
 * Chooses and creates a database connection based on the configured database type. The private
 * constructor copies settings from ConfigReader into static fields, so Instance must be read
 * before getDBConnection or NowString can see them; until then the type is null. For SQLite, a
 * database file is set up next to the running assembly if none exists.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;

using DBAccess;

namespace CaldeVan.Data
{
    public class DBFactory
    {

        private static DBFactory instance;
        private static Object syncRoot = new Object();

        private static string _DBType;
        private static string _DBServer;
        private static string _DBName;
        private static string _DBUsername;
        private static string _DBPassword;
        private static string _SMTPServer;
        private static string _errorAlertEmailAddress;
        private static bool _dbIntegratedSecurity;

        private static string _MumName;

        private DBFactory()
        {
            ConfigReader config = ConfigReader.getInstance;
            _DBType = ConfigReader.dbType;
            _DBServer = ConfigReader.dbServer;
            _DBName = ConfigReader.dbName;
            _DBUsername = ConfigReader.dbUserName;
            _DBPassword = ConfigReader.dbPassword;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            _SMTPServer = ConfigReader.ErrorReportSMTPServer;
            _dbIntegratedSecurity = ConfigReader.dbIntegratedSecurity;
        }

        public static DBFactory Instance
        {
            get
            {
                // The first check avoids taking the lock once the instance exists. The second
                // check, inside the lock, makes two threads arriving together create only one
                // instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new DBFactory();
                    }
                }
                return instance;
            }
        }
        public static DB getDBConnection()
        {
            DB Connection = null;
            // A null type, as before Instance is first read, or any unknown type falls to the
            // default parameterless MSSQL connection.
            switch (_DBType)
            {
                case "SQLite":
                    checkDBCreate();
                    // Stored credentials are used only when both user name and password are
                    // non-empty.
                    if (_DBUsername != "" && _DBPassword != "")
                    {
                        Connection = new SQLite(DBFactory._DBServer, DBFactory._DBName, DBFactory._DBUsername, DBFactory._DBPassword);
                    }
                    else
                    {
                        Connection = new SQLite();
                    }
                    break;
                case "MSSQL":
                    // For the network types, the result is null when no network is available, so
                    // callers must handle null.
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        if (_dbIntegratedSecurity)
                        {
                            Connection = new MSSQL();
                        }
                        else
                        {
                            Connection = new MSSQL(_DBServer, _DBName, _DBUsername, _DBPassword);
                        }
                    }
                    break;
                case "MySQL":
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        Connection = new mySQL(_DBServer, _DBName, _DBUsername, _DBPassword);
                    }
                    break;
                default:
                    Connection = new MSSQL();
                    break;
            }
            return Connection;
        }

        private static void checkDBCreate()
        {
            // The path is the running assembly's folder, a backslash, the configured name, and
            // ".db".
            string DBFileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + _DBName + ".db";
            if (!File.Exists(DBFileName))
            {
                new SetupSQLite(DBFileName);
            }
        }
        public static string NowString()
        {
            // SQLite gets "yyyy-MM-ddTHH:mm:ss" with a T separator; other types get a space. Both
            // use local time.
            if (_DBType == "SQLite")
            {
                DateTime Now = DateTime.Now;
                return Now.ToString("yyyy-MM-dd") + "T" + Now.ToString("HH:mm:ss");
            }
            return (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
}
