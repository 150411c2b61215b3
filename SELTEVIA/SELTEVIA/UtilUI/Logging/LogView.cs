using System;
using System.Threading;
using System.Windows.Forms;
using SELTEVIA.Util.Logging;

namespace SELTEVIA.UtilUI.Logging {
    /// <summary>
    /// Keeps at most one log window, running on its own STA background thread so it is independent
    /// of the caller's UI thread. All shared state is read and written under m_syncObj.
    /// </summary>
    public static class LogView {
        #region Events

        /// <summary>
        /// Raised when the <see cref="LogView"/> is made visible or when the user closes it.
        /// </summary>
        public static event EventHandler VisibleChanged;

        #endregion

        #region Fields

        private static readonly object m_syncObj = new object();
        /// <summary>
        /// Set by the window thread once the form exists and cleared after the dialog returns.
        /// Visible is derived from this field.
        /// </summary>
        private static LogViewForm m_logViewForm = null;
        private static string m_text = "Log View";

        #endregion

        #region Properties

        /// <summary>
        /// The text of the Log View.
        /// If the dialog is visible changing the <see cref="Text"/> while affect what's shown in the LogView, otherwise it may or may not be used on next Show.
        /// </summary>
        public static string Text {
            get { lock (m_syncObj) return m_text; }
            // Null is stored as an empty string, so the form's Text is never assigned null.
            set { lock (m_syncObj) m_text = value != null ? value : string.Empty; }
        }

        /// <summary>
        /// true if the LogView is visible, false otherwise.
        /// </summary>
        public static bool Visible { get { lock (m_syncObj) return m_logViewForm != null; } }

        #endregion

        #region Methods

        /// <summary>
        /// Asynchronously shows the <see cref="LogView"/> dialog.
        /// If it's already visible it'll be brought to the front.
        /// Safe to call from any thread.
        /// The dialog is non-modal.
        /// Changing the <see cref="Text"/> while the dialog is visible will change what's shown without interruption, otherwise the <see cref="Text"/> be used on next Show (if not changed again in the mean time).
        /// </summary>
        public static void Show() {
            lock (m_syncObj) {
                if (m_logViewForm == null) {
                    // Windows Forms requires an STA thread. Because the thread is a background
                    // thread, an open log window does not keep the process alive.
                    Thread th = new Thread(LogViewFormThread);
                    th.IsBackground = true;
                    th.SetApartmentState(ApartmentState.STA);
                    th.Start();
                } else {
                    // The form belongs to the window thread, so it is touched only through
                    // BeginInvoke. The caller does not wait for it.
                    m_logViewForm.BeginInvoke(new MethodInvoker(() => {
                        if (m_logViewForm.WindowState == FormWindowState.Minimized) {
                            m_logViewForm.WindowState = FormWindowState.Normal;
                        }
                        // Setting TopMost on and then off brings the window to the front without
                        // leaving it always on top.
                        m_logViewForm.TopMost = true;
                        m_logViewForm.TopMost = false;
                    }));
                }
            }
        }

        /// <summary>
        /// Asynchronously closes the <see cref="LogView"/> dialog if visible.
        /// Safe to call from any thread.
        /// </summary>
        public static void Close() {
            lock (m_syncObj)
                if (m_logViewForm != null)
                    m_logViewForm.BeginInvoke(new MethodInvoker(() => m_logViewForm.Close()));
        }

        /// <summary>
        /// Private method used for showing the form modeless.
        /// </summary>
        private static void LogViewFormThread() {
            // The form is created on this thread so its handle and message loop live here.
            lock (m_syncObj) {
                m_logViewForm = new LogViewForm();
                m_logViewForm.Text = m_text;
            }
            // Handler exceptions are logged so they cannot end the thread before the window is
            // shown.
            try {
                if (VisibleChanged != null)
                    VisibleChanged(typeof(LogView), EventArgs.Empty);
            } catch (Exception ex) {
                LogManager.GetLogger(typeof(LogView)).Error("Failed to raise the VisibleChanged event (pre)!", ex);
            }
            try {
                // ShowDialog runs this thread's message loop until the window closes. No other
                // window shares this thread, so the rest of the application is not blocked.
                m_logViewForm.ShowDialog(); // show the modeless dialog
            } catch (Exception ex) {
                LogManager.GetLogger(typeof(LogView)).Error("Failed to show the Log View form!", ex);
            }
            try {
                lock (m_syncObj) {
                    m_logViewForm.Dispose();
                    m_logViewForm = null;
                }
            } catch (Exception ex) {
                LogManager.GetLogger(typeof(LogView)).Error("Failed to raise the VisibleChanged event (post)!", ex);
            } finally {
                m_logViewForm = null;
            }

            // Raised after the form is cleared, so handlers checking Visible see false.
            try {
                if (VisibleChanged != null)
                    VisibleChanged(typeof(LogView), EventArgs.Empty);
            } catch (Exception ex) {
                LogManager.GetLogger(typeof(LogView)).Error("Failed to raise the VisibleChanged event (post)!", ex);
            }
        }

        #endregion
    }
}
