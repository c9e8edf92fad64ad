/*
 * Holds application-wide actions: shutting the program down and opening the bundled help page.
 * FinalExit can ask the user to confirm, then closes the backup database and stops logging before
 * ending the process. OpenHelpFile finds the help page beside the executable and reports any
 * launch failure in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Calranex.Utility;

namespace Calranex.COBRAS.Backup.Editor
{

    public static class GlobalItems
    {
        /// <summary>
        /// Returns false only when the user answers No. Otherwise cleanup runs in order and
        /// Environment.Exit ends the process with code 0, so the database and log must be closed
        /// before that call.
        /// </summary>
        internal static bool FinalExit(bool pAskToExit)
        {
            if (pAskToExit)
            {
                DialogResult answ = MessageBox.Show("Are you sure you want to exit?", "Exit application?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answ == DialogResult.No)
                    return false;
            }
            DirectoryBackupDatabaseFunctions.CloseDatabase();
            Logger.StopLogging();
            Environment.Exit(0);
            return true;
        }

        internal static void OpenHelpFile()
        {
            //Path.Combine("2", "3", "4.txt") == @"2\3\4.txt")
            string strHelpFilePath = Path.Combine(Directory.GetParent(Application.ExecutablePath).ToString(), @"Help\COBRASBackupEditorHelp.htm");

            if (File.Exists(strHelpFilePath))
            {
                // The handlers run from specific to general so each failure type gets its own
                // message. The file can still disappear between the existence check and the
                // launch, and the FileNotFoundException handler reports that case.
                try
                {
                    Process.Start(strHelpFilePath);
                }
                catch (System.IO.FileNotFoundException)
                {
                    MessageBox.Show("Error launching help file, file not found: " + strHelpFilePath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (System.ObjectDisposedException OEx)
                {
                    MessageBox.Show("Error launching help file, object disposed: " + OEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (System.ComponentModel.Win32Exception W32Ex)
                {
                    MessageBox.Show("Error launching help file, Win32Exception: " + W32Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception Ex)
                {
                    MessageBox.Show("Error launching help file: " + Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Help file not found under install directory", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }



    }
}
