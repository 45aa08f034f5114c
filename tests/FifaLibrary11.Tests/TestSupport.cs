// Shared test helpers (owned by the DB helper; add to them only with small edits).
//
//   string root = TestSupport.NewInstall();
//       A fresh stand-in install (GameInstall.Program.Make, edition "10") in a new temp folder,
//       registered as the only installed edition; FifaEnvironment is closed, then initialised with
//       FifaEnvironment.Initialize(), its launch folder points at the test output (which holds the
//       library's Templates), and fifa.db and the language db are opened (OpenFifaDb, OpenLangDb).
//   TestSupport.NewInstall("09", false)
//       The same for another edition ("10", "10Demo", "09", "08", "07", "Euro08", "11"), initialised
//       through that edition's Initialize method (none for "11"); false: the databases stay closed.
//   List<string> captions = TestSupport.CloseDialogs(() => FifaEnvironment.OpenFifaDb());
//       Runs the code; every message box or dialog it opens is closed at once (answered with
//       DialogResult.OK, or the answer given) and its caption recorded, e.g. "Message 10000" or
//       "Confirm" (UserMessage uses these captions).
//   The registry used is private to the test run (see the static constructor).
//   TestSupport.CloseDialogs(() => FifaEnvironment.BrowseFsh(), DialogResult.Yes, path)
//       The same; a file dialog gets path typed in and is confirmed (Open/Save).
//   TestSupport.InstallFile(root, @"data\cmn\fifa.db")  the path of a file of an install.
//   TestSupport.TemplatesDir                      the folder of the Templates the library reads.
//   TestSupport.LoadLists() / SaveAndReopen(flags)  the fat and every list loaded; the lists and
//       databases saved, closed and read again.
//   TestSupport.NewFolder(), TestSupport.Read(fifaFile)  an empty temp folder; a file's bytes.
//   TestSupport.NewInstallWithFat()               NewInstall() with the fat opened (asserted).
//   TestSupport.Export(name, dir)                 a zdata file exported (asserted) into dir; its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FifaLibrary11;
using Xunit;

