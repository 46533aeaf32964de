/*
 * End-to-end tests that invoke the updater's entry point in-process from the install folder and
 * watch its effects. They check the message boxes it opens, the version it leaves in Version.ini,
 * the processes it ends, and whether the program was launched. RunMain seeds each case by writing
 * the installed version to the INI file and inserting a newest-version row into tVer, then runs
 * Main with Dialogs answering every box. Started detects a launch through the log file that the
 * launched program appends to. The constructor deletes that log, so each test sees only its own
 * launch.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AutoUpdate.Tests
{
    /// <summary>
    /// Runs Program.Main in the install folder that test.sh lays out (/YR_BC_Management, where the
    /// code's C:\YR_BC_Management paths meet under Mono), against the servers that test.sh starts:
    /// its FTP server serves version 2.0 at ftp://localhost:2121/.
    /// </summary>
    public class ProgramTests
    {
        private const string Install = "/YR_BC_Management";
        private static readonly string Ini = Path.Combine(Install, "Version.ini");
        private static readonly string Exe = Path.Combine(Install, "YR_BC_Management.exe");
        private static readonly string Log = Path.Combine(Install, "YR_BC_Management.log");

        public ProgramTests()
        {
            Directory.SetCurrentDirectory(Install);
            AppConfig.ConnectString = DatabaseTests.ConnectString;
            File.Delete(Log);
        }

        private static Dialogs RunMain(string installed, string newest, string url, DialogResult answer)
        {
            Cini.IniWrite("CONFIG", "Version", installed, Ini);
            // Rows are only added, never replaced, so this case's row is the newest one in tVer.
            Assert.True(DatabaseHelper.Execute("INSERT INTO tVer (V_Ver, V_Url) VALUES ('" + newest + "', '" + url + "')"));
            Dialogs dialogs = new Dialogs(answer);
            // Main runs synchronously on this thread, so the Dialogs timer can only tick while a
            // modal box pumps messages. Passing null as the argument array requires Main to take
            // no parameters.
            typeof(Program).Assembly.EntryPoint.Invoke(null, null);
            // Disposed as soon as Main returns, so its timer cannot answer boxes opened by a later
            // call.
            dialogs.Dispose();
            return dialogs;
        }

        /// <summary>Starts a process with the given name (a copy of sleep), as a running program shows.</summary>
        private static Process StartNamed(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            // The copy's file name sets the process name. Overwrite is true so that reruns reuse
            // the same file.
            File.Copy("/bin/sleep", path, true);
            return Process.Start(path, "60");
        }

        private static bool Started()
        {
            // Polls up to 50 times every 100 ms, about 5 seconds, because the program runs as a
            // separate process and may write its log after Main has returned.
            for (int i = 0; i < 50 && !File.Exists(Log); i++)
                Thread.Sleep(100);
            return File.Exists(Log) && File.ReadAllText(Log).Contains("YR_BC_Management started");
        }

        [Fact]
        public void AnUpdateEndsYRNoteAndTheProgramDownloadsTheFilesAndStartsItOnYes()
        {
            // Removing the exe first means its presence afterwards shows that it was downloaded.
            File.Delete(Exe);
            Process note = StartNamed("YR_Note_test");
            Process running = StartNamed("YR_BC_Management_old");

            Dialogs dialogs = RunMain("1.0", "2.0", "ftp://localhost:2121/", DialogResult.Yes);

            // Both copies of sleep would run for 60 seconds, so exiting within 5 shows that the
            // updater ended them.
            Assert.True(note.WaitForExit(5000));
            Assert.True(running.WaitForExit(5000));
            // Only the final Yes/No prompt is expected. Answering Yes leads to the launch that
            // Started checks.
            Assert.Equal(new[] { "업데이트가 완료 되었습니다.\r실행하시겠습니까?" }, dialogs.Shown);
            Assert.Equal("2.0", Cini.IniRead("CONFIG", "Version", Ini));
            Assert.True(File.Exists(Exe));
            Assert.True(Started());
        }

        [Fact]
        public void TheAccountsAreReadFromTheSettingsAndNotBuiltIntoTheProgram()
        {
            // Code page 28591 maps each byte to one char, so the assembly becomes a string without
            // loss. Mapping a secret's UTF-16 bytes the same way gives the text that would appear
            // if it were stored as a string literal.
            Encoding bytes = Encoding.GetEncoding(28591);
            string program = bytes.GetString(File.ReadAllBytes(typeof(Program).Assembly.Location));

            foreach (string secret in new[] { new SqlConnectionStringBuilder(DatabaseTests.ConnectString).Password, ConfigurationManager.AppSettings["FtpPassword"] })
                Assert.DoesNotContain(bytes.GetString(Encoding.Unicode.GetBytes(secret)), program);
        }

        [Fact]
        public void AnUnreachableFtpServerIsReportedAndNothingIsWritten()
        {
            // No FTP server listens on port 1. Exactly one error box is expected, the installed
            // version stays 1.0, and nothing is launched.
            Dialogs dialogs = RunMain("1.0", "3.0", "ftp://localhost:1/", DialogResult.OK);

            Assert.Equal(new[] { "FTP 접속정보가 올바르지 않습니다." }, dialogs.Shown);
            Assert.Equal("1.0", Cini.IniRead("CONFIG", "Version", Ini));
            Assert.False(Started());
        }

        [Fact]
        public void UpToDateStartsTheProgramUnlessItIsRunning()
        {
            // Installed and newest versions match, so no box opens and the program is launched
            // directly.
            Assert.Empty(RunMain("2.0", "2.0", "ftp://localhost:2121/", DialogResult.OK).Shown);
            Assert.True(Started());

            File.Delete(Log);
            Process running = StartNamed("YR_BC_Management_running");
            // With a matching process running, one box is expected instead of a second launch. The
            // process is killed only after Main returns.
            Dialogs dialogs = RunMain("2.0", "2.0", "ftp://localhost:2121/", DialogResult.OK);
            running.Kill();

            Assert.Equal(new[] { "이미 프로그램이 실행되어 있습니다." }, dialogs.Shown);
            Assert.False(Started());
        }
    }
}
