using System.Linq;
using System.Net.Mail;
using System;
using System.Text;
using System.Data.Odbc;
using System.Data.Sql;
using System.Data.SqlClient;

/*

This class was built to submit asynch emails reporting unhandled errors

*/
namespace DBAccess
{
    /// <summary>
    /// Singleton that holds the alert address and SMTP server, read once from config.
    /// </summary>
    public class ErrorReporter
    {
        /////////////////////
        // CONSTRUCTORS DESTROYERS 
        // SINGLETON SUPPORT
        //////////////////////////////////////////////////////////////
        #region"Code Region -> CONSTRUCTORS/DESTROYERS/ETC."
        #region"Property Vars"
        #region"Singleton Support"
        private static ErrorReporter _instance;

        private static object syncRoot = new Object();

        #endregion
        #region "Fields"
        private static string _errorAlertEmailAddress;
        private static string _SMTPServer;
        #endregion

        #region "Constructors"
        #region "Constructors -> PRIVATE"
        private ErrorReporter()
        {
            ConfigReader Config;
            Config = ConfigReader.getInstance;
            _errorAlertEmailAddress = ConfigReader.ErrorReportEmail;
            _SMTPServer = ConfigReader.ErrorReportSMTPServer;
        }
        #endregion
        #endregion
        #endregion

        #endregion

        #region "Methods"
        #region "Methods -> CLASS/MODULE"
        #region "Methods -> CLASS/MODULE -> PUBLIC"
        //Create an instance of YOUR object this program uses
        public static ErrorReporter getInstance
        {
            get
            {
                // Locks on every access, unlike the double check in ConfigReader.
                lock (syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new ErrorReporter();
                    }
                }
                return _instance;
            }
        }
        #endregion
        #endregion

        #region "Methods -> CLASS/MODULE -> FUNCTIONS -> PUBLIC"
        #region "Methods -> CLASS/MODULE -> FUNCTIONS -> PUBLIC-> PROPERTIES"
        private static void SetEmail(string errorAlertEmailAddress)
        {
            _errorAlertEmailAddress = errorAlertEmailAddress;
        }
        private static void SetSMTPServer(string SMTPServer)
        {
            _SMTPServer = SMTPServer;
        }
        #endregion

        /// <summary>
        /// Static; it makes the instance first if none exists, which reads the address and server.
        /// The same address is sender and recipient. Every exception is swallowed, so calling this
        /// from a catch block never throws.
        /// </summary>
        public static void sendErrorReport(string ErrorReport,string CC="", string MsgSubject="Application Error")
        {
            //Write the most important information rather than the simple problem
            //The peoplemust know whatpros something is called (a stack trace)
            //Information should focus on events that occured so the program can be
            //fixed to prevent the error from occuring again

            //Write an email 
            try
            {
                ErrorReporter Reporter = getInstance;
                var StrBuilder = new StringBuilder();
                StrBuilder.Append("An Error Occured for : " + DBFactory.Factory.currentUser() + " - \r\n");
                StrBuilder.Append(ErrorReport);

                var Msg = new MailMessage(_errorAlertEmailAddress,_errorAlertEmailAddress,MsgSubject,StrBuilder.ToString());
                // The CC argument actually goes to Bcc.
                if (CC != "")
                { Msg.Bcc.Add(CC); }

                var SMTP = new SmtpClient(_SMTPServer);
                // A new client per call, because one SmtpClient cannot start another SendAsync
                // while one is running. Send failures are not reported back. Both are disposed
                // once the send ends.
                SMTP.SendCompleted += (sender, e) => { Msg.Dispose(); SMTP.Dispose(); };
                SMTP.SendAsync(Msg, null);
            }
            catch
            {
            }
        }
        #endregion

        #region "Methods -> PRIVATE"

        #endregion
        #endregion

    }
}
