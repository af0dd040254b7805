/*
 * Stateless helpers for the installer: finding and killing processes by name, starting programs
 * with or without waiting for them, reading and writing registry values, checking strings against
 * character patterns and testing e-mail addresses. Failures to start a program are shown in a
 * FormMessageBox instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Policy;
using System.Diagnostics.PerformanceData;

namespace Install_BillardSetup
{
    class Utilities
    {

        /// <summary>
        /// ProcessName has no ".exe", and the comparison is exact and case-sensitive; true when at
        /// least one process matches.
        /// </summary>
        public bool RunningProgram(string program)
        {
            bool Status = false;

            foreach (Process pr in Process.GetProcesses())
            {
                if (pr.ProcessName == program)
                {
                    Status = true;
                }
            }

            return Status;
        }

        /// <summary>
        /// Kills every process with that name; true if at least one was killed, false when none
        /// matched.
        /// </summary>
        public bool KillProgram(string program)
        {
            bool Status = false;

            foreach (Process pr in Process.GetProcesses().Where(pr => pr.ProcessName == program))
            {
                pr.Kill();
                Status = true;
            }

            return Status;
        }

        /// <summary>
        /// Blocks the caller until the started program exits.
        /// </summary>
        public void StartProgramToEnd(string WorkDir, string ExeName, string Arg)
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.WorkingDirectory = WorkDir;
            start.Arguments = Arg;
            start.FileName = ExeName;
            try
            {

                using (Process exeProcess = Process.Start(start))
                {
                    exeProcess.WaitForExit();

                    int i = exeProcess.ExitCode;
                }
            }
            catch (Exception ex)
            {
                FormMessageBox.Show(2, ex.Message, "Kan ikke starte " + ExeName, "YES",
                  MessageBoxIcon.Hand);

            }
        }

        /// <summary>
        /// Disposing the Process object releases only the handle, so the started program keeps
        /// running.
        /// </summary>
        public void StartProgram(string ExeName)
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = ExeName;
            try
            {
                using (Process.Start(start))
                {
                }
            }
            catch (Exception ex)
            {
                FormMessageBox.Show(2, ex.Message, "Kan ikke starte " + ExeName, "YES",
                  MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Type 0 selects "ServerD" and any other type an empty string; ValueNavn is passed as
        /// ReadReg's first argument and the selected string as its second, and a null result
        /// becomes "".
        /// </summary>
        public string GetLicensRegValue(int Type, string ValueNavn)
        {
            string Value = "";
            string KeyPath = "";

            if (Type == 0) KeyPath = "ServerD";

            object value = ReadReg(ValueNavn, KeyPath);
            if (value != null) Value = value.ToString();

            return Value;
        }


        public object ReadReg(string KeyPath, string KeyName)
        {
            // Registry.GetValue returns null when the key does not exist and the default 0 when
            // the value is missing, so a missing value reaches callers as 0.
            return Registry.GetValue(KeyPath, KeyName, 0);
        }

        public void WriteReg(string KeyPath, string KeyName, Object Value)
        {
            // Registry.SetValue creates the key when it is missing; KeyPath must begin with a
            // valid root key name.
            Registry.SetValue(KeyPath, KeyName, Value);
        }

        public bool ValidateStrLetterNumber(string str)
        {
            bool Result = false;

            if (str != null)
            {
                // Allows ASCII letters, æøå in both cases, spaces and digits; the + requires at
                // least one character, so "" gives false, as does null.
                Result = System.Text.RegularExpressions.Regex.IsMatch(str, "^[a-zA-Z æøåÆØÅ 0-9]+$");
            }
            return Result;
        }

        public bool ValidateStrLetter(string str)
        {
            bool Result = false;
            if (str != null)
            {
                Result = Regex.IsMatch(str, "^[a-zA-Z æøåÆØÅ]+$");
            }
            return Result;
        }

        public bool ValidateStrNumber(string str)
        {
            bool Result = false;

            if (str != null)
            {
                // Only ASCII digits are accepted, with no sign or decimal point.
                Result = Regex.IsMatch(str, "^[0-9]+$");
            }

            return Result;
        }



        public bool ValidEmail(string email)
        {
            bool Result = false;

            string trimmedEmail = email.Trim();

            // An address without a dot, such as "user@host", is rejected.
            if (trimmedEmail.Contains("."))
            {

                if (trimmedEmail.EndsWith("."))
                {
                    // suffix is a period
                    return false;
                }

                try
                {
                    MailAddress addr = new MailAddress(email);
                    Result = (addr.Address == trimmedEmail);



                }
                catch
                {
                    Result = false;
                }


            }
                
            return Result;

        }


    }
}
