using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OblaLio.Api.V242;
using OblaLio.Api.V242.Examples.Properties;
using OblaLio.Api.V242.Extensibility;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Plays the application's part for the tests: loads the add-in once and answers its dialogs.</summary>
    static class AddInHost
    {
        /// <summary>
        /// Lazy runs the load once for all tests, even if two ask at the same moment; Connect must
        /// come before Initialize, which registers the commands.
        /// </summary>
        static readonly Lazy<AddIn> addIn = new Lazy<AddIn>(() =>
        {
            var loaded = OblaLio.Api.V242.Application.LoadAddIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Export_v25r1.Manifest.xml"));
            ((IExtensibility)loaded).Connect();
            ((ICommandExtensibility)loaded).Initialize();
            return loaded;
        });

        public static AddIn AddIn => addIn.Value;

        /// <summary>The add-in's command with the given short name, its settings back to their defaults.</summary>
        public static Command Command(string shortName)
        {
            // Reading AddIn forces the load, so the settings exist and GetCommand finds the
            // registered command.
            var unused = AddIn;
            // Reset() reloads what an earlier Save() persisted under Mono: set each default instead.
            foreach (System.Configuration.SettingsProperty property in Settings.Default.Properties)
                Settings.Default[property.Name] = System.ComponentModel.TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString((string)property.DefaultValue);
            return OblaLio.Api.V242.Command.GetCommand("Export_v25r1." + shortName);
        }

        public static string NewFolder()
        {
            // A new GUID folder for each call keeps tests from seeing each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "export-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Runs the action; each modal box it shows is read ("caption: text") and answered by clicking
        /// the button that answer names (or by closing it); a null answer leaves the box open for now.
        /// </summary>
        public static List<string> Answering(Func<Form, string> answer, Action action)
        {
            var seen = new List<string>();
            // A Forms timer ticks on the UI thread, so it only fires while the action pumps
            // messages, as a modal box does.
            var timer = new Timer { Interval = 30 };
            timer.Tick += (sender, e) =>
            {
                // Snapshot the modal forms, because clicking or closing one changes OpenForms
                // during the loop.
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    // A form without this private field gives null, and the recorded line then
                    // ends with ": ".
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form);
                    string buttonText = answer(form);
                    // A skipped box is not recorded, and the next tick asks again.
                    if (buttonText == null) continue;
                    seen.Add(form.Text + ": " + text);
                    var button = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text == buttonText);
                    if (button != null) button.PerformClick();
                    else form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped even when the action throws, so later tests' boxes are not answered.
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        public static List<string> Answering(string buttonText, Action action) { return Answering(form => buttonText, action); }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var inner in AllControls(child)) yield return inner;
            }
        }
    }
}
