/*
 * Tests drive a real, shown FormMain through the add-in interface. The Dialogs helper polls for
 * modal windows, records their text and dismisses them, so each test can assert on what the
 * program showed without blocking. Non-public FormMain members are reached by reflection.
 * FormWithExample registers the example add-in's two types and opens a new net. Item walks the
 * add-in menu to one entry by its texts. The cases cover menu actions, error reporting, file
 * commands given paths, p: arguments, a run with a hidden main window, console input and the
 * update check against PetriUpdater.latest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CountElementsAddin;
using PetriNetBase;
using PetriTool;
using Xunit;

namespace PetriDotNet.Tests
{
    public class AddinTests
    {
        /// <summary>
        /// Answers No (or as the test's answer does) to each modal window as it opens and keeps
        /// its text (under Mono a message box is a Form whose text is in msgbox_text), so the
        /// program's dialogs do not block.
        /// </summary>
        internal sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// Texts and Forms get one entry each per modal form handled, so Last() on either
            /// refers to the same, most recent dialog.
            /// </summary>
            public readonly List<string> Texts = new List<string>();
            public readonly List<Form> Forms = new List<Form>();
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, even inside a dialog's modal loop, so
            /// the handler may touch the forms.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 50 };

            public Dialogs(Action<Form> answer = null)
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot first, because answering a modal form closes it and
                    // changes OpenForms.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // Where the Mono field does not exist, GetField returns null and the
                        // window caption is kept instead.
                        Texts.Add(text == null ? f.Text : (string)text.GetValue(f));
                        Forms.Add(f);
                        if (answer == null)
                            f.DialogResult = DialogResult.No;
                        else
                            answer(f);
                    }
                };
                timer.Start();
            }

            public void Dispose() { timer.Dispose(); }
        }

        static object Call(FormMain form, string method, params object[] args)
        {
            // GetMethod looks the method up by name alone. Exceptions thrown inside come back
            // wrapped in TargetInvocationException.
            return typeof(FormMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// A shown main window with one new net and the example add-in registered as GetAddins
        /// registers the types of each add-in file (the test host's add-in folder is not ours).
        /// </summary>
        static FormMain FormWithExample()
        {
            FormMain form = EditingTests.NewMain(false);
            form.Show();
            string dll = typeof(CountElements).Assembly.Location;
            // Both types come from the same add-in assembly path. The about test later expects
            // exactly these 2 descriptors.
            Call(form, "AddNewPlugin", dll, typeof(CountElements));
            Call(form, "AddObsoletePlugin", dll, typeof(CountEdges));
            // Opened after registration, so the new net exists when the add-ins are ready.
            form.InvokeCommand(Commands.cmd_new);
            return form;
        }

        static MenuItem Item(FormMain form, params string[] path)
        {
            // Single throws unless exactly one top-level item, and one item per path step, has
            // that exact text.
            Menu menu = form.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Add-in");
            foreach (string text in path)
                menu = menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
            return (MenuItem)menu;
        }

        [Fact]
        public void ExampleAddinReportsPlacesAndTransitionsAndAboutListsIt()
        {
            // Dialogs is declared first, so it is disposed last and still answers any window
            // raised while the form is disposed.
            using (Dialogs dialogs = new Dialogs())
            using (FormMain form = FormWithExample())
            {
                PetriNet net = new PDNAppDescriptor(form).CurrentPetriNet;
                net.AddPlace(new Point(40, 40));
                net.AddPlace(new Point(120, 40));
                net.AddTransition(new Point(80, 100), TransitionOrientation.Vertical);

                Item(form, "Statistics", "Count elements").PerformClick();
                // 2 places and 1 transition were added, with lines joined by a newline.
                Assert.Equal("Places: 2\nTransitions: 1", dialogs.Texts.Last());

                form.InvokeCommand(Commands.cmd_about);
                Form about = dialogs.Forms.Last();
                // AddinDescriptors is a non-public property of the about window; its count 2
                // matches the two registered types.
                var listed = (System.Collections.IList)about.GetType().GetProperty("AddinDescriptors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(about);
                Assert.Equal(2, listed.Count);
            }
        }

        [Fact]
        public void OldStyleAnalyzerRunsFromACloneOfItsMenuItem()
        {
            // Mono's menus merged with a maximized child are clones, which lose Tag.
            using (Dialogs dialogs = new Dialogs())
            using (FormMain form = FormWithExample())
            {
                PetriNet net = new PDNAppDescriptor(form).CurrentPetriNet;
                // One place-to-transition edge with no bend points, hence "Edges: 1" below.
                net.AddEdge(net.AddPlace(new Point(40, 40)), net.AddTransition(new Point(80, 100), TransitionOrientation.Vertical), new List<Point>());

                // The click has to reach the analyzer through the clone, with no Tag on it.
                Item(form, "Statistics", "Count edges").CloneMenu().PerformClick();
                Assert.Equal("Edges: 1", dialogs.Texts.Last());
            }
        }

        [Fact]
        public void ExceptionOfAnAddinHandlerAsksForFeedback()
        {
            using (Dialogs dialogs = new Dialogs())
            using (FormMain form = FormWithExample())
            {
                // The backslash path creates a "Broken" submenu holding "Throw", which Item then
                // finds.
                new PDNAppDescriptor(form).AddPluginMenuItem(@"Broken\Throw", (s, e) => { throw new InvalidOperationException("boom"); });
                Item(form, "Broken", "Throw").PerformClick();
                Assert.Contains("[Plugin error] boom", dialogs.Texts.Last());
            }
        }

        [Fact]
        public void AddinCommandsSaveAndOpenFilesWithoutDialogs()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdn-addin-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (Dialogs dialogs = new Dialogs())
            using (FormMain form = FormWithExample())
            {
                PDNAppDescriptor app = new PDNAppDescriptor(form);
                app.CurrentPetriNet.AddPlace(new Point(40, 40));
                // Counted after setup, so the final assertion shows that the four commands opened
                // no dialog.
                int shown = dialogs.Texts.Count;

                Assert.True(app.InvokeCommand(Commands.cmd_saveas, Path.Combine(dir, "a.pnml")));
                Assert.True(app.InvokeCommand(Commands.cmd_savesvg, Path.Combine(dir, "a.svg")));
                Assert.True(app.InvokeCommand(Commands.cmd_new));
                // cmd_new leaves an empty current net, so the place seen after opening comes from
                // the file.
                Assert.Empty(app.CurrentPetriNet.Elements);
                Assert.True(app.InvokeCommand(Commands.cmd_open, Path.Combine(dir, "a.pnml")));

                Assert.Single(app.CurrentPetriNet.Elements.OfType<Place>());
                Assert.True(File.Exists(Path.Combine(dir, "a.svg")));
                Assert.Equal(shown, dialogs.Texts.Count);
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ParametersAreThePKeyValueArguments()
        {
            // "p:mode=a=b" splits at its first '=', giving mode → "a=b". "p:novalue" has no '='
            // and stays out of Parameters. Other arguments pass through to CommandLineArguments.
            typeof(FormMain).GetProperty("CmdLineArguments").SetValue(null, new List<string> { "silent", "in:a.pn", "p:mode=a=b", "p:n=1", "p:novalue" });
            PDNAppDescriptor app = new PDNAppDescriptor(null);

            Assert.Equal(new Dictionary<string, string> { { "mode", "a=b" }, { "n", "1" } }, app.Parameters);
            Assert.Contains("in:a.pn", app.CommandLineArguments);
        }

        [Fact]
        public void WithHiddenMainWindowAnAddinReadsTheNetOpenedByInAndItsExitEndsTheRun()
        {
            string file = Path.Combine(Path.GetTempPath(), "petridotnet-hidden.pn");
            PetriNet saved = FileTests.SampleNet();
            Assert.True(FileHandlingHelper.SavePetriNet(saved, file));
            PetriNet seen = null;
            using (new Dialogs())
            using (Timer addin = new Timer { Interval = 2000 })
            {
                // Does what an add-in's timer would: reads the active net, then invokes cmd_exit.
                addin.Tick += (s, e) =>
                {
                    addin.Stop();
                    PDNAppDescriptor app = new PDNAppDescriptor(Application.OpenForms.OfType<FormMain>().Last());
                    seen = app.CurrentPetriNet;
                    app.InvokeCommand(Commands.cmd_exit);
                };
                // The 2000 ms delay gives Main time to start its loop and open the file before the
                // add-in acts.
                addin.Start();
                // Main returns only after cmd_exit ends its message loop. Until then the timer's
                // handler runs inside it.
                typeof(FormMain).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "hidemainwindow", "in:" + file } });
            }
            Application.DoEvents(); // takes the quit message that Application.Exit left for the next loop
            // Equal element counts show that the net given by in: was the active one.
            Assert.Equal(saved.Elements.Count, seen.Elements.Count);
        }

        [Fact]
        public void ConsoleCommandsRunUntilTheInputEndsAndLoadAddinsOnce()
        {
            TextReader stdin = Console.In;
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            // A known command and then an unknown one. The end of the reader ends the console
            // loop.
            Console.SetIn(new StringReader("cmd_new\nno_such_command\n"));
            Console.SetOut(output);
            try
            {
                using (Dialogs dialogs = new Dialogs())
                using (FormMain form = EditingTests.NewMain(true, "consolecommands"))
                {
                    form.Show();
                    // Only cmd_new opened a child window.
                    Assert.Single(form.MdiChildren);
                    Assert.Contains("Error! Unknown command.", output.ToString());
                    // Exactly one window starting with "Welcome" appears during the run.
                    Assert.Equal(1, dialogs.Texts.Count(t => t.StartsWith("Welcome")));
                }
            }
            finally
            {
                // Restored in finally so that later tests get the real console even if this one
                // fails.
                Console.SetIn(stdin);
                Console.SetOut(stdout);
            }
        }

        [Fact]
        public void UpdateCheckAsksOnlyWhenTheLatestVersionIsNewer()
        {
            // CheckUpdate and the stand-in read PetriUpdater.exe and PetriUpdater.latest from the
            // working folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string latest = PetriUpdater.PetriUpdate.LatestFile;
            using (Dialogs dialogs = new Dialogs())
            using (FormMain form = EditingTests.NewMain(false))
            {
                File.WriteAllText(latest, "1.0.0.1");
                Call(form, "CheckUpdate");
                File.WriteAllText(latest, "1.0");
                Call(form, "CheckUpdate");
                // Without the file no newest version is known, so again no question is asked.
                File.Delete(latest);
                Call(form, "CheckUpdate");

                // Exactly one prompt over the three checks, from the first one.
                Assert.Equal(new[] { "A new version is available. Do you want to download?" }, dialogs.Texts);
            }
        }
    }
}
