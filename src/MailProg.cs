/*
 * Installs or updates the BillardSetup program from a Windows Forms window. Loading the form sets
 * its size and title and, when the program's exe already exists, asks whether to update, closing
 * at once on No. The Start button runs StartInstall, which first makes sure a .NET runtime with
 * major version 8 or 9 is present, downloading and silently running the SDK installer if it is
 * not. It then fetches a version file and a zip through HttpUtil, unpacks the zip, stops a running
 * copy, copies the files with Xcopy and places a desktop shortcut. All work runs on the UI thread,
 * so each step goes through UpdateHeader, which pumps messages and pauses so the label and
 * progress bar repaint.
 */
using System;
using System.Net.Http;
using System.Windows.Forms;

using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading;
using System.Reflection;
using System.Drawing;

using System.Net;





namespace Install_BillardSetup
{
    public partial class MailProg : Form
    {
        /// <summary>
        /// When true the window stays wide so the LB list box shows DebugLine messages; when false
        /// the box is pushed out of view.
        /// </summary>
        bool Debug = false;
        /// <summary>
        /// Each UpdateHeader call here adds 10, so twelve steps would fill the bar.
        /// </summary>
        const int BarStatusMax = 120;
        int StatusCnt = 0;

        /// <summary>
        /// Set in StartInstall before CheckDotNet runs, so CopyBillardSetup can pick the x64 or x86
        /// file names even when CheckDotNet returns early.
        /// </summary>
        bool is64Bit = false;

        Utilities Utilities = new Utilities();
        FileUtil FileUtil = new FileUtil();
        HttpUtil HttpUtil = new HttpUtil();

        public MailProg()
        {
            InitializeComponent();
        }

        private void MailProg_Load(object sender, EventArgs e)
        {

            DialogResult DR = DialogResult.Yes;

            // Whether this file exists decides if the update question is shown.
            string ExeName = @"C:\ScoreBoards\BillardSetup\BillardSetup.exe";

            if (Debug == true)
            {
                this.Size = new Size(1380, 300);
            }
            else
            {
                // At 550 px wide, the list box at x 557 falls outside the client area.
                this.Size = new Size(550, 300);

                // Shifts right by 415 = (1380 - 550) / 2, so the narrow window sits where the
                // centre of the wide one would.
                this.Location = new Point(this.Location.X + 415, this.Location.Y);
            }

            LB.Items.Clear();

            ProgressBarStatus.Maximum = BarStatusMax;

            LabelHeader.Text = "";

            this.Text = GetCompanyInfo();


            if (System.IO.File.Exists(ExeName))
            {

                DR = FormMessageBox.Show(2, "Vil du godt opdater BillardSetup ?", "BillardSetup er installeret", "YESNO",
                                  MessageBoxIcon.Question);

                if (Debug == true)
                {
                    LB.Items.Add(DR);
                }

                if (DR == DialogResult.No)
                {
                    // ExitProgram(true) quits without filling the progress bar; the return keeps
                    // the rest of Load from running.
                    ExitProgram(true);
                    return;
                }
            }
        }

        private void Start_BT_Click(object sender, EventArgs e)
        {
            StartInstall();

            return;
        }

        private string GetCompanyInfo()
        {
            AssemblyInfo info;
            info = new AssemblyInfo(Assembly.GetEntryAssembly());

            // The four values are joined with single spaces, including a trailing one, to form the
            // window title.
            return info.Product + " " + info.Version + " " + info.Company + " " + info.Copyright + " ";
        }

        public void DebugLine(String Str)
        {
            if (Debug == true)
            {
                LB.Items.Add(Str);
            }
        }

        private void StartInstall()
        {
            StatusCnt = 0;
            is64Bit = Environment.Is64BitOperatingSystem;

            DebugLine("Start");
            UpdateHeader("Check om Program er installeret", 10);

            // The program files are copied only when a suitable runtime was found or the installer
            // started without an exception.
            if (CheckDotNet() == true)
            {
                CopyBillardSetup();
            }
           

            return;
        }

