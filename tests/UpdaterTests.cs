/*
 * RETScreenFC.exe (F1 to F4) through its own Program.Main: a new manifest is applied to an install
 * folder, failures roll back and list their error in Details, and the manifest rules it rests on.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using XMLParser;
using XMLParser.fileInfo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests that drive the updater's Main end to end, plus the manifest parser's rules on its own.
    /// Each test gets a fresh temp tree with an update folder, an install folder and a version 1
    /// local manifest. RunUpdater runs Main in a separate application domain while a UiDriver
    /// answers every form. It then copies the Details text, the Update flag, the test registry
    /// value and the shown messages back into fields for the asserts. Tests in the xUnit "Display"
    /// collection run one after another, not in parallel, so they never share the registry keys or
    /// the screen.
    /// </summary>
    [Collection("Display")]
    public class UpdaterTests : IDisposable
    {
        const string RS4HKLM = @"HKEY_LOCAL_MACHINE\SOFTWARE\RETScreen\RETScreen4";
        const string RS4HKCU = @"HKEY_CURRENT_USER\SOFTWARE\RETScreen\RETScreen4";
        /// <summary>
        /// Manifests under test write TestValue here, and RunUpdaterHere deletes that value before
        /// each run, so a value left by an earlier test cannot satisfy an assert.
        /// </summary>
        const string TESTKEY = @"HKEY_CURRENT_USER\SOFTWARE\RETScreenTests";
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, and xUnit builds a new instance for
        /// each test, so every test works in its own folder, which Dispose deletes recursively.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "fc-" + Guid.NewGuid().ToString("N"));
        readonly string update, install, newXml, localXml;
        string details = "", language = "English";
        /// <summary>
        /// These are registry values copied out of the child domain; each is null when the value
        /// did not exist after the run.
        /// </summary>
        object update0, testValue;

        /// <summary>
        /// The install folder starts with an old a.txt and an old.txt, and the local manifest lists
        /// a.txt at version 1, so a version 2 entry for it counts as newer.
        /// </summary>
        public UpdaterTests()
        {
            update = Path.Combine(root, "update");
            install = Path.Combine(root, "install");
            newXml = Path.Combine(root, "new.rsr");
            localXml = Path.Combine(root, "local.rsr");
            Directory.CreateDirectory(update);
            Directory.CreateDirectory(install);
            File.WriteAllText(Path.Combine(update, "a.txt"), "new a");
            File.WriteAllText(Path.Combine(install, "a.txt"), "old a");
            File.WriteAllText(Path.Combine(install, "old.txt"), "old");
            File.WriteAllText(localXml, Manifest(1, Entry("a.txt", "", 1, "add/update"), ""));
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Values are inserted verbatim, so names and paths must be plain text with no markup
        /// characters; Priority is always 2.
        /// </summary>
        static string Entry(string name, string path, int version, string action)
        {
            return "<File><Filename>" + name + "</Filename><RelativeInstallPath>" + path + "</RelativeInstallPath><Version>" + version
                + "</Version><Action>" + action + "</Action><Priority>2</Priority></File>";
        }

        /// <summary>
        /// LastCompatible is always 1, and an empty registry string still yields an empty Registry
        /// element.
        /// </summary>
        static string Manifest(int version, string files, string registry)
        {
            return "<?xml version='1.0' encoding='UTF-8'?><Info><Files><InstallVersion><Version>" + version
                + "</Version><LastCompatible>1</LastCompatible></InstallVersion>" + files + "</Files><Registry>" + registry + "</Registry></Info>";
        }

        /// <summary>
        /// The Key element has no Action child, which the last test depends on when the parser
        /// writes it back.
        /// </summary>
        static string Key(string keyName, string valueName, string value)
        {
            return "<Key><KeyName>" + keyName + "</KeyName><ValueName>" + valueName + "</ValueName><Value>" + value + "</Value></Key>";
        }

        /// <summary>
        /// Runs RETScreenFC.exe's Main in a new application domain. The user reads Details when
        /// offered, then presses OK. Returns the message boxes shown.
        /// </summary>
        string[] RunUpdater(params string[] args)
        {
            // The name/value pairs after the delegate are read inside the new domain through
            // GetData, so the argument array and the language reach the child's Main.
            AppDomain domain = UiDriver.RunInNewDomain(RunUpdaterHere, "args", args, "language", language);
            // These values exist only after RunUpdaterHere has stored them with SetData in the
            // child domain.
            details = (string)domain.GetData("details");
            update0 = domain.GetData("Update");
            testValue = domain.GetData("TestValue");
            return (string[])domain.GetData("messages");
        }

        static void RunUpdaterHere()
        {
            // "-u" keeps the updater from starting RETScreen.exe again when it exits.
            AppDomain here = AppDomain.CurrentDomain;
            Registry.SetValue(RS4HKCU, "LastCmd", "-u");
            // CreateSubKey makes sure the key exists, and passing false to DeleteValue means an
            // absent value does not throw.
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\RETScreenTests").DeleteValue("TestValue", false);
            Registry.SetValue(RS4HKLM, "installLang", here.GetData("language"));
            // The flag starts at 1, so the asserts that expect 0 show that the updater itself
            // cleared it.
            Registry.SetValue(RS4HKLM, "Update", 1);
            string details = "";
            UiDriver user = new UiDriver();
            // Order of reactions: a Details form is read and closed. Otherwise the Details button
            // is pressed only while no text has been captured yet, and only after that does OK get
            // pressed, so a failure opens the details window once before being dismissed.
            user.Act = delegate (Form form)
            {
                Control detailsButton = UiDriver.Find(form, "theDetailsBt");
                Control okButton = UiDriver.Find(form, "theOkButton");
                if (form is FC.ui.Details)
                {
                    details = UiDriver.Find(form, "theDetailsRTB").Text;
                    form.Close();
                }
                else if (detailsButton != null && detailsButton.Visible && details == "")
                    ((Button)detailsButton).PerformClick();
                else if (okButton != null && okButton.Visible)
                    ((Button)okButton).PerformClick();
            };
            // Main runs under the driver, and the results below are stored only after it returns.
            user.Run(() => FC.Program.Main((string[])here.GetData("args")));
            here.SetData("details", details);
            // Registry.GetValue returns null when the value is missing, which is what the rollback
            // test asserts for TestValue.
            here.SetData("Update", Registry.GetValue(RS4HKLM, "Update", null));
            here.SetData("TestValue", Registry.GetValue(TESTKEY, "TestValue", null));

            here.SetData("messages", user.Messages.ToArray());
        }

        [Fact]
        public void AppliesTheNewManifest()
        {
            File.WriteAllText(Path.Combine(update, "b.txt"), "new b");
            File.WriteAllText(newXml, Manifest(2,
                Entry("a.txt", "", 2, "add/update") + Entry("b.txt", "", 1, "add/update") + Entry("old.txt", "", 1, "remove"),
                Key(TESTKEY, "TestValue", "applied")));

            // The update folder is passed with a trailing separator and a space, and the run is
            // still expected to find every source file.
            RunUpdater(update + Path.DirectorySeparatorChar + " ", install, newXml, localXml);

            Assert.Equal("new a", File.ReadAllText(Path.Combine(install, "a.txt")));
            Assert.Equal("new b", File.ReadAllText(Path.Combine(install, "b.txt")));
            Assert.False(File.Exists(Path.Combine(install, "old.txt")));
            Assert.Equal("applied", testValue);
            Assert.Equal(2, new XMLFileParser(localXml).GetXMLVersionNo());
            // On success the update folder and the new manifest are gone, the local manifest is at
            // version 2, Update is 0, and no details text was captured.
            Assert.False(Directory.Exists(update));
            Assert.False(File.Exists(newXml));
            Assert.Equal(0, update0);
            Assert.Equal("", details);
        }

        [Fact]
        public void MissingSourceFileStopsTheUpdate()
        {
            File.WriteAllText(newXml, Manifest(2,
                Entry("a.txt", "", 2, "add/update") + Entry("missing.txt", "", 1, "add/update") + Entry("old.txt", "", 1, "remove"), ""));

            string[] messages = RunUpdater(update, install, newXml, localXml);

            // a.txt still holds its old content even though its entry comes before the missing
            // one, so nothing from the failed manifest stays applied.
            Assert.Equal("old a", File.ReadAllText(Path.Combine(install, "a.txt")));
            Assert.True(File.Exists(Path.Combine(install, "old.txt")));
            Assert.Equal(1, new XMLFileParser(localXml).GetXMLVersionNo());
            Assert.Contains("Can't find new file that must be updated", details);
            Assert.Contains(messages, m => m.StartsWith("Problem occured while updating files"));
            Assert.Equal(0, update0);
        }

        [Fact]
        public void FailureAfterTheCopiesRollsThemBack()
        {
            File.WriteAllText(newXml, Manifest(2,
                Entry("a.txt", "", 2, "add/update") + Entry("old.txt", "", 1, "remove"),
                Key(TESTKEY, "TestValue", "new") + Key(@"HKEY_NOWHERE\X", "Y", "Z")));

            string[] messages = RunUpdater(update, install, newXml, localXml);

            Assert.Equal("old a", File.ReadAllText(Path.Combine(install, "a.txt")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(install, "old.txt")));
            Assert.Equal(1, new XMLFileParser(localXml).GetXMLVersionNo());
            Assert.NotEqual("", details);
            // The value that did not exist before is gone again.
            Assert.Null(testValue);
            // Exactly one message box appears, and a Details window was still opened, since the
            // details text is not empty.
            Assert.Single(messages);
        }

        [Theory]
        [InlineData(@"..\..\")]
        [InlineData(@"../")]
        public void PathOutsideTheFoldersIsRefused(string path)
        {
            // A real a.txt sits in the temp root, above both folders, so the refusal cannot come
            // from a missing source file.
            File.WriteAllText(Path.Combine(root, "a.txt"), "outside");
            File.WriteAllText(newXml, Manifest(2, Entry("a.txt", path, 2, "add/update"), ""));

            RunUpdater(update, install, newXml, localXml);

            Assert.Contains("outside the install directory", details);
            Assert.Equal("old a", File.ReadAllText(Path.Combine(install, "a.txt")));
        }

        [Fact]
        public void MissingArgumentsAreReported()
        {
            // With no arguments, exactly this one message is shown.
            string[] messages = RunUpdater();

            Assert.Equal(new[] { "Missing arguments. Ensure the updater was called from the main application." }, messages);
        }

        [Fact]
        public void FrenchInstallLanguageGivesFrenchTexts()
        {
            language = "French";
            File.WriteAllText(newXml, Manifest(2, Entry("missing.txt", "", 1, "add/update"), ""));

            string[] messages = RunUpdater(update, install, newXml, localXml);

            Assert.Contains(messages, m => m.StartsWith("Un problème est survenu pendant la mise à jour des fichiers."));
        }

        [Fact]
        public void MustUpdateFollowsActionAndVersion()
        {
            // Cases: a higher version gives true. The same name in other case at the same version
            // gives false. Execute gives true at version 1 under a subpath. Remove of a name
            // absent from the local manifest gives false even at version 9.
            XMLFileParser local = new XMLFileParser(localXml);
            Assert.True(local.MustUpdate(new RSFileInfo("a.txt", "", 2, XMLParser.xmlFrame.item.Action.AddUpdate, "", "", false, "")));
            Assert.False(local.MustUpdate(new RSFileInfo("A.TXT", "", 1, XMLParser.xmlFrame.item.Action.AddUpdate, "", "", false, "")));
            Assert.True(local.MustUpdate(new RSFileInfo("a.txt", "sub", 1, XMLParser.xmlFrame.item.Action.Execute, "", "", false, "")));
            Assert.False(local.MustUpdate(new RSFileInfo("new.txt", "", 9, XMLParser.xmlFrame.item.Action.Remove, "", "", false, "")));
        }

        [Fact]
        public void ASelfClosingKeyEndsItselfAndAKeyWithoutActionIsWrittenBack()
        {
            // The empty self-closing Key still counts as an entry, so the real key is second, at
            // index 1.
            File.WriteAllText(newXml, Manifest(2, "", "<Key/>" + Key(TESTKEY, "TestValue", "v")));

            XMLFileParser manifest = new XMLFileParser(newXml);

            Assert.Equal(2, manifest.GetRSRegistryInfoList().Count);
            Assert.Equal(TESTKEY, manifest.GetRSRegistryInfoList()[1].KeyName);
            Assert.True(manifest.ToXml(Path.Combine(root, "written.rsr")));
            // Written back, the key gets an empty Action element right after its Value.
            Assert.Contains("<Value>v</Value><Action></Action>", File.ReadAllText(Path.Combine(root, "written.rsr")));
        }
    }
}
