/*
 * Test helper: runs a program's start on an STA thread under the display and plays the user. It
 * records and answers every message box (the button with the chosen result, else the first), and
 * hands each other open window to the test's Act callback on that window's thread.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    public class UiDriver
    {
        /// <summary>The tests' home (test.runsettings): registry, application data, desktop.</summary>
        public static readonly string Home = Environment.GetEnvironmentVariable("HOME");
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Windows = new List<string>();
        private readonly List<Form> acting = new List<Form>();
        private Exception actError;
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> Act = delegate { };

        public void Run(ThreadStart start)
        {
            Exception error = null;
            Thread ui = new Thread(() => { try { start(); } catch (Exception e) { error = e; } });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            DateTime deadline = DateTime.Now.AddSeconds(60);
            while (!ui.Join(150))
            {
                if (DateTime.Now > deadline || actError != null)
                    throw new Exception("The program did not finish as the test played it", actError);
                Form[] forms;
                try { forms = new List<Form>(EnumerateForms()).ToArray(); } catch (InvalidOperationException) { continue; }
                foreach (Form form in forms)
                {
                    try { form.BeginInvoke((MethodInvoker)delegate { Play(form); }); } catch (Exception) { }
                }
            }
            if (error != null)
                throw new Exception("The program's thread failed", error);
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        private void Play(Form form)
        {
            if (form.IsDisposed || !form.Visible)
                return;
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text == null)
            {
                // A window whose action is still running (in a dialog it opened) is left alone.
                if (acting.Contains(form))
                    return;
                if (!Windows.Contains(form.Text))
                    Windows.Add(form.Text);
                acting.Add(form);
                try { Act(form); } catch (Exception e) { actError = e; } finally { acting.Remove(form); }
                return;
            }
            if (acting.Contains(form))
                return;
            acting.Add(form);
            Messages.Add((string)text.GetValue(form));
            Button chosen = null;
            foreach (Control control in form.Controls)
                if (control is Button && (chosen == null || control.Text.Replace("&", "") == Answer.ToString()))
                    chosen = (Button)control;
            chosen.PerformClick();
        }

        /// <summary>
        /// Runs a scenario in a new application domain, as a new process of the program would start
        /// (Windows Forms, the registry and the program's singletons keep per-domain state). Values
        /// go in and come back through the domain's data.
        /// </summary>
        public static AppDomain RunInNewDomain(CrossAppDomainDelegate scenario, params object[] nameValuePairs)
        {
            AppDomain domain = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
            for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
                domain.SetData((string)nameValuePairs[i], nameValuePairs[i + 1]);
            domain.DoCallBack(scenario);
            return domain;
        }

        public static Control Find(Form form, string name)
        {
            Control[] found = form.Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }
    }
}
