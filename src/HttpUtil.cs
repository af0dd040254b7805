using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;

namespace Install_BillardSetup
{
    class HttpUtil
    {
        public string Download_dir_path = @"C:\Temp";
        public readonly string homePateURL = "https://files.example/setup-repo";
        public string Default_url = "https://files.example/setup-repo/raw/main/";
        private string ErrorStr = "";
        /// <summary>
        /// Returns an empty string on success, the exception text when the download fails, or "File
        /// Error" when the file has not appeared within about ten seconds.
        /// </summary>
        public string Download(string Filename,bool Down_All)
        {
            ErrorStr = "";
            if (Down_All)
            {
                string SaveDirFile = "";
                if (!Directory.Exists(Download_dir_path)) { Directory.CreateDirectory(Download_dir_path); }
                SaveDirFile = Path.Combine(Download_dir_path, Filename);
                // async void cannot be awaited, so this call returns at its first await; the wait
                // below is what holds the caller until the file exists.
                Download_Install(SaveDirFile, Filename);
                // The file shows up once FileMode.CreateNew has run, before copying is finished,
                // so the wait can end on a partly written file.
                WaiteUntilFile(SaveDirFile);
            }
           
            return ErrorStr;
        }
        private async void Download_Install(string SaveDirFile, string Filename)
        {            
            try
            {
                HttpClient client = new HttpClient();
                var DownloadPath = SaveDirFile;

                // Create download path
                if (!Directory.Exists(Download_dir_path)) { Directory.CreateDirectory(Download_dir_path); }

                Uri uri = new Uri(Default_url + Filename);
                var RsponsMSG = await client.GetAsync(uri);

                // The old copy is removed first, because CreateNew throws when the file already
                // exists.
                if (System.IO.File.Exists(DownloadPath)) { System.IO.File.Delete(DownloadPath); }
                using (var fs = new FileStream(DownloadPath, FileMode.CreateNew))
                {
                    await RsponsMSG.Content.CopyToAsync(fs);
                    fs.Flush();
                    fs.Dispose();
                    fs.Close();
                }
                client.Dispose();
            }
            catch(Exception ex)
            {
                // Set after Download may already have returned, so a late failure is not seen by
                // the caller.
                ErrorStr = ex.ToString();                
            }
            finally
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }
        private void WaiteUntilFile(string SaveDirFile)
        {
            int i = 0;
            while (!File.Exists(SaveDirFile))
            {
                System.Threading.Thread.Sleep(1000);
                System.Windows.Forms.Application.DoEvents();
                i++;
                if (i == 10) { ErrorStr = "File Error"; return; }
            }           
        }
    }
}
