/*
 * Checks that the plug-in's OpenFiles returns one entry per picked file and none on Cancel,
 * reached both through the class export and through the API delegate. Choose starts a Windows
 * Forms timer and then makes the blocking OpenFiles call. The first tick that finds a form open
 * fills in the dialog's editable combo box and clicks a button. Any later tick closes all open
 * forms, so a dialog that ignores the answer ends the test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WcfRawDataReaderClient;
using Xunit;
using OpenFiles = System.Func<System.Windows.Forms.IWin32Window, System.Collections.Generic.IEnumerable<System.Collections.Generic.IDictionary<string, object>>>;

namespace MzMLDataReader.Tests
{
    public sealed class ChooseFilesTests : IDisposable
    {
        private readonly MzMlFiles files = new MzMlFiles();

        public void Dispose() => files.Dispose();

        /// <summary>Answers the plug-in's file dialog, as a user would, once it is open.</summary>
        private static List<IDictionary<string, object>> Choose(OpenFiles openFiles, string fileNames, string button)
        {
            // This timer ticks through the UI thread's message loop, which the modal dialog keeps
            // pumping, so the handler runs while openFiles blocks below.
            using (var timer = new Timer { Interval = 200 })
            {
                var answered = false;
                timer.Tick += (sender, e) =>
                {
                    // Reversed so the most recently opened form comes first.
                    var forms = Application.OpenForms.Cast<Form>().Reverse().ToList();
                    if (answered)
                    {
                        // The dialog did not take the answer: close what is open so that the test fails, not hangs.
                        forms.ForEach(f => f.Close());
                        return;
                    }
                    if (forms.Count == 0)
                    {
                        return;
                    }
                    answered = true;
                    var controls = forms[0].Controls.Cast<Control>().ToList();
                    controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileNames;
                    // The click is queued to run after this tick handler returns rather than
                    // inside it.
                    forms[0].BeginInvoke((Action)controls.OfType<Button>().Single(b => b.Text == button).PerformClick);
                };
                timer.Start();
                // ToList enumerates inside the using block, so the timer is still alive even if
                // the dialog is only shown once the result is enumerated.
                return openFiles(null).ToList();
            }
        }

        [Theory]
        [InlineData(Plugin.LcmsReader)]
        [InlineData(Plugin.Api)]
        public void OpenFilesGivesAnEntryForEachChosenFileAndNoneOnCancel(string methodIdentifier)
        {
            OpenFiles openFiles = methodIdentifier == Plugin.Api
                ? Plugin.Method<OpenFiles>("MsDataImportCreateJobMethod")
                : ((IGenericDataReader)Plugin.Export("MsDataImportCreateJobMethod", methodIdentifier)).OpenFiles;
            var chosen = new[] { "a.mzML", "b.mzML" }.Select(name => Path.Combine(files.Folder, name)).ToArray();
            foreach (var fileName in chosen)
            {
                File.WriteAllText(fileName, "");
            }

            var quotedNames = string.Join(" ", chosen.Select(f => $"\"{f}\""));
            // Mono's dialog falls back to the desktop when its remembered folder is gone, and takes no typed names without one.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));

            var entries = Choose(openFiles, quotedNames, "Open");

            Assert.Equal(chosen, entries.Select(e => e["filename"]));
            Assert.All(entries, e => Assert.Equal("", e["importedDataTypeIndicatorTag"]));
            Assert.All(entries, e => Assert.Empty((byte[])e["parameters"]));
            Assert.Empty(Choose(openFiles, quotedNames, "Cancel"));
        }
    }
}
