using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Linq;
using System.Reflection;
using System;
using System.Security.Cryptography;

/*

You can use this class to read configuration values from YOUR APPs
app.config or web.config file.  Define your key values in the
userSettings section such as

<userSettings>
    <DBAccess.My.MySettings>
        <setting name="yourKeyName" serializeAs="string">
            <value>value for your key goes here</value>
        </setting>
        ...

        ...
    </DBAccess.My.MySettings>
</userSettings>

To create your key elements, simply copy and repace the example
from above

*/


namespace DBAccess
{
    /// <summary>
    /// Singleton that reads every userSettings entry from the config file into one static
    /// dictionary. getInstance must run before GetConfigValue or any setting property, because only
    /// the constructor fills that dictionary.
    /// </summary>
    public class ConfigReader
    {

        /////////////////////
        // CONSTRUCTORS DESTROYERS 
        // SINGLETON SUPPORT
        //////////////////////////////////////////////////////////////
        #region"Code Region -> CONSTRUCTORS/DESTROYERS/ETC."
        #region"Property Vars"
        #region"Singleton Support"
        private static volatile ConfigReader _instance;
        private static object syncRoot = new Object();

        #endregion

        #region "Fields"
        /// <summary>
        /// Static, and stays null until the private constructor runs.
        /// </summary>
        private static Dictionary<string, string> _settings;
        #endregion

        #region "Properties"
        #region "Properties -> PUBLIC"

        #endregion

        #region "Properties -> CLASS/MODULE"

        #endregion
        #endregion
        #endregion

        #region "Constructors"
        #region "Constructors -> PUBLIC"
        private ConfigReader()
        {
            XmlDocument xconfig = new XmlDocument();
            XmlNode xconfigSettings;
            // XmlDocument.Load throws when the file is missing or is not well-formed XML. Nothing
            // here catches it, so the exception reaches whoever first reads getInstance.
            xconfig.Load(configFileName());

            //Get the node that container the settings
            xconfigSettings = xconfig.SelectSingleNode("/configuration/userSettings");

            //Place holder for setting variables
            _settings = new Dictionary<string, string>();
            // A config without a userSettings section gives no settings, so every default applies.
            if (xconfigSettings == null) return;

            //Start at the first child node and begin processing the child nodes
            foreach (XmlNode child in xconfigSettings.ChildNodes)
            {
                // Each child of userSettings is a settings group and each grandchild is one
                // setting. Settings from all groups go into one dictionary.
                foreach (XmlNode grandchild in child.ChildNodes)
                {
                    // The first attribute is taken as the setting name, so name has to come before
                    // serializeAs in the element. A comment has no attributes and is skipped.
                    if (grandchild.Attributes != null && grandchild.Attributes.Count > 0)
                    {
                        // Dictionary.Add below throws on a duplicate name, including the same name
                        // in two groups, and that stops the whole load.
                        string settingName;
                        string settingValue;

                        //Get the name and value for the setting
                        settingName = grandchild.Attributes[0].Value;
                        try
                        {
                            // Reads the text node inside the first child (the value element). For
                            // an empty value element that text node is null, so the catch runs. It
                            // stores the value element's own Value, which is null, and that is why
                            // the user name and password getters map null to "".
                            settingValue = grandchild.ChildNodes[0].ChildNodes[0].Value;
                        }
                        catch
                        {
                            settingValue = grandchild.ChildNodes[0].Value;
                        }

                        //Add the setting to the dictionary
                        _settings.Add(settingName, settingValue);
                    }
                }
            }
        }
        #endregion

        #region "Constructors -> CLASS/MODULE"
        #region "Constructors -> CLASS/MODULE -> PRIVATE"

        #endregion
        #endregion
        #endregion

        //Finds the name of the config file this program is using,
        //returns the exe with an extension of .exe.config if no file
        //is found in the current directory
        private static string configFileName()
        {
            string fileName = "";
            // Searches the folder of the executing assembly's module, not the current directory.
            string DirName = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string path = Path.GetDirectoryName(DirName);

            // The "*.exe.config" pattern also matches vshost files. The separate vshost list is
            // only there to give those files priority.
            var vshostConfigs = Directory.EnumerateFiles(path, "*.vshost.exe.config");
            var configs = Directory.EnumerateFiles(path, "*.exe.config");

            // Prefer the vshost files, because that's the one that is actually used when running in Visual Studio
            //  and it's also the only one that can be overwritten
            if (vshostConfigs.Count() > 0)
            {
                // With several matches, the first in enumeration order wins.
                fileName = vshostConfigs.ToArray()[0];
                
            }

            if (fileName == "" && configs.Count() > 0)
            {
                fileName = configs.ToArray()[0];
            }

            // File.Exists("") is false, so finding no file lands here.
            if (! File.Exists(fileName))
            {
                // The assembly's simple name, without version or culture. The result is a relative
                // path.
                fileName = Assembly.GetExecutingAssembly().GetName().Name + ".exe.config";
            }
            return fileName;
        }

