/*
 * Stand-in for RETScreenU.exe, the updater program that RETScreen.exe's update link starts from
 * ProgramPath. That program is not part of this project: this one only says that it stands in for
 * it and ends, without downloading anything or writing the registry.
 */
using System;
using System.Windows.Forms;

namespace RETScreenU
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            MessageBox.Show("This program stands in for the RETScreen updater program (RETScreenU.exe), which is not part of this project.",
                "RETScreen Updater", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
