/*
 * Shows a single splash form at a time while the caller keeps working, and passes status texts to
 * it. Show closes any earlier splash, creates the new one through its parameterless constructor
 * and paints it at once. Status can be set from any thread, and Close can be called when no splash
 * is open.
 */
using System;
using System.Windows.Forms;
using TalviTia.GripsNow.Interfaces;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Shows one splash form (e.g. LoadingForm) while the caller works on, and passes status texts
    /// to it. The form lives on the caller's UI thread and repaints when the status changes.
    /// </summary>
    public static class Splasher
    {
        private static Form splash;
        private static string status = string.Empty;

        public static void Show(Type formType, Form owner)
        {
            // Closing first means a second Show replaces the splash rather than leaving the first
            // one open.
            Close();
            splash = (Form)Activator.CreateInstance(formType);
            splash.StartPosition = FormStartPosition.CenterScreen;
            if (owner != null && owner.Visible && !owner.IsDisposed)
                splash.Show(owner);
            else
                splash.Show();
            // Refresh paints now, because the caller goes on working instead of returning to the
            // message loop.
            splash.Refresh();
        }

        public static string Status
        {
            get { return status; }
            set
            {
                // The text is kept even with no splash open, and null is stored as empty.
                status = value ?? string.Empty;
                Form form = splash;
                if (form == null || form.IsDisposed)
                    return;
                if (form.InvokeRequired)
                {
                    // SetStatus reads the static status when it runs, so a marshalled call shows
                    // the latest text.
                    form.BeginInvoke(new MethodInvoker(delegate { SetStatus(form); }));
                    return;
                }
                SetStatus(form);
            }
        }

        private static void SetStatus(Form form)
        {
            ISplashForm splashForm = form as ISplashForm;
            if (splashForm != null)
                splashForm.SetStatusInfo(status);
            form.Refresh();
        }

        public static void Close()
        {
            Form form = splash;
            // The field is cleared before closing, so a later Status set finds no form and returns
            // early.
            splash = null;
            if (form == null || form.IsDisposed)
                return;
            if (form.InvokeRequired)
                form.BeginInvoke(new MethodInvoker(form.Close));
            else
                form.Close();
        }
    }
}
