/*
 * Static helpers that read and write INI-file values through the Windows profile-string functions
 * in kernel32.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace AutoUpdate
{
    class Cini
    {
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int Size, string filePath);
        [DllImport("Kernel32.dll")]
        private static extern long WritePrivateProfileString(string Section, string Key, string val, string filePath);

        //Section 구역 [Network], Key 키 StartPort=, Value 값 StartPort=32400, PathFile 파일명 설정.ini 등등
        public static void IniWrite(string Section, string Key, string Value, string PathFile)
        {
            // The API creates the section and key when they are absent, and a null Value deletes
            // the key.
            WritePrivateProfileString(Section, Key, Value, PathFile);
        }

        public static string IniRead(string Section, string Key, string PathFile)
        {
            StringBuilder SectionValue = new StringBuilder(2000);
            // Values longer than the 2000-character buffer are truncated, and a missing key or
            // section returns the default passed here instead.
            GetPrivateProfileString(Section, Key, "", SectionValue, 2000, PathFile);
            return SectionValue.ToString();
        }
    }
}
