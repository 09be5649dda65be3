/*
 * Tests the EasyDownload options storage, menu wiring and options dialog. Each test points the
 * static ApplicationOptionsPersistance.BackingFileName at a test config file. Dispose restores the
 * previous name and deletes the DRADELIX/Tests folder under common application data, so each test
 * starts with no file. Because that name is shared static state, the assembly attribute turns off
 * parallel tests. Several tests delete the folder partway through so that reads must come from the
 * registry, and they expect values written by Save to be found there.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRADELIX.IdealFinish.EasyDownload;
using DRADELIX.IdealFinish.EasyDownload.Dialogs;
using DRADELIX.IdealFinish.EasyDownload.Utilities;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRADELIX.Tests
{
    public class EasyDownloadTests : IDisposable
    {
        /// <summary>
        /// A relative name; the availability check after the folder is deleted shows that the file
        /// lives in s_TestFolder.
        /// </summary>
        private const string TestFileName = "Tests/EasyDownloadTests.config";

        private static readonly string s_TestFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRADELIX", "Tests");

        /// <summary>
        /// Field initializers run before the constructor body, so this holds the name from before
        /// the test replaced it.
        /// </summary>
        private readonly string m_SavedBackingFileName = ApplicationOptionsPersistance.BackingFileName;

        public EasyDownloadTests()
        {
            ApplicationOptionsPersistance.BackingFileName = TestFileName;
        }

        public void Dispose()
        {
            ApplicationOptionsPersistance.BackingFileName = m_SavedBackingFileName;
            // The folder may be absent when a test never saved or has already deleted it.
            if (Directory.Exists(s_TestFolder))
            {
                Directory.Delete(s_TestFolder, true);
            }
        }

        [Fact]
        public void SavedOptionsLoadBack()
        {
            // OverwriteExistingPrintedFile keeps its default here and is expected to load back as
            // false.
            new ApplicationOptions { AlwaysDownload = true, DownloadFolder = "/data/in", PrinterFolder = "/data/print" }.Save();

            Assert.True(ApplicationOptionsPersistance.IsPersistanceFileAvailable);
            var options = new ApplicationOptions();
            options.Load();
            Assert.True(options.AlwaysDownload);
            Assert.False(options.OverwriteExistingPrintedFile);
            Assert.Equal("/data/in", options.DownloadFolder);
            Assert.Equal("/data/print", options.PrinterFolder);
        }

        [Fact]
        public void RegistryIsReadWhenTheFileIsAbsent()
        {
            new ApplicationOptionsPersistance().Save("TestRegistryValue", 42);
            // Only the file store is removed, so reading 42 shows that Save also wrote the
            // registry value and that Get falls back to it.
            Directory.Delete(s_TestFolder, true);

            Assert.False(ApplicationOptionsPersistance.IsPersistanceFileAvailable);
            Assert.Equal(42, new ApplicationOptionsPersistance().Get("TestRegistryValue", 0));
        }

        [Fact]
        public void NullValueRemovesTheKeyFromBothStores()
        {
            var persistance = new ApplicationOptionsPersistance();
            persistance.Save("TestRemovedValue", "kept");
            // A null value removes the key. Checking the default both before and after the file is
            // deleted covers the file and the registry.
            persistance.Save<string>("TestRemovedValue", null);

            Assert.Equal("default", persistance.Get("TestRemovedValue", "default"));
            Directory.Delete(s_TestFolder, true);
            Assert.Equal("default", persistance.Get("TestRemovedValue", "default"));
        }

        [Fact]
        public void ArrayIsReadFromTheFile()
        {
            // ReadArray reads Name_Count, then Name_0 up to Count - 1: a count of 2 gives "first",
            // "second". With no count it returns the supplied default.
            var persistance = new ApplicationOptionsPersistance(TestFileName);
            persistance.Save("TestArray_Count", 2);
            persistance.Save("TestArray_0", "first");
            persistance.Save("TestArray_1", "second");

            Assert.Equal(new[] { "first", "second" }, persistance.ReadArray("TestArray", new string[0]));
            Assert.Equal(new[] { "none" }, persistance.ReadArray("TestMissingArray", new[] { "none" }));
        }

        /// <summary>
        /// Searches only one level below the top-level menus. Single throws when a Tag is missing
        /// or duplicated, which fails the test.
        /// </summary>
        private static ToolStripMenuItem FindItem(MainForm form, string commandId)
        {
            return form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>())
                .Single(item => (string)item.Tag == commandId);
        }

        [Fact]
        public void NestedMenuClickReachesTheHandler()
        {
            using (var form = new MainForm())
            using (var timer = new Timer { Interval = 100 })
            {
                bool aboutShown = false;
                // The Windows Forms timer ticks on the UI thread, so it can close an about box
                // that the click keeps open and record that one appeared.
                timer.Tick += (sender, e) =>
                {
                    foreach (var about in Application.OpenForms.OfType<HelpAbout>().ToList())
                    {
                        aboutShown = true;
                        about.Close();
                    }
                };
                timer.Start();

                FindItem(form, "HELP_ABOUT").PerformClick();

                Assert.True(aboutShown);
            }
        }

        [Fact]
        public void IdleEnablesKnownCommands()
        {
            using (var form = new MainForm())
            {
                var options = FindItem(form, "TOOLS_OPTIONS");
                // Disabled first so that only DoIdle can have turned it back on.
                options.Enabled = false;

                form.DoIdle();

                Assert.True(options.Enabled);
            }
        }

        [Fact]
        public void OptionsDialogSavesWhatItHolds()
        {
            // Fresh default options are installed before the dialog constructor copies them into
            // its controls.
            typeof(Program).GetProperty("ApplicationOptions").SetValue(null, new ApplicationOptions());
            using (var dialog = new ApplicationOptionsForm())
            {
                ((CheckBox)dialog.Controls.Find("checkBoxOverwriteExistingPrintedFile", false).Single()).Checked = true;
                // A search without child controls works because the designer adds each control
                // directly to the form.
                dialog.Controls.Find("textBoxPrinterFolder", false).Single().Text = "/data/print";

                dialog.SaveSettings();
            }

            // A separate object loaded from storage shows that SaveSettings persisted the values,
            // not just changed them in memory.
            var options = new ApplicationOptions();
            options.Load();
            Assert.True(options.OverwriteExistingPrintedFile);
            Assert.Equal("/data/print", options.PrinterFolder);
        }
    }
}