        /// <summary>
        /// Returns true when a runtime above major version 7 is found or the installer ran without
        /// throwing; returns false when the download or the start of the installer fails.
        /// </summary>
        private Boolean CheckDotNet()
        {
            int Version = 0;
            string Revision = "";

            bool Status = true;

            string downloadPath;

            UpdateHeader("Check Version af DotNet", 10);

            (Version, Revision) = CheckDotNetVersion("dotnet", "--list-sdks");
           

            // The SDK result is only logged; the runtime query below overwrites both values and
            // alone decides.
            DebugLine(Version + " = " + Revision);

            (Version, Revision) = CheckDotNetVersion("dotnet", "--list-runtimes");


            DebugLine(Version + " = " + Revision);

            // Version is 8 or 9 when a matching runtime line was found, 0 when none was, and -1
            // when dotnet could not be run, so both of the latter fall through to the download.
            if (Version >7 )
            {
                return Status;
            }

            UpdateHeader("Check for 32/64 bit System", 10);


            is64Bit = Environment.Is64BitOperatingSystem;

            if (is64Bit == true)
            {
                DebugLine("Dette er et 64 Bit system");
            }
            else
            {
                DebugLine("Dette er et 32 Bit system");
            }

            string url;

            DebugLine("Start Download af DotNet.");
            UpdateHeader("Start Download af DotNet.", 10);

            try
            {
              
                if (is64Bit == true)
                {
                     url = "https://builds.dotnet.microsoft.com/dotnet/Sdk/8.0.414/dotnet-sdk-8.0.414-win-x64.exe";
                     // Relative name, so the file lands in the working directory; the same name
                     // starts the installer and is deleted at the end.
                     downloadPath = "dotnet-runtime-x64.exe";

                }
                else
                {
                    url = "https://builds.dotnet.microsoft.com/dotnet/Sdk/8.0.414/dotnet-sdk-8.0.414-win-x86.exe";
                    downloadPath = "dotnet-runtime-x86.exe";
                }
               

                DebugLine("Downloader .NET Runtime...");
                UpdateHeader("Downloader .NET Runtime...", 10);

                using (WebClient client = new WebClient())
                {
                    // Blocks the UI thread until the whole file is written.
                    client.DownloadFile(url, downloadPath);
                }

                DebugLine("Download færdig.");
                UpdateHeader("Download færdig", 10);
            }
            catch (Exception ex)
            {
                Status = false;
                FormMessageBox.Show(2, "Fejl: " + ex.Message, "Kan ikke hente DotNet", "OK",
                                    MessageBoxIcon.Hand);
                // Returning false here stops StartInstall from copying the program files.
                return Status;
            }

            DebugLine("Starter installation...");
            UpdateHeader("Starter .NET instalation", 10);

            try
            {

                // The installer switches request a silent install without a reboot; WaitForExit
                // makes the copy wait until it finishes, and only an exception from starting the
                // process sets Status to false.
                Process process = new Process
                {
                    StartInfo =
                    {
                        FileName = downloadPath,
                        Arguments = "/install /quiet /norestart",  // Silent install med norestart
                        Verb = "runas",
                        CreateNoWindow = true,
                        UseShellExecute = false
                    }
                };
                process.Start();
                DebugLine("Installationen er startet.");
                process.WaitForExit();

            }
            catch (Exception ex)
            {
                Status = false;
                FormMessageBox.Show(2, "Fejl: " + ex.Message, "Kan ikke installer DotNet", "OK",
                                    MessageBoxIcon.Hand);

            }

            // The installer file is removed whether or not the installation succeeded.
            if (System.IO.File.Exists(downloadPath))
            {

                System.IO.File.Delete(downloadPath);
            }
            return Status;
        }


        /// <summary>
        /// Runs a command and scans its output for a version starting with 8. or 9., returning that
        /// major digit and the last matching line. Lines with 9. are scanned last, so they win over
        /// 8. lines. With no match the result is (0, ""); when the command cannot run it is (-1,
        /// "Fejl: " plus the message).
        /// </summary>
        static (int, string) CheckDotNetVersion(string fileName, string arguments)
        {
            
            int Value=0;

            string Revision = "";


            int CharNr = 0;

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = fileName,
                    Arguments = arguments,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true

                };

