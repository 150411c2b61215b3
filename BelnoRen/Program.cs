/*
 * Starts the desktop application. It checks that the working directory can be written, registers
 * the skin assembly, refuses a second running instance, sets the installation path and the UI
 * culture, installs global exception handlers, and then runs MainForm until it closes.
 * Translations are persisted and a stop entry is logged on the way out, even when the form throws.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.UserSkins;
using ALVITIA.VALREREN6.Install;
using Valreren.Framework.Utilities;
using Valreren.Translation;
using Valreren.Utilities.Exceptions;
using Valreren.Utilities.Logging;
using BelnoRen.Settings;

namespace BelnoRen
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Writes and removes a probe file in the working directory; if it can't be written,
            // the exception leaves Main before any handler below is attached.
            File.WriteAllText("Probe.txt", "This is a test");
            if (File.Exists("Probe.txt")) File.Delete("Probe.txt");
            
            SkinManager.Default.RegisterAssembly(typeof(Valreren6Skin).Assembly);
            
            // This pause happens only when a debugger is attached.
            if (Debugger.IsAttached)
            {
                Thread.Sleep(3456);
            }
            
            // A second instance only shows a message and exits, before any logging or culture
            // setup.
            if (ApplicationControl.ApplicationAlreadyRunning())
            {
                string msg = Translator.Translate("The application is already running.");
                MessageBox.Show(msg, "Monitor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            InstallationFolders.SetPath(Valreren6Apps.BasisMonitor, AppDomain.CurrentDomain.BaseDirectory);
            // Allow the application to set culture before anything else initializes that uses IFormatProvider.
            string startLanguage = AppDomain.CurrentDomain.BaseDirectory + @"\StartLanguage.txt";
            // The first line of StartLanguage.txt is used as a culture name, e.g. "de-DE". A
            // missing or empty file, or an unknown name, is ignored and the default UI culture
            // stays. Only the UI culture is set here.
            try
            {
                string[] lines = File.ReadAllLines(startLanguage);
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(lines[0]);
            }
            catch
            {
                
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                            
            Log.Information("Starting", Application.ProductName, ValreRenCategory.Application);

            try
            {
                // Only the first argument is checked, and ToUpper makes the match
                // case-insensitive, so "skipprompts" works too. The flag is set before the form is
                // constructed.
                if (args != null && args.Length >= 1 && args[0].ToUpper() == "SKIPPROMPTS")

                    MainForm.SkipPrompts = true;

                Application.Run(new MainForm());
            }
            catch (Exception ex)
            {
                ex.HandleException(ValreRenCategory.Application);
            }
            finally
            {
                // Runs after the form closes normally and also after an exception from it has been
                // handled.
                Translator.Persist();
            }
            Log.Information("Stopping", Application.ProductName, ValreRenCategory.Application);
        }
        
        /// <summary>
        /// UI thread exceptions are written to the safe log file, then after a one-second wait to
        /// the error log; then there is a beep, and the exception is handled so the application
        /// keeps running.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string msg = "Application_threadexception:\r\n" + e.Exception.ToString() + "\r\nThread: " + Thread.CurrentThread.Name + "(" + Thread.CurrentThread.ManagedThreadId + " " + Thread.CurrentPrincipal + ")";
            SafeLog.WriteSafeLog("-0-ThreadException-.txt", msg);
            System.Threading.Thread.Sleep(1000);
            TextLog.WriteErrorLog(msg);

            Console.Beep();
            e.Exception.HandleException();
        }

        /// <summary>
        /// Handles exceptions from other threads in the same way; the runtime can still end the
        /// process after this handler returns.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            string msg = "CurrentDomain_UnhandledException:\r\n" + ex.ToString() + "\r\nThread: " + Thread.CurrentThread.Name + "(" + Thread.CurrentThread.ManagedThreadId + " " + Thread.CurrentPrincipal + ")";
            SafeLog.WriteSafeLog("-0-UnhandledException-.txt", msg);
            System.Threading.Thread.Sleep(1000);
            TextLog.WriteErrorLog(msg);

            Console.Beep();
            ex.HandleException();
        }
    }
}
