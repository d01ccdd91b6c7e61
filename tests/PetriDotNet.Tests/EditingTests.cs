/*
 * Drives the editor through FormMain and FormChild as a user would: undo and redo, drawing edges,
 * copy and paste with subnets and reference places, cutting, keyboard edits and export. The
 * helpers here are shared with other test classes. NewMain builds the main window after setting
 * the static command-line list by reflection. NewChild and ShownChild each open one new net, and
 * Click sends a left mouse-down then mouse-up to the pcDesign canvas. Reflection calls protected
 * handlers such as OnMouseMove and OnKeyUp so that events arrive as they would from input devices.
 * Each test disposes the main window it made at its end.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PetriNetBase;
using PetriTool;
using PetriTool.Properties;
using Xunit;

namespace PetriDotNet.Tests
{
    /// <summary>
    /// Edits through the child window as FormMain opens it.
    /// </summary>
    public class EditingTests
    {
        /// <summary>
        /// The main window as Main makes it, after setting the command-line arguments.
        /// </summary>
        internal static FormMain NewMain(bool consoleCommands, params string[] args)
        {
            // The property is static, hence the null target. Each call replaces any argument list
            // left by an earlier test.
            typeof(FormMain).GetProperty("CmdLineArguments").SetValue(null, new List<string>(args));
            return new FormMain(consoleCommands);
        }

        internal static FormChild NewChild(out FormMain main)
        {
            main = NewMain(false);
            // The new-net command adds an MDI child, and the last child in the list is the one
            // just opened.
            main.InvokeCommand(Commands.cmd_new);
            return (FormChild)main.MdiChildren.Last();
        }

        /// <summary>A shown main window, its welcome box answered, with one new net.</summary>
        internal static FormChild ShownChild(out FormMain main)
        {
            // The Dialogs scope covers both Show and the new-net command, so any box they open is
            // answered instead of blocking the test.
            using (new AddinTests.Dialogs())
            {
                main = NewMain(false);
                main.Show();
                main.InvokeCommand(Commands.cmd_new);
            }
            return (FormChild)main.MdiChildren.Last();
        }

        /// <summary>A left click on the canvas, as the mouse gives it.</summary>
        internal static void Click(FormChild child, int x, int y)
        {
            // Both events use the same point and the left button, which together make a single
            // click at (x, y).
            foreach (string method in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(FormsTests.Find<Control>(child, "pcDesign"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void UndoAndRedoRestoreTheNet()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            // Each add is its own undo step, so one undo removes just the transition.
            child.AddPlaceWithoutAreaCheck(new Point(50, 50));
            child.AddTransitionWithoutAreaCheck(new Point(150, 50));
            Assert.Equal(2, child.GetActualNet().Elements.Count);

            child.Undo();
            Assert.Single(child.GetActualNet().Elements);
            child.Redo();
            Assert.Equal(2, child.GetActualNet().Elements.Count);

            // Only the empty new net counts as saved: not a redone one, nor one undone past a save.
            child.Undo();
            // Two undos from two elements return to the empty new net, which counts as saved, so
            // there is no asterisk.
            child.Undo();
            Assert.False(child.Text.EndsWith("*"));
            child.Redo();
            Assert.EndsWith("*", child.Text);
            // Saving at one element makes that the saved state. Undoing back to the empty net then
            // differs from it, so the asterisk returns.
            child.SavePetriNetAs(Path.Combine(Path.GetTempPath(), "petridotnet-undo.pnml"));
            child.Undo();
            Assert.EndsWith("*", child.Text);
            main.Dispose();
        }

        [Fact]
        public void AnEdgeBeingDrawnEndsWithAnUndoOrTheDefaultCursor()
        {
            FormMain main;
            FormChild child = ShownChild(out main);
            child.AddPlaceWithoutAreaCheck(new Point(50, 50));
            child.AddTransitionWithoutAreaCheck(new Point(150, 50));
            child.AddPlaceWithoutAreaCheck(new Point(250, 50));

            // The undo replaces the net that the edge started in.
            child.SetDrawStateEdge();
            Click(child, 50, 50);
            child.Undo();
            // This click lands on the transition in the restored net. The test passes as long as
            // the click completes without throwing.
            Click(child, 150, 50);

            // With multiple adding the default cursor keeps the edge tool and drops the edge.
            Settings.Default.AddMultipleElements = true;
            child.SetDrawStateEdge();
            Settings.Default.AddMultipleElements = false;
            Click(child, 150, 50);
            // The default cursor is chosen while an edge has been started from the transition.
            main.InvokeCommand(Commands.cmd_insertdefaultcursor);
            Click(child, 50, 50);
            // The later click on the place would otherwise have finished an edge, so no edge may
            // exist.
            Assert.Empty(child.GetActualNet().Elements.OfType<Edge>());
            main.Dispose();
        }

        [Fact]
        public void PastingACoarseTransitionCopiesItsSubnet()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            PetriNet net = child.GetActualNet();
            Place place = child.AddPlaceWithoutAreaCheck(new Point(60, 60));
            PetriNet subnet = net.AddSubnet();
            CoarseTransition ct = net.AddCoarseTransition(new Point(160, 60), subnet);
            // The root place gets a reference place inside the subnet. This is the first subnet
            // node.
            net.CreateReferencePlaceInSubnet(place, ct, VisualEdge.VisualEdgeDirection.OnlyIn, new List<Point>());
            // The second subnet node.
            subnet.AddTransition(new Point(100, 100), TransitionOrientation.Horizontal);
            // A nested coarse transition, made before the subnet place that it references.
            CoarseTransition nested = subnet.AddCoarseTransition(new Point(200, 200), subnet.AddSubnet());
            // The nested coarse transition and this place make third and fourth nodes; the
            // reference goes into the nested subnet.
            subnet.CreateReferencePlaceInSubnet(subnet.AddPlace(new Point(100, 200)), nested, VisualEdge.VisualEdgeDirection.OnlyIn, new List<Point>());

            child.SelectAll();
            child.CopyToClipboard(true);
            child.PasteFromClipboard();

            // Pasting added a second subnet: the copy attached to the pasted coarse transition.
            Assert.Equal(2, net.Subnets.Count);
            Assert.Equal(2, net.Elements.OfType<Place>().Count());
            PetriNet copy = net.Subnets[1];
            // The copy holds all four nodes: the reference place, the transition, the nested
            // coarse transition and its referenced place.
            Assert.Equal(4, copy.Elements.Count(e => e is Node));
            // The original subnet keeps a single nested subnet, so the nested copy went into the
            // copy only.
            Assert.Single(subnet.Subnets);
            ReferencePlace nestedReference = copy.Subnets.Single().Elements.OfType<ReferencePlace>().Single();
            // The nested reference in the copy points at the copied place, not at the original
            // subnet's place.
            Assert.Same(copy, nestedReference.ReferenceParent.ContainingNet);
            // No edge may join nodes from different nets after the paste.
            Assert.All(net.AllElements().OfType<Edge>(), e => Assert.True(e.Source.ContainingNet == e.ContainingNet && e.Target.ContainingNet == e.ContainingNet));
            List<string> ids = net.AllElements().Select(e => e.Id).ToList();
            // Ids are compared across the root net and all subnets, and every one must be unique.
            Assert.Equal(ids.Count, ids.Distinct().Count());
            main.Dispose();
        }

        [Fact]
        public void APastedReferenceWhoseParentIsNotInTheParentNetBecomesAPlace()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            PetriNet net = child.GetActualNet();
            PetriNet subnet = net.AddSubnet();
            net.AddCoarseTransition(new Point(160, 60), subnet);
            CoarseTransition nested = subnet.AddCoarseTransition(new Point(200, 200), subnet.AddSubnet());
            subnet.CreateReferencePlaceInSubnet(subnet.AddPlace(new Point(100, 200)), nested, VisualEdge.VisualEdgeDirection.OnlyIn, new List<Point>());
            // ChangeVisibleNet is private, so reflection switches the net shown on the canvas.
            MethodInfo show = typeof(FormChild).GetMethod("ChangeVisibleNet", BindingFlags.NonPublic | BindingFlags.Instance);

            // Copied in the nested subnet, pasted into the root net.
            show.Invoke(child, new object[] { nested.AttachedNet });
            child.SelectAll();
            child.CopyToClipboard(true);
            show.Invoke(child, new object[] { net });
            child.PasteFromClipboard();

            // The root net had only the coarse transition, so the single place is the pasted
            // element. Its reference parent lies outside the root net, so it becomes an ordinary
            // place.
            Place pasted = net.Elements.OfType<Place>().Single();
            Assert.False(pasted.HasParentReference());
            main.Dispose();
        }

        [Fact]
        public void PastedEdgesGetIdsOfTheTargetNet()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            PetriNet net = child.GetActualNet();
            net.AddEdge(child.AddPlaceWithoutAreaCheck(new Point(50, 50)), child.AddTransitionWithoutAreaCheck(new Point(150, 50)), new List<Point>());

            child.SelectAll();
            child.CopyToClipboard(true);
            child.PasteFromClipboard();
            child.PasteFromClipboard();

            List<string> ids = net.AllElements().Select(e => e.Id).ToList();
            // The place, transition and edge are copied twice: 3 originals plus 3 per paste gives
            // 9.
            Assert.Equal(9, ids.Count);
            Assert.Equal(ids.Count, ids.Distinct().Count());
            main.Dispose();
        }

        [Fact]
        public void PastingAfterTheContextMenuFoundAnEdgePointMovesOnlyThePastedElements()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            PetriNet net = child.GetActualNet();
            // The edge has one bend point at (100, 100).
            net.AddEdge(child.AddPlaceWithoutAreaCheck(new Point(50, 50)), child.AddTransitionWithoutAreaCheck(new Point(150, 50)), new List<Point> { new Point(100, 100) });
            Edge edge = net.Elements.OfType<Edge>().Single();
            child.SelectAll();
            // The mouse rests on the selected edge's point when the menu is opened.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(FormsTests.Find<Control>(child, "pcDesign"), new object[] { new MouseEventArgs(MouseButtons.None, 0, 100, 100, 0) });
            // The selection change is handled with the mouse resting on that bend point.
            child.HandleSelectionChange();

            child.CopyToClipboard(true);
            // Dialogs answers any box the paste opens.
            using (new AddinTests.Dialogs())
                child.PasteFromClipboard();

            // The original edge's bend point is untouched.
            Assert.Equal(new Point(100, 100), edge.Points.Single());
            // The pasted edge's bend point was moved off (100, 100), so there are two distinct
            // points.
            Assert.Equal(2, net.Elements.OfType<Edge>().Select(e => e.Points.Single()).Distinct().Count());
            main.Dispose();
        }

        [Fact]
        public void ACutCancelledAtTheCopyQuestionKeepsTheElements()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            PetriNet net = child.GetActualNet();
            net.AddEdge(child.AddPlaceWithoutAreaCheck(new Point(50, 50)), child.AddTransitionWithoutAreaCheck(new Point(150, 50)), new List<Point>());
            child.SelectAll();
            // Only the edge stays selected, without its place and transition.
            child.SetSelection(SelectionType.Edges);

            // The edge's ends are not selected; the copy question is cancelled.
            using (new AddinTests.Dialogs(f => f.DialogResult = DialogResult.Cancel))
                child.CutSelectedElements();
            // The place, transition and edge all remain.
            Assert.Equal(3, net.Elements.Count);
            main.Dispose();
        }

        [Fact]
        public void CtrlKeyEditsOfTheSelectionCanBeUndone()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            Place place = child.AddPlaceWithoutAreaCheck(new Point(50, 50));
            child.SelectAll();
            MethodInfo keyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
            // Ctrl+Add adds one token to the selected place. Ctrl+Up changes its text alignment.
            // Each is a separate undo step.
            keyUp.Invoke(child, new object[] { new KeyEventArgs(Keys.Control | Keys.Add) });
            keyUp.Invoke(child, new object[] { new KeyEventArgs(Keys.Control | Keys.Up) });
            Assert.Equal(1, place.InitialTokenCount);
            Assert.EndsWith("*", child.Text);

            // Undo brings in a restored net, so the place is looked up again. The first undo
            // reverts only the alignment, to South, and keeps the token.
            child.Undo();
            Assert.Equal(Directions.South, child.GetActualNet().Elements.OfType<Place>().Single().TextAlign);
            // The second undo takes the token count back from 1 to 0.
            child.Undo();
            Assert.Equal(0, child.GetActualNet().Elements.OfType<Place>().Single().InitialTokenCount);
            main.Dispose();
        }

        [Fact]
        public void ExportWritesTheCanvasAsSvgAndPng()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            Place place = child.AddPlaceWithoutAreaCheck(new Point(50, 50));
            // Seven tokens and a visible name give the export two text items to check.
            place.InitialTokenCount = 7;
            place.NameVisible = true;
            string svg = Path.Combine(Path.GetTempPath(), "petridotnet-export.svg");
            string png = Path.Combine(Path.GetTempPath(), "petridotnet-export.png");

            child.SavePetriNetToSVG(svg);
            child.SavePetriNetToBitmap(png);

            XmlDocument document = new XmlDocument();
            document.Load(svg);
            Assert.Equal("svg", document.DocumentElement.LocalName);
            // The text elements appear in order: the token count first, then the place name.
            Assert.Equal(new[] { "7", place.Name }, document.GetElementsByTagName("text").Cast<XmlNode>().Select(n => n.InnerText));
            // There must be exactly one unfilled ellipse with rx 12.
            Assert.Single(document.GetElementsByTagName("ellipse").Cast<XmlElement>(), e => e.GetAttribute("rx") == "12" && e.GetAttribute("fill") == "none");
            // These four bytes open every PNG file, so the bitmap export wrote PNG.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
            main.Dispose();
        }
    }
}
