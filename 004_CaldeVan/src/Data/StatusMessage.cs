/*
 * Carries one text message as event arguments for status notifications.
 */
namespace CaldeVan.Data
{
    using System;

    public class StatusMessage : EventArgs
    {
        public string Message;
        public StatusMessage(string Message)
        {
            this.Message = Message;
        }
    }
}
