/*
 * Updates seen from RETScreen.exe (W9, P2): the download by FileDownloader, the comparison of the
 * downloaded manifest with ProgramPath/retscreen.rsr (the code's update address reaches a server
 * on this machine through the http_proxy setting), the update link of the window, and the start
 * of RETScreenFC.exe for a pending update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static Tests.ProjectWindowTests;

namespace Tests
{
    /// <summary>
    /// Being in the "Display" collection makes xUnit run these tests one at a time with the other
    /// tests of that collection, not in parallel with them.
    /// </summary>
    [Collection("Display")]
    public class UpdateCheckTests : IDisposable
    {
        const string RS4HKLM = @"HKEY_LOCAL_MACHINE\SOFTWARE\RETScreen\RETScreen4";
        const string RS4HKCU = @"HKEY_CURRENT_USER\SOFTWARE\RETScreen\RETScreen4";
        /// <summary>
        /// Each test gets its own program folder, named by a fresh GUID; the trailing separator
        /// lets file names be appended with a plain "+".
        /// </summary>
        readonly string programDir = Path.Combine(UiDriver.Home, Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Port 0 lets the system pick a free loopback port, which Proxy reads back after Start.
        /// </summary>
        readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        readonly List<string> requests = new List<string>();
        /// <summary>
        /// This is the body for every response; Serve reads it per connection, so a test must set
        /// it before the program makes its request.
        /// </summary>
        string served = "";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own folder and server;
        /// Start must come before the Serve thread because AcceptTcpClient needs a started
        /// listener.
        /// </summary>
        public UpdateCheckTests()
        {
            Directory.CreateDirectory(programDir);
            server.Start();
            // As a background thread it does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Stopping the listener makes the blocked AcceptTcpClient throw, and the catch-all in
            // Serve then ends that thread.
            server.Stop();
            Directory.Delete(programDir, true);
        }

        /// <summary>Answers every request with the served manifest.</summary>
        void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = server.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        StreamReader reader = new StreamReader(stream);
                        // Only the request line is recorded; because the program speaks to a
                        // proxy, that line carries the full address it asked for, which
                        // AnUpdateIsAvailableOnlyForANewerManifest checks.
                        string line = reader.ReadLine();
                        lock (requests)
                            requests.Add(line);
                        // This skips the headers up to the blank line that ends them; a request
                        // body is not read.
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        byte[] body = Encoding.UTF8.GetBytes(served);
                        // Content-Length counts the UTF-8 bytes, not the characters, so a manifest
                        // with accented text is still framed right; "Connection: close" matches
                        // the socket being closed after each answer.
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
            }
            catch (Exception) { }
        }

        string Proxy
        {
            // The program gets this as its http_proxy, so every request it makes, whatever host it
            // names, arrives at Serve.
            get { return "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/"; }
        }

        static string Manifest(int version)
        {
            // This rewrites only the version element of the installed manifest, so Manifest(7) is
            // that file with <Version>7</Version>; if the file lacks "<Version>1</Version>", the
            // text comes back unchanged.
            return File.ReadAllText(Path.Combine(ProgramDir, "retscreen.rsr")).Replace("<Version>1</Version>", "<Version>" + version + "</Version>");
        }

        /// <summary>The program folder of an installed machine with this test's manifest.</summary>
        static void InstallHere()
        {
            // This runs inside the new domain, so its values come from the domain data given to
            // RunInNewDomain, not from the test's fields.
            Install("2.8");
            Registry.SetValue(RS4HKLM, "ProgramPath", (string)Data("programDir"));
            Environment.SetEnvironmentVariable("http_proxy", (string)Data("proxy"));
        }

        static bool IsUpdateAvailable()
        {
            // LiveUpdate is looked up by name in the program's assembly; IsUpdateAvailable is
            // invoked with a null target, as a static method.
            return (bool)typeof(ProjectForm.Program).Assembly.GetType("ProjectForm.Model.Updater.LiveUpdate")
                .GetMethod("IsUpdateAvailable").Invoke(null, null);
        }

        // + Download and comparison ------------------------------------------------------------------

        [Fact]
        public void FileDownloaderSavesWhatTheServerSends()
        {
            served = Manifest(7);
            string file = Path.Combine(programDir, "downloaded.rsr");

            // Here the address points straight at the local server, with no proxy in between.
            new RSF.core.updater.FileDownloader().Download(Proxy + "retscreen.rsr", file, null);

            Assert.Equal(served, File.ReadAllText(file));
        }

        static void CheckForUpdate()
        {
            InstallHere();
            Result("available", IsUpdateAvailable());
            // Environment variables belong to the process, not to the domain, so the proxy setting
            // is cleared for the tests that follow.
            Environment.SetEnvironmentVariable("http_proxy", null);
        }

        bool UpdateAvailable()
        {
            // A fresh domain for each check keeps the program's per-domain state from one check
            // out of the next.
            return (bool)UiDriver.RunInNewDomain(CheckForUpdate, "programDir", programDir, "proxy", Proxy).GetData("available");
        }

        [Fact]
        public void AnUpdateIsAvailableOnlyForANewerManifest()
        {
            // programDir has no retscreen.rsr yet, so this check reports no update even though
            // version 2 is served.
            served = Manifest(2);
            Assert.False(UpdateAvailable());

            File.WriteAllText(programDir + "retscreen.rsr", Manifest(1));
            Assert.True(UpdateAvailable());
            Assert.Contains("GET http://updates.example/download.php/bn/893/0/retscreen.rsr HTTP/1.1", requests);

            // A served version equal to the local one does not count as an update.
            served = Manifest(1);
            Assert.False(UpdateAvailable());
        }

        // + W9 --------------------------------------------------------------------------------------

        static void FollowTheUpdateLink()
        {
            InstallHere();
            string updater = (string)Data("programDir") + "RETScreenU.exe";
            // Act is called again on each poll; the first call raises Activated to start the
            // check, and later calls wait until the link shows or until more than 100 calls have
            // passed.
            RunProgram(delegate (Form form)
            {
                LinkLabel link = (form as ProjectForm.ProjectForm).GetUpdateAvailableLink();
                if (step++ == 0)
                    Call(form, "OnActivated", EventArgs.Empty);
                else if (link.Visible || step > 100)
                {
                    Result("link", link.Visible ? link.Text : "");
                    // With the updater moved away, the first click reports the missing file, which
                    // gives the one expected message; once the file is moved back, the second
                    // click starts it.
                    File.Move(updater, updater + ".away");
                    Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                    File.Move(updater + ".away", updater);
                    Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                    SendCloseMessage(form);
                }
            });
            Environment.SetEnvironmentVariable("http_proxy", null);
        }

        [Fact]
        public void TheUpdateLinkShowsForANewerVersionAndStartsTheUpdater()
        {
            served = Manifest(2);
            File.Copy(Path.Combine(ProgramDir, "RETScreen4.RS1"), programDir + "RETScreen4.RS1");
            File.WriteAllText(programDir + "retscreen.rsr", Manifest(1));
            string started = programDir + "started";
            // The updater is a shell script that only creates the started file, so its launch can
            // be seen from the test.
            File.WriteAllText(programDir + "RETScreenU.exe", "#!/bin/sh\ntouch " + started + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + programDir + "RETScreenU.exe").WaitForExit();

            AppDomain run = UiDriver.RunInNewDomain(FollowTheUpdateLink, "args", new[] { "-e", "-l", "French" },
                "programDir", programDir, "proxy", Proxy);

            Assert.Equal("Mise à jour disponible. Cliquez ici pour mettre à jour.", run.GetData("link"));
            Assert.Equal(new[] { "Can't find path to the RETScreenU.exe" }, (string[])run.GetData("messages"));
            // The updater runs as its own process, so the test waits up to 50 × 100 ms = 5 seconds
            // for its file.
            for (int i = 0; i < 50 && !File.Exists(started); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(started));
        }

        // + P2 --------------------------------------------------------------------------------------

        static void FinishAPendingUpdate()
        {
            InstallHere();
            // Update set to 1, with the folder and manifest values below, makes the program treat
            // an update as pending when it starts.
            Registry.SetValue(RS4HKLM, "Update", 1);
            Registry.SetValue(RS4HKLM, "UpdateDir", "/downloads/update/");
            Registry.SetValue(RS4HKLM, "NewXml", "/downloads/update/retscreen.rsr");
            Registry.SetValue(RS4HKLM, "OldXml", (string)Data("programDir") + "retscreen.rsr");
            Registry.SetValue(RS4HKLM, "InstallPath", "/opt/RETScreen4/");
            RunProgram(delegate (Form form) { });
            Result("lastCmd", Registry.GetValue(RS4HKCU, "LastCmd", ""));
            // Update is cleared afterwards, so later program starts see no pending update.
            Registry.SetValue(RS4HKLM, "Update", 0);
        }

        [Fact]
        public void APendingUpdateStartsTheFileCopierWithItsFolders()
        {
            string arguments = programDir + "arguments";
            // The script writes each argument on its own line, so the test can split the file back
            // into the argument array and parse it with FC.model.Arguments.
            File.WriteAllText(programDir + "RETScreenFC.exe", "#!/bin/sh\nfor a in \"$@\"; do printf '%s\\n' \"$a\"; done > " + arguments + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + programDir + "RETScreenFC.exe").WaitForExit();

            AppDomain run = UiDriver.RunInNewDomain(FinishAPendingUpdate, "args", new[] { "-e", "-l", "French" }, "programDir", programDir);

            for (int i = 0; i < 50 && !File.Exists(arguments); i++)
                Thread.Sleep(100);
            FC.model.Arguments read = new FC.model.Arguments(File.ReadAllText(arguments).TrimEnd('\n').Split('\n'));
            Assert.Equal("/downloads/update/", read.InputDirectory);
            Assert.Equal("/opt/RETScreen4/", read.OutputDirectory);
            Assert.Equal("/downloads/update/retscreen.rsr", read.NewXMLFile);
            Assert.Equal(programDir + "retscreen.rsr", read.LocalXMLFile);
            // LastCmd holds the program's own arguments, each in quotes and followed by a space.
            Assert.Equal("\"-e\" \"-l\" \"French\" ", run.GetData("lastCmd"));
            // No window opened, because the pending update was handled instead of showing the
            // project window.
            Assert.Empty((string[])run.GetData("windows"));
        }

        static void StartWithU()
        {
            InstallHere();
            RunProgram(delegate (Form form) { });
        }

        [Fact]
        public void ALoneUEndsAtOnce()
        {
            // This run uses the shared ProgramDir and sets no proxy.
            AppDomain run = UiDriver.RunInNewDomain(StartWithU, "args", new[] { "-u" }, "programDir", ProgramDir);

            Assert.Empty((string[])run.GetData("windows"));
            Assert.Empty((string[])run.GetData("messages"));
        }
    }
}
