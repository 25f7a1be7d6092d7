/*
 * Tracks a form's mode as a string such as READ, NEW or EDIT, and raises ModeChanged with the new
 * value whenever Mode is assigned.
 */
using System;

namespace DBAccess
{
    public class FormModeEventArgs : EventArgs
    {
        public String Mode;
        public FormModeEventArgs(String Mode = FormModeMonitor.READ)
        {
            this.Mode = Mode;
        }
    }
    
    public class FormModeMonitor
    {
        public const string READ = "READ";
        public const string NEW = "NEW";
        public const string EDIT = "EDIT";
        public delegate void FormModeEventHandler(object sender, FormModeEventArgs fe);
        public event FormModeEventHandler ModeChanged;
        private String _Mode;

        public String Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                // The event fires on every assignment, including one that repeats the current
                // mode, and nothing checks the value against the three constants.
                _Mode = value;
                NotifyModeChanged(_Mode);
            }
        }

        private void NotifyModeChanged(String Mode = "")
        {
            if (ModeChanged != null)
            {
                ModeChanged(this, new FormModeEventArgs(Mode));
            }
        }
    }
}
