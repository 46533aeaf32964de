/*
 * Update window that, once shown, downloads the program executable and Version.ini from
 * AppConfig.FtpUrl into C:\YR_BC_Management, replacing any existing copies. It then offers to
 * start the new executable and closes itself. Credentials come from the FtpUser and FtpPassword
 * app settings. All work runs inside the Shown handler on the UI thread, so the window does not
 * repaint or respond until the downloads finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Configuration;
using DevExpress.XtraEditors;

namespace AutoUpdate
{
    public partial class fm_AutoUpdate : XtraForm
    {
        public fm_AutoUpdate()
        {
            InitializeComponent();
        }


        private void AutoUpdate_Shown(object sender, EventArgs e)
        {
            lbl_update.Text = "업데이트 중입니다......";

            // Files are downloaded in this order, so a failure on the executable leaves
            // Version.ini under C:\YR_BC_Management unchanged.
            string[] ftpFileList = { "YR_BC_Management.exe" , "Version.ini" };      // 받을 파일 리스트

            try
            {
                // FTP 서버로부터 리스트의 파일을 받아온다
                for (int i = 0; i < ftpFileList.Length; i++)
                {
                    string ServerFileName = AppConfig.FtpUrl + ftpFileList[i];               // 접속할 서버 주소 경로
                    FtpWebRequest clsRequest = (FtpWebRequest)WebRequest.Create(new Uri(ServerFileName));
                    clsRequest.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["FtpUser"], ConfigurationManager.AppSettings["FtpPassword"]);
                    clsRequest.KeepAlive = false;
                    clsRequest.Method = WebRequestMethods.Ftp.DownloadFile;      // FTP 옵션은 WebRequestMethods.Ftp 에 모든 메서드가 있다.

                    string saveFileName = "C://YR_BC_Management//" + ftpFileList[i];            // 다운받을 사용자 로컬컴퓨터 경로 및 파일명
                    FtpWebResponse clsResponse = (FtpWebResponse)clsRequest.GetResponse();
                    Stream ftpStream = clsResponse.GetResponseStream();              // 서버로부터 받는 데이터

                    // FileMode.Create truncates an existing file, so the old copy is overwritten
                    // as bytes arrive.
                    FileStream localFileStream = new FileStream(saveFileName, FileMode.Create);

                    int bufferSize = 2048;
                    int readCount;
                    byte[] buffer = new byte[bufferSize];

                    // Read returns 0 only at end of stream, which ends the loop; each pass writes
                    // exactly the bytes just read, up to 2048.
                    readCount = ftpStream.Read(buffer, 0, bufferSize);

                    while (readCount > 0)
                    {
                        localFileStream.Write(buffer, 0, readCount);
                        readCount = ftpStream.Read(buffer, 0, bufferSize);

                        progress_Updater.Properties.Step = 1;
                        progress_Updater.Properties.PercentView = true;
                        progress_Updater.Properties.Maximum = readCount;
                        progress_Updater.Properties.Minimum = 0;

                    }
                    localFileStream.Close();
                    ftpStream.Close();
                    clsResponse.Close();
                }
                lbl_update.Text = "업데이트가 완료되었습니다.";

                if (MessageBox.Show("업데이트가 완료 되었습니다.\r실행하시겠습니까?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ProcessStartInfo start = new ProcessStartInfo("C:\\YR_BC_Management\\YR_BC_Management.exe");
                    System.Diagnostics.Process.Start(start);

                }

            }
            catch (WebException ex)
            {
                // WebException covers failed connections, failed logins and missing server files
                // alike, and all of them show this one message.
                MessageBox.Show("FTP 접속정보가 올바르지 않습니다.");

                Console.WriteLine(ex.Message);
            }
            catch (FileNotFoundException ex)
            {
                MessageBox.Show("파일을 찾을 수 없습니다.");

                Console.WriteLine(ex.Message);
            }
            // Reached after success, a declined prompt or either handled error; other exception
            // types skip it and propagate out of the Shown handler.
            this.Close();
        }
    }
}
