using System;
using System.Configuration;
using System.Windows.Forms;

namespace Robotics.Start
{
    public static class Program
    {
        /// <summary>
        /// Robotics.Start.exe [ip] [port]: the command line overrides the PLC address of App.config.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm(args));
        }

        /// <summary>
        /// The main window with the PLC address from the command line or, where it gives none,
        /// from the settings.
        /// </summary>
        public static MainForm CreateMainForm(string[] args)
        {
            string ipAddress = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["PLCIPAddress"];
            string port = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["PLCPort"];
            return new MainForm(ipAddress, int.Parse(port));
        }
    }
}
