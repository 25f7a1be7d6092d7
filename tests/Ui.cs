/*
 * One background STA thread drains a blocking queue of actions, so all window code in the tests
 * runs on a single thread in submission order. Run queues an action, waits up to 60 seconds, and
 * rethrows any exception wrapped in an outer one. WithDialogs relies on a Windows Forms timer that
 * ticks only while that thread pumps messages, as a modal dialog's loop does. For that reason it
 * is called from inside Run, and the show action it is given opens the forms. Field and Call reach
 * private instance members of the program's forms by reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs window code on one long-lived UI thread, and acts on the dialogs it opens.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // The loop never ends on its own because nothing completes the queue; the thread is a
            // background thread, so it does not keep the process alive.
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            // Windows Forms and the clipboard need a single-threaded apartment, and the apartment
            // has to be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            // Captured by the queued lambda and read only after done is signalled, so the UI
            // thread's write is visible here.
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { failure = e; }
                    finally { done.Set(); }
                });
                // On timeout the action keeps running on the UI thread, and any later Run call
                // queues behind it.
                if (!done.Wait(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("The window code did not finish");
            }
            if (failure != null)
                throw new Exception("Window code failed", failure);
        }

        /// <summary>
        /// Runs show, which opens modal forms, and hands each form that opens meanwhile to onForm,
        /// which must close it. Returns the text each form showed.
        /// </summary>
        public static List<string> WithDialogs(Action show, Action<Form> onForm = null)
        {
            List<string> seen = new List<string>();
            // Forms already open, such as the test's own main window, are never handed to onForm.
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // This timer raises Tick on the thread that created it, so onForm runs on the UI
            // thread inside the modal loop that show starts.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Copied with ToList because closing a form changes OpenForms while the loop runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Forms not yet visible are skipped and picked up on a later tick; adding to
                    // before ensures each form is handled only once.
                    if (before.Contains(form) || !form.Visible)
                        continue;
                    before.Add(form);
                    seen.Add(TextOf(form));
                    if (onForm != null)
                        onForm(form);
                    else
                        form.Close();
                }
            };
            timer.Start();
            // The timer is stopped and disposed even if show throws, so no stale tick fires during
            // a later call.
            try { show(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>The caption and message of a form, the message box's own fields included.</summary>
        private static string TextOf(Form form)
        {
            // DeclaredOnly limits the search to fields of the form's own runtime type, not those
            // of Form or its bases.
            IEnumerable<string> fields = form.GetType()
                .GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Where(f => f.FieldType == typeof(string))
                .Select(f => (string)f.GetValue(form));
            return form.Text + "\n" + string.Join("\n", fields.Where(s => s != null));
        }

        public static T Field<T>(object owner, string name)
        {
            // Only non-public instance fields are searched; a wrong name leaves GetField returning
            // null and the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Call(object owner, string method)
        {
            // Calls an event handler as a click would, with a null sender and EventArgs.Empty, so
            // the named method must take exactly two parameters.
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }
    }
}
