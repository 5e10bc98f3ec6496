namespace Video_Player
{
    using System.Windows;
    using System;
    using System.Runtime.InteropServices;
    using System.IO;
    using System.Text;
    using System.Windows.Interop;

    public partial class App : Application
    {
        /// <summary>
        /// Handles the start up event during the main lifetime of execution.
        /// </summary>
        /// <param name="e">Event arguments of start up.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Registered first so that exceptions thrown during the rest of startup are also
            // reported.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.CurrentDomain_UnhandledException);
            string filepath = GetPath(e);

            if (filepath != null)
            {
                // Only set when the program was launched with a file argument. With no argument
                // the stored path is left untouched.
                FileAssociationPath.setPath(filepath);
            }

            base.OnStartup(e);
            // The execution state is set on the startup thread. With ES_CONTINUOUS it stays in
            // effect for that thread until another call changes it.
            this.PreventSleep();
        }

        /// <summary>
        /// Represents the handler of an unhandled excetpion during the lifetime of an application.
        /// </summary>
        /// <param name="sender">Represents the object that sent the notification.</param>
        /// <param name="e">Event arguments of During lifetime unhandled exception.</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = e.ExceptionObject as Exception;

            StringBuilder sb = new StringBuilder();
            sb.Append("me:");
            sb.Append(exception.Message);
            sb.Append(",st:");
            // Each stack trace is capped at 200 characters so the whole report fits in the query
            // string.
            sb.Append(Truncate(exception.StackTrace, 200));
            sb.Append(",ts:");
            sb.Append(exception.TargetSite);
            // The length is checked before each inner exception is added, so the text can end up
            // past 2084 characters. For example, at 2000 characters one more link can add 200
            // characters of stack trace plus its message and target site.
            while (exception.InnerException != null && sb.Length < 2084)
            {
                exception = exception.InnerException;
                sb.Append(",me:");
                sb.Append(exception.Message);
                sb.Append(",st:");
                sb.Append(Truncate(exception.StackTrace, 200));
                sb.Append(",ts:");
                sb.Append(exception.TargetSite);
            }

            try
            {
                System.Net.WebClient req = new System.Net.WebClient();
                // Sent synchronously: once this handler returns the runtime ends the process.
                req.DownloadString(new Uri("http://www.crashreports.example/dict/getexception.php?ex=" + Uri.EscapeDataString(sb.ToString()) + "&ver=" + Uri.EscapeDataString(Mideo.Version)));
                // Called directly with null arguments to end the process once the report has gone
                // out. The handler ignores both arguments.
                this.req_DownloadStringCompleted(req, null);
            }
            catch (Exception) 
            {
                // If the report cannot be sent, the process still exits, and with the same exit
                // code.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Shortens a text to the given length.
        /// </summary>
        /// <param name="text">The text to shorten.</param>
        /// <param name="length">The maximum length.</param>
        /// <returns>The shortened text, or an empty string for null.</returns>
        private static string Truncate(string text, int length)
        {
            if (text == null)
            {
                return string.Empty;
            }

            // A 350-character trace becomes its first 200 characters. A 150-character trace is
            // returned unchanged.
            return text.Length > length ? text.Substring(0, length) : text;
        }

        /// <summary>
        /// Event handler for completion of application sending the error log.
        /// </summary>
        /// <param name="sender">Represents the object that sent the notification.</param>
        /// <param name="e">Event arguments of completion of application sending the error log.</param>
        private void req_DownloadStringCompleted(object sender, System.Net.DownloadStringCompletedEventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Represents the thread execution state.
        /// </summary>
        [FlagsAttribute]
        public enum EXECUTION_STATE : uint
        {
            /// <summary>
            /// ES_SYSTEM_REQUIRED forces the system to be in the working state.
            /// </summary>
            ES_SYSTEM_REQUIRED = 0x00000001,

            /// <summary>
            /// ES_DISPLAY_REQUIRED forces the display to be on.
            /// </summary>
            ES_DISPLAY_REQUIRED = 0x00000002,

            /// <summary>
            /// ES_AWAYMODE_REQUIRED enables away mode.
            /// </summary>
            ES_AWAYMODE_REQUIRED = 0x00000040,

            /// <summary>
            /// ES_CONTINUOUS informs the system that the state being set should remain in effect until an ES_CONTINUOUS is used 
            /// to reset the state.
            /// </summary>
            ES_CONTINUOUS = 0x80000000
        }

        /// <summary>
        /// Provides SetThreadExecutionState.
        /// </summary>
        public static class SleepUtil
        {
            /// <summary>
            /// SetThreadExecutionState enables an application to inform the system that it is in use, thereby 
            /// preventing the system from entering sleep or turning off the display while the application is running.
            /// </summary>
            /// <param name="esFlags">Thread execution state options.</param>
            /// <returns>
            /// if function succeeds, the return value is previous thread execution state. If function fails, the 
            /// return value is NULL. 
            /// </returns>
            [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);
        }

        /// <summary>
        /// Method for disabling the auto sleep of the host machine during runtime.
        /// </summary>
        public void PreventSleep()
        {
            // This tells windows that the app is running and doesn't want it to turn off the display or sleep
            if (SleepUtil.SetThreadExecutionState(EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_AWAYMODE_REQUIRED | EXECUTION_STATE.ES_CONTINUOUS) == 0)
            {
                // A return of 0 means the first call failed. This retries without away mode so
                // that the system and display are still kept awake.
                SleepUtil.SetThreadExecutionState(EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_CONTINUOUS);
            }
        }

        /// <summary>
        /// Gets the first command line argument, the path of the file to open.
        /// </summary>
        /// <param name="e">Path Arguments based on initialization options.</param>
        /// <returns>The path if exists i.e else null.</returns>
        private static string GetPath(StartupEventArgs e)
        {
            // Only the first argument is used, and any further ones are ignored.
            if (e.Args.Length != 0)
            {
                return e.Args[0];
            }

            return null;
        }

        /// <summary>
        /// Overrided function for in detail clean up after exitting the application.
        /// </summary>
        /// <param name="e">Exit event arguments.</param>
        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
        }
    }
}
