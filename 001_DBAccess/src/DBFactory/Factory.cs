/*
 * Static helpers for the Monday of a date's week and for the current Windows user and domain
 * names.
 */
using System;
using System.Data.Odbc;

namespace DBAccess.DBFactory
{
    public abstract class Factory
    {
        #region "Methods -> FUNCTIONS"
        #region "Methods -> FUNCTIONS -> PUBLIC"
        public static DateTime MondayDate(DateTime InputDate)
        {
            // DayOfWeek counts Sunday as 0, so Monday becomes 0 and Sunday -1, wrapped to 6.
            // Example: Sunday steps back six days, Wednesday two.
            int DayOfWeek = Convert.ToInt32(InputDate.DayOfWeek) - 1;
            if (DayOfWeek < 0)
            {
                DayOfWeek = DayOfWeek + 7;
            }

            return InputDate.AddDays(-1 * DayOfWeek).Date;
        }
        public static string currentUser()
        {
            return System.Environment.UserName.ToString();
        }
        public static string GetUserDomain()
        {
            return System.Environment.UserDomainName.ToString();
        }
        #endregion
        #endregion
    }


}
