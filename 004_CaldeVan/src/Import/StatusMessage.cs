/*
 * Wraps a single status text so it can travel as event arguments.
 */
using System;

namespace CaldeVan.Import {
    public class StatusMessage : EventArgs {
        public string Message;

        public StatusMessage(string Message) {
            this.Message = Message;
        }
    }
}