                using (Process process = Process.Start(psi))
                {
                    // Reading the whole output before WaitForExit keeps the child from blocking on
                    // a full redirected pipe.
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    Console.WriteLine(output);

                    string[] lines = output.Split('\n');


                    foreach (var line in lines)
                    {
                        // The leading space lets a version at the very start of a line match too;
                        // for "8.0.414 [...]" the prefixed line " 8.0.414" gives index 0, and
                        // line.Substring(0, 1) is "8".
                        CharNr = (" " + line).IndexOf(" 8.");
                        if (CharNr>-1)
                            if ( int.TryParse(line.Substring(CharNr, 1), out Value))
                                if (Value>7)
                                {
                                    Revision = line;
                                }
                    }

                    foreach (var line in lines)
                    {
                        CharNr = (" " + line).IndexOf(" 9.");
                        if (CharNr > -1)
                            if (int.TryParse(line.Substring(CharNr, 1), out Value))
                                if (Value > 7)
                                {
                                    Revision = line;
                                }
                    }
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("Fejl: " + ex.Message);
                Revision = "Fejl: " + ex.Message;
                Value = -1;
            }

            return (Value, Revision);

        }




        /// <summary>
        /// Downloads, unpacks and installs the program, then cleans up the temp files and quits
        /// whether or not a step failed.
        /// </summary>
        private void CopyBillardSetup()
        {

            string TempDir = @"C:\Temp\";
            string CopyDir = @"C:\Temp\";


            string TempZipDir = @"C:\Temp\Temp";

            string ScoreboardDir = @"C:\ScoreBoards\BillardSetup";
            string VersionFile = "";
            string ZipFile = "";

            string ExeName = "BillardSetup.exe";


            if (is64Bit == true)
            {
                VersionFile = "BillardSetup_x64Version.txt";
                ZipFile = "BillardSetup_64.zip";
            }
            else
            {
                VersionFile = "BillardSetup_x86Version.txt";
                ZipFile = "BillardSetup_x86.zip";
            }


            UpdateHeader("Henter BilardSetup", 10);

            // The version file is later read from this folder, so it must exist before the
            // downloads.
            FileUtil.CheckDirAndCreate(TempDir);

            DebugLine("Henter Version File");


           
            // The result of this download is not checked; ReadVersionTxt decides whether to
            // continue.
            HttpUtil.Download(VersionFile, true);
            Application.DoEvents();

            DebugLine("Checker Version File");
            UpdateHeader("Checker Version File", 10);

            if (FileUtil.ReadVersionTxt(TempDir + VersionFile, out string Version, out string DownUrl, out string HashBase64, out string RsaText))
            {

                DebugLine("Henter Program File");
                UpdateHeader("Henter Program File", 10);

                // An empty string from Download is taken as success.
                if (HttpUtil.Download(ZipFile, true) == "")
                {
                    // For a 64-bit system CopyDir becomes C:\Temp\BillardSetup_64.zip.
                    CopyDir += ZipFile;

                    DebugLine("Pakker Zip File ud " + CopyDir);
                    UpdateHeader("Pakker Zip File ud " + CopyDir, 10);

                    // Receives the temp folder, the zip path and C:\Temp\Temp; the install
                    // continues only on true.
                    if (FileUtil.StartZipFile(1, TempDir, CopyDir, TempZipDir, true))
                    {
                        DebugLine("kører " + ExeName + "?");

                        DebugLine("Check om BillardSetup Program køre");
                        UpdateHeader("Check om BillardSetup Program køre", 10);

                        // Process names carry no extension, so "BillardSetup" is compared rather
                        // than the exe name.
                        if (Utilities.RunningProgram(Path.GetFileNameWithoutExtension(ExeName)) == true)
                        {
                            DebugLine(ExeName + " kør nu");

                            DebugLine("Stop BillardSetup Program");

                            // A running instance is stopped before Xcopy overwrites its files.
                            Utilities.KillProgram(Path.GetFileNameWithoutExtension(ExeName));

                            DebugLine(ExeName + " Stoppede");
                        }


                        if (!Directory.Exists(ScoreboardDir))
                            Directory.CreateDirectory(ScoreboardDir);

                        

                        DebugLine("Installer BillardSetup");
                        UpdateHeader("Installer BillardSetup", 10);
                        try
                        {

                            // Xcopy /S copies subfolders, /Q hides file names and /Y overwrites
                            // without asking; WaitForExit makes the shortcut and cleanup wait
                            // until the copy ends.
                            Process process = new Process
                            {
                                StartInfo =
                                {
                                    FileName = "Xcopy",
                                    Arguments = TempZipDir + " " + ScoreboardDir + " /S /Q /Y",
                                    Verb = "runas",
                                    CreateNoWindow = true,
                                    UseShellExecute = false
                                }
                            };
                            process.Start();
                            DebugLine("Installationen er startet.");
                            process.WaitForExit();


                        }
                        catch (Exception ex)
                        {
                            FormMessageBox.Show(2, "Fejl: " + ex.Message, 
                                "Kan ikke installer BillardSetup = Xcopy " + TempZipDir + " " + ScoreboardDir, 
                                "OK",
                                MessageBoxIcon.Hand);

                        }

                        DebugLine("installation færdig");

                        UpdateHeader("Kopier BillardSetup link", 10);


                        string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        // An existing desktop shortcut is left as it is.
                        if (!File.Exists(desktopPath + "\\BillardSetup.lnk"))
                        {
                            try
                            {
                                // The shortcut is taken from the unpacked folder C:\Temp\Temp.
                                File.Copy(TempDir + "\\Temp" + "\\BillardSetup.lnk",desktopPath + "\\BillardSetup.lnk");
                            }
                            catch (Exception ex)
                            {
                                DebugLine("Fejl under kopier BillardSetup.Lnk.");
                                FormMessageBox.Show(2, "Fejl: " + ex.Message, "Kan ikke kopier BillardSetup.lnk", "OK" ,
                                  MessageBoxIcon.Hand);
                            }
                        }
                    }
                }
            }

            DebugLine("Ryder op efter installation");
            UpdateHeader("Ryder op efter installation", 10);

            // File.Delete does not throw when the file is missing, so cleanup also works after an
            // early failure.
            File.Delete(TempDir + VersionFile);
            File.Delete(TempDir + ZipFile);
            if (Directory.Exists(TempZipDir))
                FileUtil.DeleteDirInhold(TempZipDir);

            // ExitProgram(false) shows a full bar before the application closes.
            ExitProgram(false);
        }

