/*
 * Static wrapper around SqlClient that runs text SQL, either against AppConfig.ConnectString or
 * against a connection string the caller passes. Most public overloads lead into a private worker.
 * In that worker an empty connection string falls back to the configured one, and a flag decides
 * whether errors pop up in a message box. Each call opens its own connection and turns the result
 * into a DataTable, a single string or a success flag, without throwing to the caller. Two further
 * groups build combo-box query triples and read or write rows in the tzSet and tzUs tables through
 * the same helpers.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Data;
using System.Data.SqlClient;


namespace AutoUpdate
{
    /// <summary>
    /// Every member is static and no fields are kept, so the only shared inputs are the AppConfig
    /// values read at call time.
    /// </summary>
    class DatabaseHelper
    {
        /// <summary>
        /// Loads a query's rows into a table through the configured connection, with no marker
        /// rewriting and no option to mute errors. Any failure is shown in a message box, and the
        /// table comes back with whatever it held at that moment, normally empty.
        /// </summary>
        public static DataTable GetVersiondT(string pQuery)
        {
            DataTable dT = new DataTable();

            using (SqlConnection conn = new SqlConnection(AppConfig.ConnectString))
            {

                try
                {

                    SqlCommand cmd = new SqlCommand(pQuery, conn);
                    conn.Open();
                    SqlDataReader rd = cmd.ExecuteReader();

                    dT.Load(rd);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            return dT;
        }
        /// <summary>
        /// Shorthand for the worker with the configured connection and error messages switched on.
        /// </summary>
        public static DataTable GetdT(string pQuery)
        {
            return GetdT_P(pQuery, AppConfig.ConnectString, true);
        }
        public static DataTable GetdT(string pQuery, string pConn)
        {
            // Only the exact empty string selects the configured connection. A null pConn is not
            // equal to "", so it is passed through as given.
            if (pConn != "")
                return GetdT_P(pQuery, pConn, true);
            else
                return GetdT_P(pQuery, AppConfig.ConnectString, true);
        }
        /// <summary>
        /// pMsg = false keeps failures silent, so an empty table is then the only sign that
        /// something went wrong.
        /// </summary>
        public static DataTable GetdT(string pQuery, string pConn, Boolean pMsg)
        {
            if (pConn != "")
                return GetdT_P(pQuery, pConn, pMsg);
            else
                return GetdT_P(pQuery, AppConfig.ConnectString, pMsg);
        }
        /// <summary>
        /// Shared worker behind the GetdT overloads. It opens pConn, executes pQuery and fills a
        /// new DataTable from the reader.
        /// </summary>
        private static DataTable GetdT_P(string pQuery, string pConn, Boolean pMsg)
        {
            // The full-width underscore and equals characters are rewritten to "|||" and "==="
            // before the query runs, so callers may embed them as markers.
            pQuery = pQuery.Replace("＿", "|||");
            pQuery = pQuery.Replace("＝", "===");

            // The table is created before the try block so it can still be returned after a caught
            // exception. The caller gets rows loaded before the failure, usually none.
            DataTable dT = new DataTable();

            using (SqlConnection conn = new SqlConnection(pConn))
            {
                
                try
                {

                    SqlCommand cmd = new SqlCommand(pQuery, conn);
                    conn.Open();
                    SqlDataReader rd = cmd.ExecuteReader();

                    dT.Load(rd);
                }
                catch (Exception ex)
                {
                    // The exception is swallowed whether or not a message is shown.
                    if (pMsg)
                    {
                        

                        MessageBox.Show(ex.Message);

                    }
                }
            }
            return dT;
        }


        /// <summary>
        /// Variant of GetdT_P that takes pConn literally, with no fallback for "". It also echoes
        /// the query to the console and has a short timeout.
        /// </summary>
        public static DataTable GetdT2(string pQuery, string pConn)
        {
            string pQueryTemp = "";

            // Console copy only. Here each full-width underscore becomes "|||" followed by a line
            // break, so long marker-joined text prints one piece per line.
            pQueryTemp = pQuery.Replace("＿", "|||\r\n");
            pQueryTemp = pQueryTemp.Replace("＝", "===");
            System.Console.WriteLine(pQueryTemp);

            // The text actually executed gets the same markers but no added line breaks.
            pQuery = pQuery.Replace("＿", "|||");
            pQuery = pQuery.Replace("＝", "===");

            DataTable dT = new DataTable();
            try
            {
                using (SqlConnection conn = new SqlConnection(pConn))
                {
                    conn.Open();
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.Connection = conn;
                    // CommandTimeout is in seconds, so a query still running after 10 seconds
                    // fails and falls into the silent catch below.
                    cmd.CommandTimeout = 10;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = pQuery;

                    SqlDataReader rd = cmd.ExecuteReader();

                    dT.Load(rd);

                    // The reader is closed here. The using block then disposes the connection.
                    rd.Close();

                }
            }
            catch (Exception )
            {
            }

            // Every exception is dropped without a message, so connection errors, timeouts and bad
            // SQL all look like an empty table.
            return dT;
        }



        /// <summary>
        /// Runs a non-query through Execute_P on the configured connection and reports success as
        /// true.
        /// </summary>
        public static Boolean Execute(string pQuery)
        {
            return Execute_P(pQuery, AppConfig.ConnectString, true);
        }
        public static Boolean Execute(string pQuery, string pConn)
        {
            if (pConn != "")
                return Execute_P(pQuery, pConn, true);
            else
                return Execute_P(pQuery, AppConfig.ConnectString, true);
        }
        public static Boolean Execute(string pQuery, string pConn, Boolean pMsg)
        {
            if (pConn != "")
                return Execute_P(pQuery, pConn, pMsg);
            else
                return Execute_P(pQuery, AppConfig.ConnectString, pMsg);
        }
        /// <summary>
        /// Runs pQuery as one non-query batch inside a named transaction and returns true only
        /// after Commit succeeds.
        /// </summary>
        private static Boolean Execute_P(string pQuery, string pConn, Boolean pMsg)
        {
            bool iniRet = false;

            // Text shorter than 10 characters is rejected before any connection is made. For
            // example, "" or "SELECT 1" (8 characters) returns false, and the message box appears
            // even when pMsg is false.
            if (pQuery.Length < 10)
            {
                MessageBox.Show("Execute  저장할 내용이 없습니다.");
                return iniRet;
            }
            else
            {
                // 꼭 봐야 하는 쿼리가 너무 많을 경우에 대한 조치
                string pQueryTemp = "";

                // The logged copy puts the line break before each "|||" marker, unlike GetdT2,
                // which puts it after.
                pQueryTemp = pQuery.Replace("＿", "\r\n|||");
                pQueryTemp = pQueryTemp.Replace("＝", "===");
                System.Console.WriteLine(pQueryTemp);

                pQuery = pQuery.Replace("＿", "|||");
                pQuery = pQuery.Replace("＝", "===");

                // Stays false on every failure path and is set to true only right after Commit.
                bool ret = false;

                try
                {
                    // This outer try catches failures that the inner one cannot, such as Open or
                    // BeginTransaction throwing, or Rollback itself throwing.
                    using (SqlConnection conn = new SqlConnection(pConn))
                    {
                        conn.Open();
                        SqlCommand cmd = conn.CreateCommand();
                        // The command must be bound to this transaction. SqlClient refuses to run
                        // a command on a connection with a pending local transaction unless the
                        // command carries it.
                        SqlTransaction tran = conn.BeginTransaction("Csql.Execute.Transaction");

                        cmd.Connection = conn;
                        cmd.Transaction = tran;

                        try
                        {
                            // 30000 seconds, so a long batch is effectively never cut off by the
                            // client.
                            cmd.CommandTimeout = 30000;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = pQuery;

                            cmd.ExecuteNonQuery();

                            // Setting ret after Commit means a failure during Commit leaves the
                            // result false.
                            tran.Commit();
                            ret = true;
                        }
                        catch (Exception ex)
                        {
                            // Rolling back here undoes every statement of the batch, so a
                            // multi-statement pQuery is applied all together or not at all.
                            tran.Rollback();
                            
                            if (pMsg)
                            {
                                
                                MessageBox.Show(ex.Message);

                            }
                        }
                        // Only drops the local reference. The using block disposes the connection
                        // at the end.
                        tran = null;
                    }
                }
                catch (Exception ex)
                {
                    // Reached when the connection or transaction could not even be set up. The
                    // message box is again controlled by pMsg.
                    if (pMsg)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// Returns the first column of the first row as text, using the configured connection.
        /// </summary>
        public static string GetString(string pQuery)
        {
            return GetString_P(pQuery, AppConfig.ConnectString, true);
        }
        public static string GetString(string pQuery, string pConn)
        {
            if (pConn != "")
                return GetString_P(pQuery, pConn, true);
            else
                return GetString_P(pQuery, AppConfig.ConnectString, true);
        }
        public static string GetString(string pQuery, string pConn, bool pMsg)
        {
            if (pConn != "")
                return GetString_P(pQuery, pConn, pMsg);
            else
                return GetString_P(pQuery, AppConfig.ConnectString, pMsg);
        }
        /// <summary>
        /// Shared worker for GetString. It rewrites the markers as the other workers do, reads at
        /// most one row and converts cell [0] with ToString.
        /// </summary>
        private static string GetString_P(string pQuery, string pConn, bool pMsg)
        {

            string pQueryTemp = "";

            pQueryTemp = pQuery.Replace("＿", "\r\n|||");
            pQueryTemp = pQueryTemp.Replace("＝", "===");
            System.Console.WriteLine(pQueryTemp);

            pQuery = pQuery.Replace("＿", "|||");
            pQuery = pQuery.Replace("＝", "===");

            string ret = "";

            try
            {
                using (SqlConnection conn = new SqlConnection(pConn))
                {
                    SqlCommand cmd = new SqlCommand(pQuery, conn);
                    conn.Open();
                    SqlDataReader rd = cmd.ExecuteReader();

                    // With no rows ret stays "". A DBNull cell also converts to "", so "no row",
                    // "null value" and "error" all give the same result.
                    if (rd.Read())
                        ret = rd[0].ToString();

                    rd.Close();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {

                if (pMsg)
                {

                    MessageBox.Show(ex.Message);

                }
            }
            return ret;
        }
        /// <summary>
        /// Runs a query that returns a value inside a transaction on the configured connection.
        /// This lets a batch that modifies data and then selects a result be committed as one unit.
        /// </summary>
        public static string GetExecute(string pQuery)
        {
            string pQueryTemp = "";

            pQueryTemp = pQuery.Replace("＿", "|||\r\n");
            pQueryTemp = pQueryTemp.Replace("＝", "===");
            System.Console.WriteLine(pQueryTemp);


            pQuery = pQuery.Replace("＿", "|||");
            pQuery = pQuery.Replace("＝", "===");


            string ret = "";

            try
            {
                using (SqlConnection conn = new SqlConnection(AppConfig.ConnectString))
                {
                    conn.Open();

                    SqlCommand cmd = conn.CreateCommand();

                    SqlTransaction tran = conn.BeginTransaction("Csql.Execute.Transaction");

                    cmd.Connection = conn;
                    cmd.Transaction = tran;

                    try
                    {
                        cmd.CommandTimeout = 30000;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = pQuery;

                        // ExecuteReader is used instead of ExecuteNonQuery so that the first cell
                        // of the first result set can be returned.
                        SqlDataReader rd = cmd.ExecuteReader();

                        if (!rd.Read())
                            ret = "";
                        else
                            ret = rd[0].ToString();

                        // The reader must be closed before Commit, because the connection cannot
                        // complete the commit while a reader is still open on it.
                        rd.Close();

                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // On failure the whole batch is rolled back and the result forced back to
                        // "". Messages are always shown here, since there is no pMsg option.
                        tran.Rollback();
                        ret = "";

                        MessageBox.Show(ex.Message);


                    }
                    tran = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Copies what a DevExpress GridView shows into a plain DataTable. Only visible columns are
        /// copied, keyed by FieldName and typed by ColumnType.
        /// </summary>
        public static DataTable GridViewToTable(GridView gvv)
        {

            DataTable dT = new DataTable();


            // Hidden columns are left out entirely. Two visible columns with the same FieldName
            // would make Columns.Add throw a duplicate-name exception.
            foreach (GridColumn gc in gvv.VisibleColumns)
            {
                dT.Columns.Add(gc.FieldName, gc.ColumnType);

            }

            // DataRowCount counts data rows only. Looping i from 0 treats i as a row handle, so
            // group rows, which use negative handles, are not copied.
            for (int i = 0; i < gvv.DataRowCount; i++)
            {
                DataRow dr = dT.NewRow();

                foreach (GridColumn gc in gvv.VisibleColumns)
                {
                    // Reads by row handle, so the order follows the view's current sorting and
                    // filtering, not the underlying data source.
                    dr[gc.FieldName] = gvv.GetRowCellValue(i, gc);
                }

                dT.Rows.Add(dr);
            }


            return dT;
        }
        /// <summary>
        /// Returns a triple for filling a combo box: [0] is the SQL, [1] the value column and [2]
        /// the display column. The array starts as three empty strings so every slot is set before
        /// the branch runs.
        /// </summary>
        public static string[] cboGetQueryComboTable(string pStr)
        {
            string[] ret = new string[3];
            ret[0] = "";
            ret[1] = "";
            ret[2] = "";

            // Only names in this fixed list are inserted into the tCombo query. For example, "단위"
            // gives "SELECT Combo_Value, Combo_Value FROM tCombo WHERE Combo_Name ='단위' ORDER BY
            // Combo_Num", with both member columns "Combo_Value", so the stored value equals the
            // shown text.
            if (pStr == "입고타입" || pStr == "조달구분" || pStr == "단위" || pStr == "출고타입"|| pStr == "출하타입" || pStr == "IC" || pStr == "대분류" || pStr == "설비관리유형" || pStr == "설비적용유형" || pStr == "출고요청서" || pStr == "자재출하반품" || pStr == "수입검사_진행" || pStr == "합불" || pStr == "EOL외출하" || pStr =="적용사양" || pStr == "검사구분" || pStr == "고객사" || pStr == "주관부서" || pStr == "개발상태" || pStr == "검사유무" || pStr == "관련부서" || pStr =="공정코드" || pStr == "4M구분" || pStr == "변경목적" || pStr == "계량구분" || pStr == "4M고객사" || pStr == "접수자검토의견" || pStr == "승인자검토의견" || pStr == "고객사신고" || pStr == "고객사승인" || pStr == "반영상태" || pStr == "고객품질등록유무" || pStr == "발생장소" || pStr == "발생유형" || pStr == "귀책처" || pStr == "개선대상" || pStr == "중요도" || pStr == "개선결과" || pStr == "NCR구분" || pStr == "NCR발생현상" || pStr == "NCR발행유무" || pStr == "NCR대책" || pStr == "유효성검사결과" || pStr == "NCR발생장소" || pStr == "개발고객사" || pStr == "MDT회의" || pStr == "배포" || pStr == "제품구분" ||  pStr == "개발일정분류" || pStr == "개발일정양식타입" || pStr == "PI오더상태" || pStr == "PI운송방법" || pStr == "PI수금조건" || pStr == "PI포장" || pStr == "PI선적일" || pStr == "PI거래조건" || pStr == "불량발생처" || pStr == "검사형태" || pStr == "검사도구" || pStr == "검사항목"  || pStr == "검사주기" || pStr == "구분" || pStr == "설비분류" || pStr == "연산자" || pStr == "L_Level" || pStr == "고장유형" || pStr == "PI은행정보" || pStr == "Null" || pStr == "Null" || pStr == "Null" )
            {
                ret[0] += "SELECT Combo_Value, Combo_Value FROM tCombo";
                ret[0] += " WHERE Combo_Name ='" + pStr + "' ORDER BY Combo_Num";

                ret[1] = "Combo_Value";
                ret[2] = "Combo_Value";
            }
            else
            {
                // Any other name gets a query that returns one placeholder row with the text
                // 'xxx', so the combo still binds to a valid source.
                ret[0] += "SELECT 'xxx' Combo_Id, 'xxx' Combo_Value";

                ret[1] = "Combo_Id";
                ret[2] = "Combo_Value";
            }
            return ret;
        }
        /// <summary>
        /// Same [query, value column, display column] triple as cboGetQueryComboTable, but each
        /// name maps to its own table and columns.
        /// </summary>
        public static string[] cboGetQuery(string pString)
        {
            string[] ret = new string[3];
            ret[0] = "";
            ret[1] = "";
            ret[2] = "";

            string f = "";
            string v = "";
            string d = "";

            // Matching is exact and case-sensitive. A name with no case falls to the default
            // placeholder query.
            switch (pString)
            {
                case "출하업체_EOL외":
                    f = "SELECT BC_ID, BC_NickName FROM tBc WHERE BC_TradeType LIKE '%매출%' ORDER BY BC_NickName";
                    v = "BC_ID";
                    d = "BC_NickName";
                    break;
                case "출하타입":
                    f = "SELECT Combo_Value, Combo_Value FROM tCombo WHERE Combo_Name ='출하타입' ORDER BY Combo_Num";
                    v = "Combo_Value";
                    d = "Combo_Value";
                    break;
                case "업체_매출":
                    f = "SELECT BC_ID, BC_NickName FROM tBC WHERE BC_TradeType LIKE '%매출%' ORDER BY BC_NickName";
                    v = "BC_ID";
                    d = "BC_NickName";
                    break;
                case "업체_매입":
                    f = "SELECT BC_ID, BC_NickName FROM tBC WHERE BC_TradeType LIKE '%매입%' ORDER BY BC_NickName";
                    v = "BC_ID";
                    d = "BC_NickName";
                    break;
                case "업체_전체":
                    f = "SELECT BC_ID, BC_NickName FROM tBC ORDER BY BC_NickName";
                    v = "BC_ID";
                    d = "BC_NickName";
                    break;
                case "업체_공장코드":
                    f = "SELECT BC_PlantCode FROM tBC WHERE BC_PlantCode IS NOT NULL ORDER BY BC_PlantCode";
                    v = "BC_PlantCode";
                    d = "BC_PlantCode";
                    break;
                case "공장코드_자사":
                    // GROUP BY returns each plant code once. The single column is used as both
                    // value and display.
                    f = "SELECT M_BqOcPlantCode FROM vM  WHERE M_BqOcPlantCode IS NOT NULL GROUP BY M_BqOcPlantCode ORDER BY M_BqOcPlantCode";
                    v = "M_BqOcPlantCode";
                    d = "M_BqOcPlantCode";
                    break;
                case "공정코드_R":
                    v = "R_IDs";
                    d = "RName";

                    // The second alias gives the display member a column name different from the
                    // value member, though both hold R_IDs.
                    f = "SELECT R_IDs, R_IDs RName   FROM   tR   WHERE   R_UseYn = 1  ORDER BY   R_IDs";
                    break;
                case "공정코드_RC":
                    v = "RC_IDs";
                    d = "RC_Name";

                    f = "SELECT RC_IDs, RC_IDs RC_Name   FROM tRC   WHERE RC_SeqF > 0 ORDER BY RC_SeqF";

                    break;
                case "RC공정":
                    v = "RC_IDs";
                    d = "RC_IDs";

                    f = "SELECT RC_IDs, RC_IDs FROM tRC WHERE RC_UseYn = 'True' ORDER BY RC_Seq";

                    break;
                case "RC공정_wp":
                    f = "SELECT RC_IDs, RC_Description FROM tRC";
                    f += " ORDER BY RC_Seq";
                    v = "RC_IDs";
                    d = "RC_Description";
                    break;
                case "대분류":
                    // The display text joins the type and its initial with two spaces, while the
                    // bare MTy stays the value.
                    f = "SELECT MTy, MTy + '  ' + MTy_Initial MtyName FROM tMty";
                    f += " ORDER BY MTy_Seq";
                    v = "MTy";
                    d = "MtyName";
                    break;
                case "소분류":
                    f = "SELECT MTy, MTy MtyName FROM tMty";
                    f += " ORDER BY MTy_Seq";
                    v = "MTy";
                    d = "MtyName";
                    break;
                case "제품군":
                    f = "SELECT MGrp, MGrp FROM tMGrp";
                    f += " ORDER BY MGrp_Seq";
                    v = "MGrp";
                    d = "MGrp";
                    break;

                case "불량유형":
                    f = "SELECT MGrp, MGrp FROM tMGrp";
                    f += " ORDER BY MGrp_Seq";
                    v = "MGrp";
                    d = "MGrp";
                    break;
                case "불량유형_공정별":
                    f = "SELECT FST_ID, FST_Name FROM tFST";
                    f += " ORDER BY FST_Name";
                    v = "FST_ID";
                    d = "FST_Name";
                    break;
                case "OD_ID":
                    f = "SELECT OD_ID, OD_Name  FROM tOD ";
                    f += " ORDER BY OD_Name";
                    v = "OD_ID";
                    d = "OD_Name";
                    break;
                case "생산부서":
                    f = "SELECT OD_ID, OD_Name  FROM tOD  WHERE OD_Type LIKE '%생산%'";
                    f += " ORDER BY OD_Name";
                    v = "OD_ID";
                    d = "OD_Name";
                    break;
                case "OE_ID":
                    // f is still "" at this point, so appending gives the same text as assigning.
                    // The leading space in similar cases below is harmless SQL.
                    f += "SELECT OE_ID, OE_Name  FROM tOE  WHERE OE_Level >= 5";
                    f += " ORDER BY OE_Name";
                    v = "OE_ID";
                    d = "OE_Name";
                    break;
                case "설비분류":
                    f += " SELECT E_Type_Name AS E_Type_ID, E_Type_Name   FROM   tE_Type   ORDER BY E_Type_Sno ";
                    v = "E_Type_ID";
                    d = "E_Type_Name";
                    break;
                case "설비공정":
                    f += " SELECT RC_IDs, RC_Description FROM tRC ";
                    v = "RC_IDs";
                    d = "RC_Description";
                    break;
                case "창고코드":
                    f = "SELECT WName_IDs, WName_Name  FROM  tWName ";
                    f += " ORDER BY WName_Name";
                    v = "WName_IDs";
                    d = "WName_Name";
                    break;
                case "설비명":
                    // When E_Standard is null or empty the display is just E_Name. Otherwise it is
                    // E_Name, a space and E_Standard: for example, "Press" and "200T" show as
                    // "Press 200T".
                    f += " SELECT E_IDs, CASE WHEN isnull(E_Standard,'') = '' THEN E_Name ELSE E_Name + ' ' + isnull(E_Standard,'') + '' END AS E_Name FROM tE ";
                    f += " ORDER BY E_Name";
                    v = "E_IDs";
                    d = "E_Name";

                    break;
                case "설비선택":
                    f += " SELECT E_IDs, E_Name FROM tE WHERE E_Code = 'M' ORDER BY E_IDs ";
                    v = "E_IDs";
                    d = "E_Name";

                    break;
                case "비가동내용":
                    f += " SELECT NOperC_ID, NOperC_Name FROM tNOper_C ORDER BY NOperC_ID ";
                    v = "NOperC_ID";
                    d = "NOperC_Name";

                    break;
                case "차종":
                    f += " SELECT DISTINCT M_Car , M_Car M_Car_Display FROM tM ORDER BY M_Car ";
                    v = "M_Car";
                    d = "M_Car_Display";
                    break;
                case "품명":
                    f += " SELECT DISTINCT M_Name , M_Name M_Name_Display FROM tM ORDER BY M_Name ";
                    v = "M_Name";
                    d = "M_Name_Display";
                    break;
                case "품번":
                    f += " SELECT DISTINCT M_Code , M_Code M_Code_Display FROM tM ORDER BY M_Code ";
                    v = "M_Code";
                    d = "M_Code_Display";
                    break;
                case "CELL":
                    f += " SELECT CELL_ID, CELL_Name FROM tCELL ORDER BY CELL_ID ";
                    v = "CELL_ID";
                    d = "CELL_Name";
                    break;
                case "M_Car":
                    f += " SELECT DISTINCT M_Car , M_Car M_Car_Display FROM tM ORDER BY M_Car ";
                    v = "M_Car";
                    d = "M_Car_Display";
                    break;
                case "M_Name":
                    f += " SELECT DISTINCT M_Name , M_Name M_Name_Display FROM tM ORDER BY M_Name ";
                    v = "M_Name";
                    d = "M_Name_Display";
                    break;
                case "M_Code":
                    f += " SELECT DISTINCT M_Code , M_Code M_Code_Display FROM tM ORDER BY M_Code ";
                    v = "M_Code";
                    d = "M_Code_Display";
                    break;
                case "M_Name_Code":
                    // The display column combines fixed label text with name and code, while the
                    // code alone is the value.
                    f += " SELECT M_Code, '품명: ' + M_Name + ' 품번: ' + M_Code M_Code_Display FROM tM ORDER BY M_Code";
                    v = "M_Code";
                    d = "M_Code_Display";
                    break;

                case "설비":
                    f += "SELECT E_IDs, E_Name FROM tE WHERE E_L_Level = '1'";
                    v = "E_IDs";
                    d = "E_Name";
                    break;

                case "지그":
                    f += "select E_IDs, E_Name FROM tE WHERE E_L_Level = '2'";
                    v = "E_IDs";
                    d = "E_Name";
                    break;

                //기준정보관리
                case "설비분류1":
                    f += " SELECT Combo_ID, Combo_Value FROM tCombo WHERE Combo_Name = '설비분류' ORDER BY Combo_ID ";
                    v = "Combo_ID";
                    d = "Combo_Value";

                    break;
                case "RC공정1":
                    // GROUP BY lists each RC_R_IDs once, and no ORDER BY is given, so the order is
                    // left to the server.
                    f = "SELECT RC_R_IDs,RC_R_IDs FROM tRC GROUP BY RC_R_IDs";
                    v = "RC_R_IDs";
                    d = "RC_R_IDs";
                    break;
                //용접일지
                case "용접설비":
                    // The batch starts with a USE statement. It switches the connection's database
                    // before the select runs, so the tE table is read from that database and not
                    // from the one in the connection string.
                    f += "USE LANNELIA SELECT E_IDs, CASE WHEN isnull(E_Standard,'') = '' THEN E_NickName ELSE E_NickName + ' ' + isnull(E_Standard,'') + '' END AS E_NickName FROM tE WHERE  E_Location = '용접LINE'";
                    v = "E_IDs";
                    d = "E_NickName";

                    break;
                //QC
                case "검사기준서":
                    f += " SELECT DISTINCT ISSTMA_Name, ISSTMA_Name ISSTMA_Name_Display FROM tISST_MA ORDER BY ISSTMA_Name ";
                    v = "ISSTMA_Name";
                    d = "ISSTMA_Name_Display";
                    break;
                case "버전":
                    f += " SELECT DISTINCT ISSTMA_Version, ISSTMA_Version ISSTMA_Version_Display FROM tISST_MA ORDER BY ISSTMA_Version ";
                    v = "ISSTMA_Version";
                    d = "ISSTMA_Version_Display";
                    break;
                case "검사구분":
                    f += " SELECT Combo_ID, Combo_Value FROM tCombo WHERE Combo_Name = '검사구분' ORDER BY Combo_ID ";
                    // The query also returns Combo_ID, but both members are Combo_Value, so the ID
                    // column is not bound.
                    v = "Combo_Value";
                    d = "Combo_Value";

                    break;
                case "관련부서":
                    f += " SELECT OD_ID, OD_Name FROM tOD ";
                    v = "OD_ID";
                    d = "OD_Name";

                    break;
                case "검사유형":
                    f += " SELECT Combo_ID, Combo_Value FROM tCombo WHERE Combo_Name = '검사유형' ORDER BY Combo_ID ";
                    v = "Combo_Value";
                    d = "Combo_Value";

                    break;
                case "공정New":
                    // R_i is selected but not bound, since both members point to R_IDs.
                    f += " SELECT R_i, R_IDs FROM tR ";
                    v = "R_IDs";
                    d = "R_IDs";

                    break;
                case "공정코드":
                    f += " SELECT RC_R_IDs, RC_IDs FROM tRC ";
                    v = "RC_R_IDs";
                    d = "RC_IDs";

                    break;

                //원가
                case "사업부":
                    f += " SELECT BGrp_IDs, BGrp_IDs    " +
                        "FROM tBGrp    " +
                        "WHERE BGrp_UseYN = 1    " +
                        "ORDER BY BGrp_Seq";
                    v = "BGrp_IDs";
                    d = "BGrp_IDs";
                    break;
                    
                case "PI부서":
                    f += " SELECT OD_ID, OD_Name from tOD";
                    v = "OD_ID";
                    d = "OD_Name";
                    break;
                case "PI담당자":
                    f += " SELECT OD_ID, OD_Name from tOD";
                    v = "OD_ID";
                    d = "OD_Name";
                    break;
                    
                case "PI영업담당":
                    f += " SELECT OE_ID, OE_Name from tOE";
                    v = "OE_ID";
                    d = "OE_Name";
                    break;

                case "PI오더상태":
                    f += " SELECT Combo_Id, Combo_Value from tCombo Where Combo_Name = 'PI오더상태'";
                    v = "Combo_Id";
                    d = "Combo_Value";
                    break;
                case "PI운송방법":
                    f += " SELECT Combo_Id, Combo_Value from tCombo Where Combo_Name = 'PI운송방법'";
                    v = "Combo_Id";
                    d = "Combo_Value";
                    break;
                case "PI수금조건":
                    f += " SELECT Combo_Id, Combo_Value from tCombo Where Combo_Name = 'PI수금조건'";
                    v = "Combo_Id";
                    d = "Combo_Value";
                    break;
                case "PI포장":
                    f += " SELECT Combo_Id, Combo_Value from tCombo Where Combo_Name = 'PI포장'";
                    v = "Combo_Id";
                    d = "Combo_Value";
                    break;
                case "PI선적일":
                    f += " SELECT Combo_Id, Combo_Value from tCombo Where Combo_Name = 'PI선적일'";
                    v = "Combo_Id";
                    d = "Combo_Value";
                    break;
                case "PI거래조건":
                    f += " SELECT Combo_Id, Combo_Value from tCombo Where Combo_Name = 'PI거래조건'";
                    v = "Combo_Id";
                    d = "Combo_Value";
                    break;
                case "입고타입":
                    f += " SELECT Combo_Id, Combo_Value from tCombo Where Combo_Name = '입고타입'";
                    v = "Combo_Id";
                    d = "Combo_Value";
                    break;


                // Placeholder query with one 'xxx' row under the column names ID and Name,
                // matching the members set here.
                default:
                    f = "SELECT 'xxx' ID, 'xxx' Name";
                    v = "ID";
                    d = "Name";
                    break;

            }
            ret[0] = f;
            ret[1] = v;
            ret[2] = d;

            return ret;
        }
        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each quote, for example a'b
        /// becomes a''b. null becomes "" so it can be concatenated.
        /// </summary>
        private static string SqlText(string pValue)
        {
            if (pValue == null)
                return "";

            return pValue.Replace("'", "''");
        }
        /// <summary>
        /// Reads one named setting from tzSet. When several rows share the name, ORDER BY Set_ID
        /// DESC picks the newest.
        /// </summary>
        public static string tzSet_Get(string pSet_Name)
        {
            string ret = "";

            string f = "";

            f = " SELECT TOP 1   Set_Value   FROM tzSet   WHERE 1=1 ";

            // An empty name adds no filter, so the newest Set_Value of any setting is returned.
            if (pSet_Name != "")
                f = f +
                    " AND Set_Name ='" + SqlText(pSet_Name) + "'";


            // Together with TOP 1 this makes the result the highest Set_ID row. No row, or a
            // failure after the message box, gives "".
            f += " ORDER BY Set_ID DESC ";

            try
            {
                using (SqlConnection conn = new SqlConnection(AppConfig.ConnectString))
                {
                    SqlCommand cmd = new SqlCommand(f, conn);
                    conn.Open();
                    SqlDataReader rd = cmd.ExecuteReader();
                    if (!rd.Read())
                        ret = "";
                    else
                        ret = rd[0].ToString();

                    rd.Close();
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Upsert for tzSet. A lookup with the same filter as tzSet_Get decides between UPDATE and
        /// INSERT, and the result of the final Execute is returned.
        /// </summary>
        public static Boolean tzSet_Set(string pSet_Name, string pValue)
        {
            string f = "";
            // Local time written as text in ISO-like order. It goes to Set_uDt on update and
            // Set_cDt on insert.
            string uDt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            f = " SELECT TOP 1   Set_Value   FROM tzSet   WHERE 1=1 ";

            if (pSet_Name != "")
                f = f +
                    " AND Set_Name ='" + SqlText(pSet_Name) + "'";


            f += " ORDER BY Set_ID DESC ";

            // GetdT returns an empty table on error as well as on no match, so a failed lookup
            // also leads to the INSERT branch.
            DataTable val = DatabaseHelper.GetdT(f);

            if (val.Rows.Count > 0)
            {
                // The UPDATE has no TOP or Set_ID condition, so every row with this name gets the
                // new value and time. With an empty name, every row in tzSet does.
                f = " UPDATE tzSet SET " +
                    " Set_Value ='" + SqlText(pValue) + "'," +
                    " Set_uDt ='" + uDt + "'" +
                    " WHERE 1=1 ";

                if (pSet_Name != "")
                    f = f +
                        " AND Set_Name ='" + SqlText(pSet_Name) + "'";
            }
            else
            {
                // A new row fills only name, value and creation time. Set_ID is not given here and
                // is left to the database.
                f = " INSERT INTO tzSet ( Set_Name, " +
                    " Set_Value, Set_cDt )";

                f = f +
                    " VALUES ('" + SqlText(pSet_Name) + "'," +
                    "         '" + SqlText(pValue) + "'," +
                    "         '" + uDt + "' )";
            }

            // Execute shows its own message boxes on failure, and Execute_P rejects text shorter
            // than 10 characters.
            if (!Execute(f))
                return false;

            return true;
        }
        /// <summary>
        /// Reads a stored value from tzUs for this PC and operating entity. Each non-empty argument
        /// narrows the match, and empty ones are left out of the filter.
        /// </summary>
        public static string tzUsGet(string pUs_Form, string pUs_Name, string pUs_LClass, string pUs_MClass, string pUs_SClass)
        {
            string ret = "";

            string sIp = AppConfig.PcIP;
            string sPc = AppConfig.PcName;

           
                string f = "";

                f = " SELECT TOP 1 Us_Value FROM tzUs WHERE 1=1 ";

                // The PC IP and name come from AppConfig. When either is "", rows from any PC can
                // match on that field.
                if (sIp != "")
                    f = f +
                    " AND Us_PcIP ='" + SqlText(sIp) + "'";

                if (sPc != "")
                    f = f +
                        " AND Us_PcName ='" + SqlText(sPc) + "'";

                if (pUs_Form != "")
                    f = f +
                        " AND Us_Form ='" + SqlText(pUs_Form) + "'";

                if (pUs_Name != "")
                    f = f +
                        " AND Us_Name ='" + SqlText(pUs_Name) + "'";

                if (pUs_LClass != "")
                    f = f +
                        " AND Us_LClass ='" + SqlText(pUs_LClass) + "'";

                if (pUs_MClass != "")
                    f = f +
                        " AND Us_MClass ='" + SqlText(pUs_MClass) + "'";

                if (pUs_SClass != "")
                    f = f +
                        " AND Us_SClass ='" + SqlText(pUs_SClass) + "'";



                // OperatingEntityId is appended without quotes, so the comparison uses its raw
                // text as a number or expression.
                f = f +
                    " AND Us_OE_ID =" + AppConfig.OperatingEntityId;

                // When several rows match, the one with the highest Us_i is returned.
                f += " ORDER BY Us_i DESC ";

                // GetString shows errors and gives "" both when nothing is stored and on failure.
                ret = DatabaseHelper.GetString(f);

            return ret;
        }
        /// <summary>
        /// Upsert for tzUs. The WHERE clause is built exactly as in tzUsGet, and it decides whether
        /// to UPDATE the matching rows or INSERT a new one.
        /// </summary>
        public static void tzUsSet(string pUs_Form, string pUs_Name, string pUs_LClass, string pUs_MClass, string pUs_SClass, string pUs_Value)
        {
            string f = "";

            string sIp = AppConfig.PcIP;
            string sPc = AppConfig.PcName;

            string cDt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // Only the row count of this lookup is used. The selected columns do not matter.
            f = " SELECT * FROM tzUs WHERE 1=1 ";

            if (sIp != "")
                f = f +
                " AND Us_PcIP ='" + SqlText(sIp) + "'";

            if (sPc != "")
                f = f +
                    " AND Us_PcName ='" + SqlText(sPc) + "'";

            if (pUs_Form != "")
                f = f +
                    " AND Us_Form ='" + SqlText(pUs_Form) + "'";

            if (pUs_Name != "")
                f = f +
                    " AND Us_Name ='" + SqlText(pUs_Name) + "'";

            if (pUs_LClass != "")
                f = f +
                    " AND Us_LClass ='" + SqlText(pUs_LClass) + "'";

            if (pUs_MClass != "")
                f = f +
                    " AND Us_MClass ='" + SqlText(pUs_MClass) + "'";

            if (pUs_SClass != "")
                f = f +
                    " AND Us_SClass ='" + SqlText(pUs_SClass) + "'";

            f = f +
                " AND Us_OE_ID =" + AppConfig.OperatingEntityId;

            DataTable val = DatabaseHelper.GetdT(f);

            if (val.Rows.Count > 0)
            {
                // All rows matching the filter are updated, not just the newest. An empty argument
                // widens the match to every value of that field.
                f = " UPDATE tzUs SET " +
                    " Us_Value ='" + SqlText(pUs_Value) + "'," +
                    " cDt ='" + cDt + "'" +
                    " WHERE 1=1 ";

                if (sIp != "")
                    f = f +
                    " AND Us_PcIP ='" + SqlText(sIp) + "'";

                if (sPc != "")
                    f = f +
                        " AND Us_PcName ='" + SqlText(sPc) + "'";

                if (pUs_Form != "")
                    f = f +
                        " AND Us_Form ='" + SqlText(pUs_Form) + "'";

                if (pUs_Name != "")
                    f = f +
                        " AND Us_Name ='" + SqlText(pUs_Name) + "'";

                if (pUs_LClass != "")
                    f = f +
                        " AND Us_LClass ='" + SqlText(pUs_LClass) + "'";

                if (pUs_MClass != "")
                    f = f +
                        " AND Us_MClass ='" + SqlText(pUs_MClass) + "'";

                if (pUs_SClass != "")
                    f = f +
                        " AND Us_SClass ='" + SqlText(pUs_SClass) + "'";


                f = f +
                    " AND Us_OE_ID =" + AppConfig.OperatingEntityId;

                DatabaseHelper.Execute(f);
            }
            else
            {
                // The insert stores every part, including empty ones. A later tzUsGet with an
                // empty argument skips that field, so it still matches this row.
                f = " INSERT INTO tzUs ( Us_PcIP, Us_PcName, Us_OE_ID, " +
                    " Us_Form, Us_Name, Us_LClass, Us_MClass, Us_SClass, " +
                    " Us_Value, cDt )";

                f = f +
                    " VALUES ('" + SqlText(sIp) + "'," +
                    "         '" + SqlText(sPc) + "'," +
                    "         '" + AppConfig.OperatingEntityId + "'," +
                    "         '" + SqlText(pUs_Form) + "'," +
                    "         '" + SqlText(pUs_Name) + "'," +
                    "         '" + SqlText(pUs_LClass) + "'," +
                    "         '" + SqlText(pUs_MClass) + "'," +
                    "         '" + SqlText(pUs_SClass) + "'," +
                    "         '" + SqlText(pUs_Value) + "'," +
                    "         '" + cDt + "' )";

                // The bool from Execute is discarded, so the caller only learns of a failure
                // through Execute's message box.
                DatabaseHelper.Execute(f);
            }
        }

        /// <summary>
        /// Runs a non-query in a named transaction on the configured connection and reports the
        /// outcome as text instead of a bool.
        /// </summary>
        public static string GetStringTranXXXXX(string pQuery)
        {
            string pQueryTemp = "";

            pQueryTemp = pQuery.Replace("＿", "|||\r\n");
            pQueryTemp = pQueryTemp.Replace("＝", "===");
            System.Console.WriteLine(pQueryTemp);

            pQuery = pQuery.Replace("＿", "|||");
            pQuery = pQuery.Replace("＝", "===");

            string ret = "";

            try
            {
                using (SqlConnection conn = new SqlConnection(AppConfig.ConnectString))
                {
                    conn.Open();
                    SqlCommand cmd = conn.CreateCommand();
                    SqlTransaction tran = conn.BeginTransaction("Csql.Execute.Transaction");

                    cmd.Connection = conn;
                    cmd.Transaction = tran;

                    try
                    {
                        cmd.CommandTimeout = 30000;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = pQuery;

                        cmd.ExecuteNonQuery();

                        tran.Commit();
                        // The string "true" is set only after Commit. Every failure path leaves
                        // ret as "", and messages are always shown.
                        ret = "true";
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        MessageBox.Show(ex.Message);


                    }
                    tran = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return ret;

        }
    }
}
