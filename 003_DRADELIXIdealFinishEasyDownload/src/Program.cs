/*
 * Starts the WinForms application. It configures log4net from the application config, logs a
 * startup banner and loads saved options into a shared static. It then runs the main form,
 * forwarding each Application.Idle event to MainForm.DoIdle. ApplicationOptions and MainForm are
 * exposed statically so that other code can reach them, such as the EXIT command in Handler.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace DRADELIX.IdealFinish.EasyDownload
{
    static class Program
    {
        private static readonly ILog s_Log = LogManager.GetLogger(typeof(Program));
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Logging is configured first so that the banner and any errors from loading options
            // are recorded.
            XmlConfigurator.Configure();
            StartLoggingInformation();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ApplicationOptions = new ApplicationOptions();
            ApplicationOptions.Load();
            m_Form = new MainForm();
            Application.Idle += Application_Idle;
            Application.Run(m_Form);
            // Runs after Run returns, which happens once the main form has closed.
            Application.Idle -= Application_Idle;
        }

        private static void StartLoggingInformation()
        {
            var sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("********************* Start");
            sb.AppendFormat("********************* Date:   {0}", DateTime.Now.ToString("MMMM dd, yyyy H:mm:ss"));
            sb.AppendLine("");
            sb.AppendFormat("********************* File:   {0}", Assembly.GetExecutingAssembly().CodeBase);
            sb.AppendLine("");
            sb.AppendFormat("********************* Version:{0}", Assembly.GetExecutingAssembly().GetName().Version);
            sb.AppendLine("");
            sb.AppendLine("");
            s_Log.Info(sb.ToString());
        }

        static void Application_Idle(object sender ,EventArgs e)
        {
            MainForm.DoIdle();
        }


        static private MainForm m_Form;

        public static ApplicationOptions ApplicationOptions { get; private set; }
        public static MainForm MainForm { get { return m_Form; } }

    }
}