        /// <summary>
        /// Lets pending paint messages run, then holds for 200 ms so each status text stays
        /// readable.
        /// </summary>
        private void ProgramDelay()
        {
            Application.DoEvents();

            Thread.Sleep(200);
        }


        /// <summary>
        /// Advances the bar by X, clamped at Maximum by Increment, and sets the label unless Txt is
        /// empty; the two ProgramDelay calls add about 400 ms per step.
        /// </summary>
        private void UpdateHeader(string Txt, int X)
        {
            StatusCnt += X;

            ProgressBarStatus.Increment(X);
            ProgramDelay();

            Application.DoEvents();

            if (Txt != "")
            {
                LabelHeader.Text = Txt;
            }

            Application.DoEvents();
            ProgramDelay();
        }

        private void ExitProgram(bool ExitNu)
        {
            int i = 0;

            // ExitNu true quits at once; false first pins the bar at Maximum while pumping
            // messages 10001 times, so the full bar is drawn before Application.Exit.
            if (ExitNu == false)
            {


                while (i <= 10000)
                {
                    ProgressBarStatus.Value = ProgressBarStatus.Maximum;
                    ProgressBarStatus.Refresh();
                    Application.DoEvents();
                    i++;
                }
                ProgramDelay();
            }

            Application.Exit();
        }

    }
}
