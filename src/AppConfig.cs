/*
 * Holds process-wide settings and session values as static properties, each a plain get/set over a
 * private static field with no validation, conversion or change notification. All code in the
 * process reads and writes the same values, so whatever sets a value must run before anything
 * reads it. In this program, Main fills ConnectString, CurrentVersion, NewVersion and FtpUrl
 * before the update form reads FtpUrl. Until assigned, strings read as null, numbers as 0,
 * SuperAdmin as false and DebugTime as DateTime.MinValue.
 */
using System;
using System.Windows.Forms;

namespace AutoUpdate
{
    class AppConfig
    {
        /// <summary>
        /// A static DateTime field starts as DateTime.MinValue, so a reader cannot tell an unset
        /// DebugTime from that date without a separate check.
        /// </summary>
        private static DateTime _DebugTime;
        static public DateTime DebugTime
        {
            get { return _DebugTime; }
            set { _DebugTime = value; }
        }

        private static string _PoGroupLot;
        static public string PoGroupLot
        {
            get { return _PoGroupLot; }
            set { _PoGroupLot = value; }
        }
        private static string _MaterialIds;
        static public string MaterialIds
        {
            get { return _MaterialIds; }
            set { _MaterialIds = value; }
        }

        private static string _RCRTSTMA_ID;
        static public string RCRTSTMA_ID
        {
            get { return _RCRTSTMA_ID; }
            set { _RCRTSTMA_ID = value; }
        }
        private static string _DevSkinName;
        static public string DevSkinName
        {
            get { return _DevSkinName; }
            set { _DevSkinName = value; }
        }



        /// <summary>
        /// OperatingEntityId, OE_Level and OperatingEntityOdId read as 0 before any assignment,
        /// which callers cannot tell apart from a real value of 0.
        /// </summary>
        private static int _OperatingEntityId;
        static public int OperatingEntityId
        {
            get { return _OperatingEntityId; }
            set { _OperatingEntityId = value; }
        }

        private static string _OE_Name;
        static public string OE_Name
        {
            get { return _OE_Name; }
            set { _OE_Name = value; }
        }

        private static int _OE_Level;
        static public int OE_Level
        {
            get { return _OE_Level; }
            set { _OE_Level = value; }
        }


        private static int _OperatingEntityOdId;
        static public int OperatingEntityOdId
        {
            get { return _OperatingEntityOdId; }
            set { _OperatingEntityOdId = value; }
        }

        private static string _LoginID;
        static public string LoginID
        {
            get { return AppConfig._LoginID; }
            set { AppConfig._LoginID = value; }
        }

        /// <summary>
        /// Kept as a plain string in a static field for the life of the process; the setter stores
        /// whatever it is given, including null.
        /// </summary>
        private static string _LoginPW;
        static public string LoginPW
        {
            get { return AppConfig._LoginPW; }
            set { AppConfig._LoginPW = value; }
        }

        /// <summary>
        /// DepositAmount and DpQty are strings, not numbers; the properties do no parsing, so any
        /// numeric use must convert the text itself.
        /// </summary>
        private static string _DepositAmount;
        static public string DepositAmount
        {
            get { return AppConfig._DepositAmount; }
            set { AppConfig._DepositAmount = value; }
        }

        private static string _DpQty;
        static public string DpQty
        {
            get { return AppConfig._DpQty; }
            set { AppConfig._DpQty = value; }
        }

        /// <summary>
        /// Program.Main sets this from the V_Ver column of the first row of tVer ordered by V_i
        /// descending, then compares it with CurrentVersion.
        /// </summary>
        private static string _NewVersion;
        static public string NewVersion
        {
            get { return AppConfig._NewVersion; }
            set { AppConfig._NewVersion = value; }
        }

