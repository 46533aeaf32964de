/*
 * Tests that run without the database setup the other test classes make. They cover the INI read
 * and write helpers, the label's sizing, and DatabaseHelper's grid copy and combo-box query
 * builders. The INI test uses a throwaway file in the temp folder, so runs don't share state.
 */
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace AutoUpdate.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void IniWriteIsReadBackAndAMissingKeyIsEmpty()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            Cini.IniWrite("CONFIG", "Version", "1.2.3", path);

            // Section and key are read back in a different case than they were written, so the
            // read is expected to match them case-insensitively. A key that was never written is
            // expected to read as an empty string, not null.
            Assert.Equal("1.2.3", Cini.IniRead("config", "VERSION", path));
            Assert.Equal("", Cini.IniRead("CONFIG", "Missing", path));
            File.Delete(path);
        }

        [Fact]
        public void LabelWidthGrowsWithALongerText()
        {
            C_LabelControl label = new C_LabelControl { Text = "short" };
            // The width right after the first text is the baseline, so the test relies on the
            // label resizing itself whenever its text changes.
            int width = label.Width;

            label.Text = "a much longer text than before";

            Assert.True(label.Width > width);
        }

        [Fact]
        public void GridViewToTableCopiesTheVisibleColumnsAndEveryRow()
        {
            DataTable source = new DataTable();
            source.Columns.Add("Id", typeof(int));
            source.Columns.Add("Hidden", typeof(string));
            source.Columns.Add("Name", typeof(string));
            source.Rows.Add(1, "x", "first");
            source.Rows.Add(2, "y", "second");
            GridView view = new GridView();
            // Setting MainView and DataSource makes the grid stub bind the view to the table,
            // giving one visible column per DataTable column. The grid itself is not kept; only
            // the view is used.
            new GridControl { MainView = view, DataSource = source };
            // A column in the middle is hidden, so the copy must skip it and keep the other two in
            // their order.
            view.VisibleColumns.Single(c => c.FieldName == "Hidden").Visible = false;

            DataTable dT = DatabaseHelper.GridViewToTable(view);

            // Expected: only the visible columns, with their DataType kept, and every row copied
            // in order as Id and Name pairs.
            Assert.Equal(new[] { "Id", "Name" }, dT.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(int), dT.Columns["Id"].DataType);
            Assert.Equal(new object[] { 1, "first", 2, "second" }, dT.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));
        }

        [Fact]
        public void ComboQueriesGiveAListedNameItsQueryAndOthersThePlaceholder()
        {
            // A name the helper lists gives its own query with the ID and display column names.
            // Any other name gives a one-row query that selects 'xxx' placeholders.
            Assert.Equal(new[] { " SELECT OD_ID, OD_Name FROM tOD ", "OD_ID", "OD_Name" }, DatabaseHelper.cboGetQuery("관련부서"));
            Assert.Equal(new[] { "SELECT 'xxx' ID, 'xxx' Name", "ID", "Name" }, DatabaseHelper.cboGetQuery("없는이름"));
            // The tCombo variant puts the given name into the WHERE clause, orders by Combo_Num,
            // and names Combo_Value as both the value and the display column.
            Assert.Equal(new[] { "SELECT Combo_Value, Combo_Value FROM tCombo WHERE Combo_Name ='단위' ORDER BY Combo_Num", "Combo_Value", "Combo_Value" },
                DatabaseHelper.cboGetQueryComboTable("단위"));
            Assert.Equal(new[] { "SELECT 'xxx' Combo_Id, 'xxx' Combo_Value", "Combo_Id", "Combo_Value" }, DatabaseHelper.cboGetQueryComboTable("없는이름"));
        }
    }
}
