/*
 * RETScreen.exe's project window (jobs P1, P6 to P8, W1 to W10) through the program's own start,
 * Program.Main, in a new application domain each, with the registry entries an installed machine
 * has and the reference database built from its schema script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    [Collection("Display")]
    public class ProjectWindowTests
    {
        const string RS4HKLM = @"HKEY_LOCAL_MACHINE\SOFTWARE\RETScreen\RETScreen4";
        const string RS4HKCU = @"HKEY_CURRENT_USER\SOFTWARE\RETScreen\RETScreen4";

        /// <summary>What an installed machine has: the program folder and MDAC's version.</summary>
        static void Install(string mdac)
        {
            Registry.SetValue(RS4HKLM, "ProgramPath", Path.GetDirectoryName(typeof(ProjectForm.Program).Assembly.Location) + Path.DirectorySeparatorChar);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\DataAccess", "FullInstallVer", mdac);
            Registry.SetValue(RS4HKCU, "lastSavedRet", "");
        }

        static ProjectForm.ProjectForm Window(Form form)
        {
            return form as ProjectForm.ProjectForm;
        }

        /// <summary>
        /// Sends the window the registered close message, as RETScreenFC.exe asks it to close.
        /// </summary>
        static void SendCloseMessage(Form form)
        {
            uint closeMessage = (uint)typeof(ProjectForm.ProjectForm).GetField("theCloseRetscreenMsgId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            object[] message = { Message.Create(form.Handle, (int)closeMessage, IntPtr.Zero, IntPtr.Zero) };
            typeof(ProjectForm.ProjectForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, message);
        }

        static string[] Rows(ListView list)
        {
            List<string> rows = new List<string>();
            List<string> header = new List<string>();
            foreach (ColumnHeader column in list.Columns)
                header.Add(column.Width > 0 ? column.Text : "-");
            rows.Add(string.Join("|", header.ToArray()));
            foreach (ListViewItem item in list.Items)
            {
                List<string> cells = new List<string>();
                foreach (ListViewItem.ListViewSubItem cell in item.SubItems)
                    cells.Add(cell.Text);
                rows.Add(string.Join("|", cells.ToArray()));
            }
            return rows.ToArray();
        }

        static void ListsInFrench()
        {
            Install("2.8");
            UiDriver user = new UiDriver();
            user.Act = delegate (Form form)
            {
                if (Window(form) == null)
                    return;
                AppDomain.CurrentDomain.SetData("title", form.Text);
                AppDomain.CurrentDomain.SetData("caseStudies", Rows(Window(form).getLsvProject()));
                AppDomain.CurrentDomain.SetData("templates", Rows(Window(form).getLsvTemplate()));
                SendCloseMessage(form);
            };
            user.Run(() => ProjectForm.Program.Main(new[] { "-e", "-l", "French" }));
        }

        [Fact]
        public void TemplatesAndCaseStudiesAreListedInTheLanguage()
        {
            AppDomain run = UiDriver.RunInNewDomain(ListsInFrench);

            Assert.Equal("RETScreen - Projets", run.GetData("title"));
            Assert.Equal(new[] {
                "-|-|-|Nom du projet|Type|Lieu du projet|Lieu des données climatiques|-|-|-|-",
                "1|6000101|1|Parc éolien|Électricité|Canada|Timmins|City of Timmins|RETScreen|39800|Anglais",
                "2|6000102|2|Chaufferie au bois|Chauffage|France|Lyon|Ville de Lyon|RETScreen|39810|Français" },
                (string[])run.GetData("caseStudies"));
            Assert.Equal(new[] {
                "-|-|-|Nom du projet|Type|-|-|-|-|-|-",
                "10|6000201|1|Projet d'électricité|Électricité|||||39800|Anglais",
                "11|6000202|2|Projet de chauffage|Chauffage|||||39800|Français" },
                (string[])run.GetData("templates"));
        }
    }
}