        /// <summary>
        /// Main reads this from the Version key of the CONFIG section of Version.ini in the working
        /// directory. The comparison with NewVersion is ordinal string inequality, so "1.0" and
        /// "1.00" count as different and start an update.
        /// </summary>
        private static string _CurrentVersion;
        static public string CurrentVersion
        {
            get { return AppConfig._CurrentVersion; }
            set { AppConfig._CurrentVersion = value; }
        }

        private static string _CurrentPath;
        static public string CurrentPath
        {
            get { return AppConfig._CurrentPath; }
            set { AppConfig._CurrentPath = value; }
        }

        private static string _CurrentFileName;
        static public string CurrentFileName
        {
            get { return AppConfig._CurrentFileName; }
            set { AppConfig._CurrentFileName = value; }
        }


        private static string _YRConnectString;
        static public string YRConnectString
        {
            get { return AppConfig._YRConnectString; }
            set { AppConfig._YRConnectString = value; }
        }

        /// <summary>
        /// Filled at startup from the connection string named ConnectString in the application
        /// configuration file, before the version query runs.
        /// </summary>
        private static string _ConnectString;
        static public string ConnectString
        {
            get { return AppConfig._ConnectString; }
            set { AppConfig._ConnectString = value; }
        }

        /// <summary>
        /// Taken from the V_Url column of the same tVer row as NewVersion. The update form appends
        /// each file name with no separator, so the value must end in "/": a value ending in "/"
        /// plus "Version.ini" gives ".../Version.ini".
        /// </summary>
        private static string _FtpUrl;
        static public string FtpUrl
        {
            get { return AppConfig._FtpUrl; }
            set { AppConfig._FtpUrl = value; }
        }


        private static string _WebUrl;
        static public string WebUrl
        {
            get { return AppConfig._WebUrl; }
            set { AppConfig._WebUrl = value; }
        }



        private static string _OCNameKr;
        static public string OCNameKr
        {
            get { return AppConfig._OCNameKr; }
            set { AppConfig._OCNameKr = value; }
        }

        private static string _OCNameEn;
        static public string OCNameEn
        {
            get { return AppConfig._OCNameEn; }
            set { AppConfig._OCNameEn = value; }
        }

        private static string _OC_PlantCode;
        static public string OC_PlantCode
        {
            get { return AppConfig._OC_PlantCode; }
            set { AppConfig._OC_PlantCode = value; }
        }



        private static string _PcName;
        static public string PcName
        {
            get { return AppConfig._PcName; }
            set { AppConfig._PcName = value; }
        }
        private static string _PcIP;
        static public string PcIP
        {
            get { return AppConfig._PcIP; }
            set { AppConfig._PcIP = value; }
        }
        private static string _PcMac;
        static public string PcMac
        {
            get { return AppConfig._PcMac; }
            set { AppConfig._PcMac = value; }
        }

        private static string _Type;
        static public string Type
        {
            get { return AppConfig._Type; }
            set { AppConfig._Type = value; }
        }

        /// <summary>
        /// Reads as false until some code assigns it.
        /// </summary>
        private static bool _SuperAdmin;
        static public bool SuperAdmin
        {
            get { return _SuperAdmin; }
            set { _SuperAdmin = value; }
        }

        /// <summary>
        /// GridKeyColumn and GridKeyValue are separate strings; nothing here keeps them in step, so
        /// each must be set on its own.
        /// </summary>
        private static string _GridKeyColumn;
        static public string GridKeyColumn
        {
            get { return _GridKeyColumn; }
            set { _GridKeyColumn = value; }
        }

        private static string _GridKeyValue;
        static public string GridKeyValue
        {
            get { return _GridKeyValue; }
            set { _GridKeyValue = value; }
        }


        private static string _ReportDirectory;
        static public string ReportDirectory
        {
            get { return _ReportDirectory; }
            set { _ReportDirectory = value; }
        }

        static public void openForm0()
        {
        }
        static public void openForm1()
        {
        }
        static public void openForm2()
        {
        }
    }

}
