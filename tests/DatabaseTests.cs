/*
 * Integration tests that run DatabaseHelper against a live SQL Server through the connection
 * string named ConnectString in the test configuration. The constructor copies that string into
 * AppConfig. xUnit builds a new instance for every test, so each test reaches the same server.
 * Tests that expect failures wrap their calls in Dialogs, which answers the message boxes that
 * open and records their text so it can be asserted on.
 */
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace AutoUpdate.Tests
{
    /// <summary>Runs against the SQL Server stand-in that test.sh starts, reached as Program reaches it.</summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Read once from the config file and reused by ProgramTests. If the entry is absent, this
        /// initializer throws, and every test in both classes fails.
        /// </summary>
        public static readonly string ConnectString = ConfigurationManager.ConnectionStrings["ConnectString"].ConnectionString;

        public DatabaseTests()
        {
            AppConfig.ConnectString = ConnectString;
        }

        [Fact]
        public void ReadingGivesTheNewestVersionRowsAndValuesOfACommittedBatch()
        {
            // Both inserts go in one batch. Ordered by V_i descending, the later row read-2 is
            // expected on top.
            Assert.True(DatabaseHelper.Execute("INSERT INTO tVer (V_Ver, V_Url) VALUES ('read-1', 'u1'); INSERT INTO tVer (V_Ver, V_Url) VALUES ('read-2', 'u2')"));

            DataTable dt = DatabaseHelper.GetVersiondT(" SELECT TOP 1 * FROM tVer  ORDER BY V_i DESC");

            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("read-2", dt.Rows[0]["V_Ver"]);
            Assert.Equal("u2", dt.Rows[0]["V_Url"]);
            // The test expects GetdT to turn the fullwidth characters of the selected literal into
            // the ASCII text shown: here ＿ into ||| and ＝ into ===.
            Assert.Equal("|||===", DatabaseHelper.GetdT("SELECT '＿＝' AS Marker", "").Rows[0]["Marker"]);
            Assert.Equal("u1", DatabaseHelper.GetString("SELECT V_Url FROM tVer WHERE V_Ver = 'read-1'"));
            // A query that finds no row is expected to give an empty string, not null or an
            // exception.
            Assert.Equal("", DatabaseHelper.GetString("SELECT V_Url FROM tVer WHERE V_Ver = 'none'"));
        }

        [Fact]
        public void GetdT2OnAServerThatDoesNotAnswerIsEmptyAndSilent()
        {
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // Port 1 has no listener, and the 2 second Connect Timeout keeps the failure
                // short. GetdT2 is expected to return an empty table without opening any message
                // box.
                DataTable dt = DatabaseHelper.GetdT2("SELECT 1", "Server=localhost,1;uid=u;pwd=p;Connect Timeout=2");

                Assert.Equal(0, dt.Rows.Count);
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void ExecuteRollsBackAFailedBatchAndRefusesAShortText()
        {
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // The second statement names a table that does not exist, so the batch fails. The
                // first insert must then be rolled back, which the count after the using block
                // checks.
                Assert.False(DatabaseHelper.Execute("INSERT INTO tzSet (Set_Name, Set_Value) VALUES ('rolled back', 'a'); INSERT INTO tNone VALUES (1)"));
                // A text this short is expected to be refused before reaching the server, and its
                // own message becomes the second recorded box.
                Assert.False(DatabaseHelper.Execute("DELETE t"));

                Assert.Equal(2, dialogs.Shown.Count);
                Assert.Contains("tNone", dialogs.Shown[0]);
                Assert.Equal("Execute  저장할 내용이 없습니다.", dialogs.Shown[1]);
            }
            // GetString returns text, so the count comes back as the string "0".
            Assert.Equal("0", DatabaseHelper.GetString("SELECT COUNT(*) FROM tzSet WHERE Set_Name = 'rolled back'"));
        }

        [Fact]
        public void GetExecuteAndGetStringTranCommitTheirChanges()
        {
            // The insert and the select run in one batch, and GetExecute is expected to return the
            // first value the select gives.
            Assert.Equal("v", DatabaseHelper.GetExecute("INSERT INTO tzSet (Set_Name, Set_Value) VALUES ('tran', 'v'); SELECT Set_Value FROM tzSet WHERE Set_Name = 'tran'"));
            // Success is reported as the string "true". The separate GetString call below proves
            // that the update was committed.
            Assert.Equal("true", DatabaseHelper.GetStringTranXXXXX("UPDATE tzSet SET Set_Value = 'w' WHERE Set_Name = 'tran'"));

            Assert.Equal("w", DatabaseHelper.GetString("SELECT Set_Value FROM tzSet WHERE Set_Name = 'tran'"));
        }

        [Fact]
        public void SettingsAreReadBackAndASecondSetUpdates()
        {
            Assert.True(DatabaseHelper.tzSet_Set("color", "red"));
            Assert.Equal("red", DatabaseHelper.tzSet_Get("color"));

            // The second call for the same name must update the one row rather than add another.
            // The single quote in the value checks that it survives being placed in SQL text.
            Assert.True(DatabaseHelper.tzSet_Set("color", "it's blue"));

            Assert.Equal("it's blue", DatabaseHelper.tzSet_Get("color"));
            Assert.Equal("1", DatabaseHelper.GetString("SELECT COUNT(*) FROM tzSet WHERE Set_Name = 'color'"));
        }

        [Fact]
        public void PerPcSettingsAreReadBackAndASecondSetUpdates()
        {
            // tzUsSet is expected to store the PC name from AppConfig, which the count below
            // filters on to find exactly one row.
            AppConfig.PcIP = "pc-address";
            AppConfig.PcName = "pc-name";
            AppConfig.OperatingEntityId = 7;

            DatabaseHelper.tzUsSet("fm_Main", "grid", "L", "M", "S", "first");
            Assert.Equal("first", DatabaseHelper.tzUsGet("fm_Main", "grid", "L", "M", "S"));

            DatabaseHelper.tzUsSet("fm_Main", "grid", "L", "M", "S", "second");

            Assert.Equal("second", DatabaseHelper.tzUsGet("fm_Main", "grid", "L", "M", "S"));
            Assert.Equal("1", DatabaseHelper.GetString("SELECT COUNT(*) FROM tzUs WHERE Us_PcName = 'pc-name'"));
        }
    }
}
