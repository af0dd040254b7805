/*
 * Downloads one file from a fixed base URL into a local folder for the installer. Download starts
 * the async Download_Install, then polls the returned Task once a second for at most ten checks
 * while pumping the Windows Forms message queue. When called on the UI thread, the awaits inside
 * Download_Install resume through that message queue, so the DoEvents calls in the wait loop are
 * what let the download move forward. Failures come back as text through the shared ErrorStr
 * field, not as exceptions.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Install_BillardSetup
{
    class HttpUtil
    {
        /// <summary>
        /// Public, so a caller can change the target folder before calling Download.
        /// </summary>
        public string Download_dir_path = @"C:\Temp";
        public readonly string homePageURL = "https://files.example/setup-repo";
        /// <summary>
        /// Filenames are appended to this by plain concatenation, so it must end with a slash.
        /// </summary>
        public string Default_url = "https://files.example/setup-repo/raw/main/";
        private string ErrorStr = "";
        /// <summary>
        /// Returns an empty string on success, the exception text when the download fails, or "File
        /// Error" when the download has not finished within about ten seconds.
        /// </summary>
        public string Download(string Filename,bool Down_All)
        {
            // Reset on every call so an earlier error does not carry over.
            ErrorStr = "";
            if (Down_All)
            {
                string SaveDirFile = "";
                if (!Directory.Exists(Download_dir_path)) { Directory.CreateDirectory(Download_dir_path); }
                SaveDirFile = Path.Combine(Download_dir_path, Filename);
                // This call returns at its first await; the wait below holds the caller until the
                // download has finished or failed.
                WaitUntilDownloaded(Download_Install(SaveDirFile, Filename));
            }
           
            return ErrorStr;
        }
        private async Task Download_Install(string SaveDirFile, string Filename)
        {            
            try
            {
                HttpClient client = new HttpClient();

                // Create download path
                if (!Directory.Exists(Download_dir_path)) { Directory.CreateDirectory(Download_dir_path); }

                // A response with a non-success status makes EnsureSuccessStatusCode throw; the
                // catch below stores the full exception text in ErrorStr.
                Uri uri = new Uri(Default_url + Filename);
                var Response = await client.GetAsync(uri);
                Response.EnsureSuccessStatusCode();

                // The old file is removed first because FileMode.CreateNew throws when the file
                // already exists.
                if (System.IO.File.Exists(SaveDirFile)) { System.IO.File.Delete(SaveDirFile); }
                using (var fs = new FileStream(SaveDirFile, FileMode.CreateNew))
                {
                    await Response.Content.CopyToAsync(fs);
                    fs.Flush();
                    fs.Dispose();
                    fs.Close();
                }
                client.Dispose();
            }
            catch(Exception ex)
            {
                ErrorStr = ex.ToString();                
            }
            finally
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }
        /// <summary>
        /// Example: a download that ends after 2.3 s is seen as complete at the third check, after
        /// three one-second sleeps. On timeout the task keeps running, and a later failure can
        /// still overwrite "File Error" in ErrorStr.
        /// </summary>
        private void WaitUntilDownloaded(Task Install)
        {
            int i = 0;
            while (!Install.IsCompleted)
            {
                System.Threading.Thread.Sleep(1000);
                System.Windows.Forms.Application.DoEvents();
                i++;
                if (i == 10) { ErrorStr = "File Error"; return; }
            }           
        }
    }
}
