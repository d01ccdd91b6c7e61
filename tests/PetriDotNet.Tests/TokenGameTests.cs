/*
 * Tests of the token game: firing and weights, delays and logic time, and checks on the initial
 * marking, first on bare nets and then through the main window. The window tests start from
 * EditingTests.ShownChild and drive the app through commands, named controls and buttons.
 * AddinTests.Dialogs answers the dialogs that open along the way, either with a callback or with
 * its default behaviour. Tests run one at a time because of the assembly attribute below.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PetriNetBase;
using PetriNetBase.PNException;
using PetriTool;
using PetriTool.Properties;
using Xunit;

// Windows Forms under Mono wants one UI thread: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PetriDotNet.Tests
{
    public class TokenGameTests
    {
        /// <summary>
        /// Adds input, output, transition, input edge and output edge in that order, so in a new
        /// net Elements[4] is the edge from the transition to output.
        /// </summary>
        private static Transition Chain(PetriNet net, out Place input, out Place output)
        {
            input = net.AddPlace(new Point(50, 50));
            output = net.AddPlace(new Point(150, 50));
            Transition t = net.AddTransition(new Point(100, 50), TransitionOrientation.Vertical);
            net.AddEdge(input, t, new List<Point>());
            net.AddEdge(t, output, new List<Point>());
            return t;
        }

        [Fact]
        public void FiringMovesTheWeightOfTokens()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            Place input, output;
            // Elements[4] is the output edge, so each firing takes one token from input and puts
            // two on output.
            Transition t = Chain(net, out input, out output);
            ((Edge)net.Elements[4]).Weight = 2;
            input.InitialTokenCount = 3;
            net.ResetNet();

            Assert.Equal(new[] { t }, net.GetEnabledTransitions());
            // With true the call reports that t can fire, but the marking stays at 3 tokens.
            Assert.True(net.FireTransition(t, true));
            Assert.Equal(3, input.TokenCount);
            Assert.True(net.FireTransition(t, false));
            Assert.Equal(new[] { 2, 2 }, new[] { input.TokenCount, output.TokenCount });
            // Tokens go 3 to 2 to 1 to 0, so the fourth firing fails and nothing is enabled, which
            // is reported as a deadlock.
            Assert.True(net.FireTransition(t, false));
            Assert.True(net.FireTransition(t, false));
            Assert.False(net.FireTransition(t, false));
            bool isDeadlock, isWaiting;
            Assert.Empty(net.GetEnabledTransitions(true, out isDeadlock, out isWaiting));
            Assert.True(isDeadlock);

            // A reset restores the initial marking of 3 and 0 and drops the tokens gained by
            // firing.
            net.ResetNet();
            Assert.Equal(new[] { 3, 0 }, new[] { input.TokenCount, output.TokenCount });
        }

        [Fact]
        public void ADelayedTransitionWaitsForTheLogicTime()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            Place input, output;
            Transition t = Chain(net, out input, out output);
            t.Delay = 2;
            input.InitialTokenCount = 1;
            net.ResetNet();

            bool isDeadlock, isWaiting;
            // With a delay of 2 and no time passed, t is not enabled, and this is reported as
            // waiting, not as a deadlock.
            Assert.Empty(net.GetEnabledTransitions(false, out isDeadlock, out isWaiting));
            Assert.True(isWaiting);
            Assert.False(isDeadlock);
            Assert.False(net.FireTransition(t, false));
            net.LogicTime += 2;
            Assert.Equal(new[] { t }, net.GetEnabledTransitions(false));

            // After a reset, asking with true returns t and leaves LogicTime at 2, the delay of t.
            net.ResetNet();
            Assert.Equal(new[] { t }, net.GetEnabledTransitions(true));
            Assert.Equal(2, net.LogicTime);
        }

        [Fact]
        public void ANegativeInitialMarkingCannotStart()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            net.AddPlace(new Point(50, 50)).InitialTokenCount = -1;

            // The error message names p1, the id given to the first place of a new net.
            PNResetException e = Assert.Throws<PNResetException>(() => net.ResetNet());
            Assert.Contains("p1", e.ErrorMessage);
        }

        /// <summary>A shown main window with one new net: p1 -> t1 -> p2.</summary>
        private static FormChild ShownChildWithChain(out FormMain main, out Place input)
        {
            FormChild child = EditingTests.ShownChild(out main);
            Place output;
            // The chain goes into the net the child window edits, so window actions and these
            // places share one model.
            Chain(child.GetActualNet(), out input, out output);
            return child;
        }

        [Fact]
        public void ARefusedStartLeavesDesignModeChecked()
        {
            FormMain main;
            Place input;
            FormChild child = ShownChildWithChain(out main, out input);
            input.InitialTokenCount = -1;
            // The negative marking makes the start fail, and the dialog this raises is answered
            // here.
            using (new AddinTests.Dialogs())
                main.InvokeCommand(Commands.cmd_toggletokengamemode);
            // The refused start keeps both the mode and the checked menu item in design mode.
            Assert.Equal(AppMode.DesignMode, child.AppMode);
            Assert.True(FormsTests.MenuItemOf(main, "mnuModeDesign").Checked);

            // With a valid marking the same command now enters the simulation.
            input.InitialTokenCount = 1;
            main.InvokeCommand(Commands.cmd_toggletokengamemode);
            Assert.Equal(AppMode.TokenGameSimulationMode, child.AppMode);
            main.Dispose();
        }

        [Fact]
        public void AToolKeptByMultipleAddingAddsNothingDuringARun()
        {
            FormMain main;
            Place input;
            FormChild child = ShownChildWithChain(out main, out input);
            input.InitialTokenCount = 1000;
            // The flag is set only while the place tool is chosen, so the tool stays selected, and
            // it is reset before anything else reads the shared setting.
            Settings.Default.AddMultipleElements = true;
            child.SetDrawStatePlace();
            Settings.Default.AddMultipleElements = false;
            main.InvokeCommand(Commands.cmd_toggletokengamemode);
            FormsTests.Find<TabControl>(child, "tcTokenGame").SelectedIndex = 1;
            // The run is started with 1000 tokens, so it is still going when the click arrives.
            FormsTests.Find<Button>(child, "btnRun").PerformClick();

            EditingTests.Click(child, 300, 200);
            // The click during the run must not add a place, so only the two chain places remain.
            Assert.Equal(2, child.GetActualNet().Elements.OfType<Place>().Count());
            main.Dispose();
        }

        [Fact]
        public void ALargeScaleRunRefreshesTheEnabledTransitions()
        {
            FormMain main;
            Place input;
            FormChild child = ShownChildWithChain(out main, out input);
            input.InitialTokenCount = 10;
            main.InvokeCommand(Commands.cmd_toggletokengamemode);
            ListBox enabled = FormsTests.Find<ListBox>(child, "lbEnabledTransitions");
            // With 10 tokens only t1 is listed as enabled before the run.
            Assert.Single(enabled.Items);

            FormsTests.Find<TabControl>(child, "tcTokenGame").SelectedIndex = 1;
            // The dialog opened by btnRunLargeScale is filled in: 10 firings, run, then OK.
            using (new AddinTests.Dialogs(f =>
            {
                FormsTests.Find<NumericUpDown>(f, "nudNumberOfFirings").Value = 10;
                FormsTests.Find<Button>(f, "btnRun").PerformClick();
                FormsTests.Find<Button>(f, "btnOK").PerformClick();
            }))
                FormsTests.Find<Button>(child, "btnRunLargeScale").PerformClick();
            // Ten firings use up all 10 tokens, and the list must be refreshed to show that
            // nothing is enabled.
            Assert.Equal(0, input.TokenCount);
            Assert.Empty(enabled.Items);
            main.Dispose();
        }

        [Fact]
        public void SubnetTransitionsMoveTokensThroughReferencePlaces()
        {
            PetriNet net = FileTests.SampleNet();
            PetriNet subnet = net.Subnets[0];
            Transition t1 = net.GetTransitions().Single(t => t.ContainingNet == net);
            Transition t2 = net.GetTransitions().Single(t => t.ContainingNet == subnet);
            // t1 sits in the root net, and its delay is cleared so that it can fire at logic time
            // 0.
            t1.Delay = 0;
            Place p1 = (Place)net.Elements[0], p2 = (Place)net.Elements[1];
            net.ResetNet();

            // The call on the subnet fires t1 from the root net, taking p1 from 2 to 1 and p2 from
            // 2 to 3.
            Assert.True(subnet.FireTransition(t1, false));
            Assert.Equal(new[] { 1, 3 }, new[] { p1.TokenCount, p2.TokenCount });
            Assert.Equal(new[] { t1, t2 }, net.GetEnabledTransitions().OrderBy(t => t.Id));
            // Firing t2 inside the subnet moves one token back through its reference places, to 2
            // and 2.
            Assert.True(net.FireTransition(t2, false));
            Assert.Equal(new[] { 2, 2 }, new[] { p1.TokenCount, p2.TokenCount });
        }

        [Fact]
        public void ClosingStaysWhenTheSaveIsCancelledAndEndsTheRun()
        {
            FormMain main;
            Place input;
            FormChild child = ShownChildWithChain(out main, out input);
            // The extra place makes the net unsaved, so closing asks whether to save.
            child.AddPlaceWithoutAreaCheck(new Point(250, 50));
            input.InitialTokenCount = 1000;
            main.InvokeCommand(Commands.cmd_toggletokengamemode);
            FormsTests.Find<TabControl>(child, "tcTokenGame").SelectedIndex = 1;
            // Ticks every 0.05 seconds let the run fire many times within the half second waited
            // below.
            FormsTests.Find<NumericUpDown>(child, "nudTickInterval").Value = 0.05m;
            FormsTests.Find<Button>(child, "btnRun").PerformClick();

            // Yes to saving, then the file dialog is cancelled.
            using (new AddinTests.Dialogs(f => f.DialogResult = f.Text == "Document not saved" ? DialogResult.Yes : DialogResult.Cancel))
                child.Close();
            // Cancelling the file dialog after Yes stops the close, so the window stays open.
            Assert.False(child.IsDisposed);

            // With the default answers the close goes through, and exactly one dialog is recorded.
            using (AddinTests.Dialogs dialogs = new AddinTests.Dialogs())
            {
                child.Close();
                int tokens = input.TokenCount;
                // A tick on the closed window would fire or fail.
                for (System.DateTime end = System.DateTime.Now.AddSeconds(0.5); System.DateTime.Now < end; )
                    Application.DoEvents();
                // The token count must not change while messages are pumped after the close, which
                // shows the run's timer has stopped.
                Assert.Equal(tokens, input.TokenCount);
                Assert.Single(dialogs.Texts);
            }
            Assert.True(child.IsDisposed);
            main.Dispose();
        }
    }
}