        #endregion

        #region "Methods"
        #region "Methods -> CLASS/MODULE"
        #region "Methods -> CLASS/MODULE -> PUBLIC"

        //Create an instance of YOUR object this program uses
        public static ConfigReader getInstance
        {
            get
            {
                // Double-checked locking. The volatile field lets the unlocked first read see a
                // fully built instance.
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new ConfigReader();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns "" for a missing key and null for a key stored from an empty value element.
        /// Throws NullReferenceException if getInstance has not run yet.
        /// </summary>
        public static string GetConfigValue(string configName)
        {
            string returnValue = "";

            if (_settings.ContainsKey(configName))
            {
                _settings.TryGetValue(configName, out returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Checks for null, so it answers false before getInstance has loaded anything.
        /// </summary>
        public static bool ConfigValueExists(string configName)
        {
            if (!(_settings == null))
            {
                return _settings.ContainsKey(configName);
            }
            else
            {
                return false;
            }
        }

        #endregion
        #endregion
        #region "Methods -> PRIVATE"
        #endregion
        #endregion

        #region Methods -> FUNCTIONS
        #region "Methods -> FUNCTIONS -> PUBLIC"

        /// <summary>
        /// A null from an empty value element is passed through here, unlike dbUserName.
        /// </summary>
        public static string dbServer
        {
            get
            {
                string RetVal = "";
                if (ConfigValueExists("dbServer"))
                { RetVal = GetConfigValue("dbServer"); }
                return RetVal;
            }
        }
        public static string dbName
        {
            get
            {
                string RetVal = "";
                if (ConfigValueExists("dbName"))
                { RetVal = GetConfigValue("dbName"); }
                return RetVal;
            }
        }
        /// <summary>
        /// A missing key or an empty value gives false. Any other text goes to bool.Parse, which
        /// takes only "true" or "false" in any case and throws otherwise; a null value throws
        /// ArgumentNullException.
        /// </summary>
        public static bool dbIntegratedSecurity
        {
            get
            {
                string RetVal = "";
                if (ConfigValueExists("dbIntegratedSecurity"))
                { RetVal = GetConfigValue("dbIntegratedSecurity"); }
                else
                { RetVal = "false"; }

                if (RetVal == "")
                { return false; }
                else
                { return bool.Parse(RetVal); }
            }
        }
        /// <summary>
        /// Never returns null. The ODBC constructors compare it with "" when building the
        /// connection string.
        /// </summary>
        public static string dbUserName
        {
            get
            {
                string RetVal = "";
                if (ConfigValueExists("dbUserName"))
                { RetVal = GetConfigValue("dbUserName"); }
                if (RetVal == null)
                { RetVal = ""; }
                return RetVal;
            }
        }
        public static string dbPassword
        {
            get
            {
                string RetVal = "";
                if (ConfigValueExists("dbPassword"))
                { RetVal = GetConfigValue("dbPassword"); }
                if (RetVal == null)
                { RetVal = ""; }
                return RetVal;
            }
        }
        public static string dbType
        { 
            get
            {
                string RetVal = "";
                if (ConfigValueExists("dbType"))
                { RetVal = GetConfigValue("dbType"); }
                return RetVal;
            }
        }
        /// <summary>
        /// The key is "errorReportEmail", and the dictionary lookup is case-sensitive.
        /// </summary>
        public static string ErrorReportEmail
        {
            get
            {
                String RetVal = "";
                if (ConfigValueExists("errorReportEmail"))
                { RetVal = GetConfigValue("errorReportEmail"); }
                else
                { RetVal = "errors@reports.example"; }
                return RetVal;
            }
        }
        /// <summary>
        /// The key is "errorReportSMTP", not the property name.
        /// </summary>
        public static string ErrorReportSMTPServer
        {
            get
            {
                String RetVal = "";
                if (ConfigValueExists("errorReportSMTP"))
                { RetVal = GetConfigValue("errorReportSMTP"); }
                else
                { RetVal = "localhost"; }

                return RetVal;
            }
        }

        #endregion
        #endregion

        #region "Methods -> INLINE"
        #region "Methods -> INLINE -> PUBLIC"
        /// <summary>
        /// CSV uses chr(34) to insert a double quote into the connection string.
        /// </summary>
        public Char chr(int CharCode) { return (char)CharCode; }
        #endregion
        #endregion

    }
}
