/*
 * File and archive helpers for the installer: zip creation and extraction, directory creation and
 * emptying, reading a four-line version file, and reading a whole text file. StartZipFile and
 * ReadVersionTxt first call WaitUntilFile, which polls for the file once a second for up to ten
 * checks while pumping the Windows Forms message queue, so these calls can hold the UI thread for
 * about ten seconds while still letting windows repaint. StartZipFile, ReadVersionTxt and
 * ReadFileToEnd show a size-2 FormMessageBox on failure and return a flag or empty text instead of
 * throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;

namespace Install_BillardSetup
{
    internal class FileUtil
    {
        private enum RecycleFlags : uint
        {
            /// <summary>
            /// Values are distinct powers of two, so they can be OR-ed together into one flag set.
            /// </summary>
            SHERB_NOCONFIRMATION = 0x00000001,
            SHERB_NOPROGRESSUI = 0x00000002,
            SHERB_NOSOUND = 0x00000004,
        }
        /// <summary>
        /// Mode picks the action: 0 zips startPath into FileName, 1 extracts FileName into
        /// extractPath, and any other value does nothing but still returns true. With Down_All
        /// false nothing is touched and the result is true.
        /// </summary>
        public bool StartZipFile(int Mode, string startPath, string FileName, string extractPath,bool Down_All)
        {
            // Waits up to about ten seconds for FileName to appear and ignores the timeout, so for
            // Mode 0 an existing archive only delays the call; CreateFromDirectory then throws if
            // the file is already there.
            WaitUntilFile(FileName);
            // Stays false only when Down_All is true and the zip or extract call throws.
            bool ReadOK = false;
            if (Down_All){
                try
                {
                    // The two Mode tests are separate ifs, so a Mode other than 0 or 1 skips both
                    // and still reaches ReadOK = true.
                    if (Mode == 0) { System.IO.Compression.ZipFile.CreateFromDirectory(startPath, FileName); }
                    if (Mode == 1) { System.IO.Compression.ZipFile.ExtractToDirectory(FileName, extractPath); }
                    ReadOK = true;
                }
                catch (Exception ex)
                {
                    FormMessageBox.Show(2, ex.Message, "Zip Error", "OK", MessageBoxIcon.None);
                }
            }
            else
            {
                ReadOK = true;
            }
            return ReadOK;
        }
        /// <summary>
        /// True means the directory was missing and has just been created; an existing directory
        /// gives false, so the result does not mean "exists".
        /// </summary>
        public bool CheckDirAndCreate(string Dir)
        {
            bool NewDir = false;
            if (!Directory.Exists(Dir))
            {
                Directory.CreateDirectory(Dir); NewDir = true;
            }
            return NewDir;
        }

        /// <summary>
        /// Deletes every file and, recursively, every subdirectory under path but keeps path
        /// itself; nothing is caught, so a missing path or a locked file throws to the caller.
        /// </summary>
        public void DeleteDirInhold(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);

            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete();
            }
            foreach (DirectoryInfo dir in di.GetDirectories())
            {
                dir.Delete(true);
            }
        }
        /// <summary>
        /// The first four lines are read in order as version, download URL, Base64 hash and RSA
        /// text. ReadLine returns null at end of file, so a file with fewer lines leaves the later
        /// outputs null while still returning true.
        /// </summary>
        public bool ReadVersionTxt(string Filename,out string version,out string downUrl,out string hashBase64, out string rsaText)
        {
            bool ReadOK = false;
            // This default text, which names the file, is shown only when the file never appears.
            string ReadError = "File findes ikke " + Filename;
            version = "";downUrl = "";hashBase64 = "";rsaText = "";
            WaitUntilFile(Filename);
            if (File.Exists(Filename)) // Check file 
            {
                StreamReader rStreamReader = null;
                try
                {
                    rStreamReader = new StreamReader(Filename);
                    version = rStreamReader.ReadLine();
                    downUrl = rStreamReader.ReadLine();
                    hashBase64 = rStreamReader.ReadLine();
                    rsaText = rStreamReader.ReadLine();
                    ReadOK = true;
                    if(rStreamReader != null)
                    {
                        rStreamReader.Close();
                    }
                    
                }
                catch (Exception ex)
                {
                    // The full exception text, stack trace included, replaces the default message.
                    ReadError = ex.ToString();
                }
                finally
                {
                     if(rStreamReader != null)
                    {
                        rStreamReader.Close();
                    }
                }
            }
            if (!ReadOK) { FormMessageBox.Show(2, ReadError, "Version Error", "OK", MessageBoxIcon.None); }
            return ReadOK;
        }
        /// <summary>
        /// Example: a file that appears after 3.5 s fails the checks at 0, 1, 2 and 3 s and passes
        /// the one at about 4 s, so the result is true; after ten failed checks it returns false.
        /// </summary>
        private bool WaitUntilFile(string SaveDirFile) 
        {
            bool ReadOK = true;
            int i = 0;
            while (!File.Exists(SaveDirFile))
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
                i++;
                if (i == 10) { ReadOK = false; break; }
            }
            System.Windows.Forms.Application.DoEvents();
            return ReadOK;
        }
        /// <summary>
        /// An empty file and a failed read both return an empty string; only the failed read also
        /// shows a message.
        /// </summary>
        public string ReadFileToEnd(string Filename)
        {
            string ut = "";
            try
            {
                using (var sReader = new StreamReader(Filename))
                {
                    ut = sReader.ReadToEnd();                //read to end off all lines in one string
                }
            }
            catch (Exception ex)
            {
                FormMessageBox.Show(2, ex.Message, "Error in read file", "OK", MessageBoxIcon.None);
            }
            return ut;
        }
    }
}