namespace FifaLibrary11.Tests
{
    public static class TestSupport
    {
        /// <summary>
        /// Each test run keeps its own registry (Mono's MONO_REGISTRY_PATH, read at the first
        /// registry access), so runs in parallel do not see each other's installs and nothing is
        /// left in /etc/mono/registry. Touch TestSupport before using the registry in a test.
        /// </summary>
        static TestSupport()
        {
            string registry = Path.Combine(Path.GetTempPath(), "fifa-tests", "registry-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        /// <summary>The test output folder: the library's launch folder in tests.</summary>
        public static string LaunchDir
        {
            // CodeBase, not Location: the runner may load a shadow copy of the assembly elsewhere.
            get { return Path.GetDirectoryName(new Uri(typeof(TestSupport).Assembly.CodeBase).LocalPath); }
        }

        public static string TemplatesDir
        {
            get { return Path.Combine(LaunchDir, "Templates"); }
        }

        /// <summary>Makes, registers and initialises a fresh install; returns its folder.</summary>
        public static string NewInstall(string edition = "10", bool openDatabases = true)
        {
            FifaEnvironment.Close();
            string root = Path.Combine(Path.GetTempPath(), "fifa-tests", Guid.NewGuid().ToString("N"));
            GameInstall.Program.UnregisterAll();
            GameInstall.Program.Make(root, edition);
            switch (edition)
            {
                case "10":
                    if (!FifaEnvironment.Initialize())
                        throw new InvalidOperationException("Initialize() did not find the stand-in install");
                    break;
                case "10Demo": FifaEnvironment.Initialize10Demo(); break;
                case "09": FifaEnvironment.Initialize09(); break;
                case "08": FifaEnvironment.Initialize08(); break;
                case "07": FifaEnvironment.Initialize07(); break;
                case "Euro08": FifaEnvironment.InitializeEuro08(); break;
            }
            SetLaunchDir(LaunchDir);
            if (openDatabases)
            {
                List<string> seen = CloseDialogs(() => { FifaEnvironment.OpenFifaDb(); FifaEnvironment.OpenLangDb(); });
                if (seen.Count > 0)
                    throw new InvalidOperationException("Opening the stand-in's databases showed " + string.Join(", ", seen));
            }
            return root;
        }

        /// <summary>A fresh install (see NewInstall) with its fat file open; returns its folder.</summary>
        public static string NewInstallWithFat()
        {
            string root = NewInstall();
            Assert.True(FifaEnvironment.OpenFat());
            return root;
        }

        /// <summary>Sets FifaEnvironment's launch folder (it is otherwise taken from the command line).</summary>
        public static void SetLaunchDir(string folder)
        {
            typeof(FifaEnvironment).GetField("m_LaunchDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, folder);
        }

        /// <summary>A file of an install, given with backslashes as the library builds paths.</summary>
        public static string InstallFile(string root, string relative)
        {
            return GameInstall.Program.FilePath(root, relative);
        }

        /// <summary>Types fileName into a (Mono) file dialog and presses Open or Save; false for other forms.</summary>
        private static bool ConfirmFileDialog(Form f, string fileName)
        {
            ComboBox name = null;
            Button confirm = null;
            foreach (Control c in f.Controls)
            {
                if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                    name = (ComboBox)c;
                if (c is Button && (c.Text == "Open" || c.Text == "Save"))
                    confirm = (Button)c;
            }
            if (name == null || confirm == null)
                return false;
            name.Text = fileName;
            confirm.PerformClick();
            return true;
        }

        /// <summary>
        /// Runs action; every form it opens (message boxes included) is answered and closed by a
        /// timer on this thread. Returns the captions of the forms seen, in order. With fileName, a
        /// file dialog gets it typed as its file name and is confirmed with its Open/Save button.
        /// </summary>
        public static List<string> CloseDialogs(Action action, DialogResult answer = DialogResult.OK, string fileName = null)
        {
            List<string> captions = new List<string>();
            HashSet<Form> closed = new HashSet<Form>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 30;
                timer.Tick += delegate
                {
                    List<Form> open = new List<Form>();
                    foreach (Form f in Application.OpenForms)
                        open.Add(f);
                    foreach (Form f in open)
                    {
                        if (!closed.Add(f))
                            continue;
                        captions.Add(f.Text);
                        if (fileName != null && ConfirmFileDialog(f, fileName))
                            continue;
                        f.DialogResult = answer;
                        f.Close();
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    timer.Stop();
                }
            }
            return captions;
        }

        /// <summary>Opens the fat and loads every list, closing the dialogs this opens.</summary>
        public static void LoadLists()
        {
            CloseDialogs(() =>
            {
                FifaEnvironment.OpenFat();
                FifaEnvironment.LoadLists();
            });
        }

        /// <summary>Saves the lists (all, or those flagged) and both databases, then reads everything again.</summary>
        public static void SaveAndReopen(EFifaObjects? flags = null)
        {
            CloseDialogs(() =>
            {
                if (flags.HasValue) FifaEnvironment.SaveLists(flags.Value);
                else FifaEnvironment.SaveLists();
                FifaEnvironment.SaveFifaDb();
                FifaEnvironment.SaveLangDb();
                FifaEnvironment.Close();
                FifaEnvironment.OpenFifaDb();
                FifaEnvironment.OpenLangDb();
            });
            LoadLists();
        }

        /// <summary>A new empty folder under the temp folder.</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fifa-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Exports a zdata file into dir; returns the exported file's path.</summary>
        public static string Export(string name, string dir)
        {
            Assert.True(FifaEnvironment.GetFileFromZdata(name).Export(dir));
            return Path.Combine(dir, name);
        }

        /// <summary>The (uncompressed) bytes of a file.</summary>
        public static byte[] Read(FifaFile file)
        {
            BinaryReader r = file.GetReader();
            byte[] bytes = r.ReadBytes((int)r.BaseStream.Length);
            file.ReleaseReader(r);
            return bytes;
        }
    }
}
