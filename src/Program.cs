/*
 * Startup entry point that decides whether to update or to launch. It reads the installed version
 * from Version.ini in the working directory, and the newest published version and FTP location
 * from the tVer table, storing both in AppConfig. If the two versions differ, it ends every
 * process whose name starts with YR_Note or YR_BC_Management and runs the update form. Otherwise
 * it starts the installed executable, unless one is already running.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Configuration;

namespace AutoUpdate
{
    static class Program
    {
        [STAThread]
        static void Main()
        {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            BonusSkins.Register();          //스킨 적용
            SkinManager.EnableFormSkins();
            UserLookAndFeel.Default.SetSkinStyle("DevExpress Style");

            string inipath = Directory.GetCurrentDirectory() + "\\Version.ini";

            AppConfig.ConnectString = ConfigurationManager.ConnectionStrings["ConnectString"].ConnectionString;

            AppConfig.CurrentVersion = Cini.IniRead("CONFIG", "Version", @inipath);



            string sql = "";
            sql += " SELECT TOP 1 * FROM tVer ";
            sql += " ORDER BY V_i DESC";


            DataTable dt = DatabaseHelper.GetVersiondT(sql);
            // Row 0 is indexed directly, so an empty tVer result throws here and Main ends without
            // updating or launching.
            AppConfig.NewVersion = dt.Rows[0]["V_Ver"].ToString();
            AppConfig.FtpUrl = dt.Rows[0]["V_Url"].ToString();

            if (AppConfig.CurrentVersion != AppConfig.NewVersion)
            {
                Process[] ps = Process.GetProcesses();
                foreach (Process p in ps)
                {
                    if (p.ProcessName.StartsWith("YR_Note") || p.ProcessName.StartsWith("YR_BC_Management"))
                    {
                        p.Kill();
                        // Waiting for each killed process to exit means the download can overwrite
                        // the executable once its file is no longer held open.
                        p.WaitForExit();
                    }
                }

                Application.Run(new fm_AutoUpdate());

            }
            else
            {
                Process[] ps = Process.GetProcesses();
                foreach (Process p in ps)
                {
                    if (p.ProcessName.StartsWith("YR_BC_Management"))
                    {
                        MessageBox.Show("이미 프로그램이 실행되어 있습니다.");
                        return;
                    }
                }

                ProcessStartInfo start = new ProcessStartInfo("C:\\YR_BC_Management\\YR_BC_Management.exe");
                System.Diagnostics.Process.Start(start);
            }
        }
    }
}
