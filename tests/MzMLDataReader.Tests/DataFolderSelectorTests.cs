/*
 * Checks that the folder selector sets an error on its parent-folder text box for a missing folder
 * and clears it once an existing folder is typed back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MzMLDataReader.Tests
{
    public sealed class DataFolderSelectorTests
    {
        [Fact]
        public void RestoringAFolderPathAfterAnInvalidOneClearsItsError()
        {
            // The selector type and its errorProvider field are not public, so both are reached by
            // reflection; the true argument lets Activator use a non-public constructor.
            using (var files = new MzMlFiles())
            using (var selector = (UserControl)Activator.CreateInstance(typeof(MzMlReader).Assembly.GetType("WcfRawDataReaderClient.DataFolderSelector"), true))
            {
                var textBox = selector.Controls.Find("textBoxParentFolder", true).Single();
                var errorProvider = (ErrorProvider)selector.GetType().GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(selector);
                textBox.Text = files.Folder;

                textBox.Text = Path.Combine(files.Folder, "missing");
                Assert.NotEqual("", errorProvider.GetError(textBox));
                textBox.Text = files.Folder;

                Assert.Equal("", errorProvider.GetError(textBox));
            }
        }
    }
}
