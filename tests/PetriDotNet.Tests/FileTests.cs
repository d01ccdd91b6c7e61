/*
 * Checks that nets come back unchanged after saving and reopening through FileHandlingHelper in
 * the .pnml and .pn formats. It also checks that the main window sizes its canvas to fit an opened
 * net. SampleNet builds a root net plus one subnet linked through reference places. SaveAndOpen
 * writes a net to a fixed temporary file and reads it into a new PetriNet. Describe turns a net
 * and its subnets into sorted text, so two nets compare as strings. A binary file written by hand
 * with a version object of major 99 shows that opening refuses it and leaves the target net empty.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using PetriNetBase;
using PetriTool;
using Xunit;

namespace PetriDotNet.Tests
{
    public class FileTests
    {
        /// <summary>
        /// p1 (2 tokens) -> t1 -> p2 with weight 3 and a bend point; a subnet whose transition
        /// moves tokens from a reference of p2 back to a reference of p1.
        /// </summary>
        internal static PetriNet SampleNet()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            Place p1 = net.AddPlace(new Point(60, 60));
            Place p2 = net.AddPlace(new Point(260, 60));
            p1.InitialTokenCount = 2;
            p2.NameVisible = false;
            p2.TextAlign = Directions.East;
            Transition t1 = net.AddTransition(new Point(160, 60), TransitionOrientation.Vertical);
            t1.Delay = 1.5;
            net.AddEdge(p1, t1, new List<Point>());
            net.AddEdge(t1, p2, new List<Point> { new Point(200, 100) });
            ((Edge)net.Elements.Last()).Weight = 3;

            PetriNet subnet = net.AddSubnet();
            CoarseTransition ct = net.AddCoarseTransition(new Point(160, 200), subnet);
            ReferencePlace r2, r1;
            VisualEdge v;
            // p2's reference carries the OnlyIn direction and a bend point. ASavedNetOpensTheSame
            // later reads that direction back from the first reference.
            net.CreateReferencePlaceInSubnet(p2, ct, VisualEdge.VisualEdgeDirection.OnlyIn, new List<Point> { new Point(260, 200) }, out r2, out v);
            net.CreateReferencePlaceInSubnet(p1, ct, VisualEdge.VisualEdgeDirection.OnlyOut, new List<Point>(), out r1, out v);
            Transition t2 = subnet.AddTransition(new Point(160, 160), TransitionOrientation.Horizontal);
            subnet.AddEdge(r2, t2, new List<Point>());
            subnet.AddEdge(t2, r1, new List<Point>());
            return net;
        }

        internal static PetriNet SaveAndOpen(PetriNet net, string extension)
        {
            // Each extension always uses the same path, so repeated runs overwrite the file.
            string file = Path.Combine(Path.GetTempPath(), "petridotnet-test" + extension);
            Assert.True(FileHandlingHelper.SavePetriNet(net, file));
            PetriNet opened = new PetriNet("n1", "Net1");
            // OpenPetriNet fills the net passed by ref, and the result is returned in its place.
            Assert.True(FileHandlingHelper.OpenPetriNet(file, ref opened));
            return opened;
        }

        private static string Describe(PetriNet net)
        {
            IEnumerable<string> lines = net.Elements.Select(e =>
            {
                Node n = e as Node;
                Edge edge = e as Edge;
                if (edge != null)
                    return string.Format("{0} {1} {2}>{3} w{4} [{5}]", edge.GetType().Name, e is VisualEdge ? "" : e.Id, edge.Source.Id, edge.Target.Id,
                        edge.Weight, string.Join(";", edge.Points));
                // Places add their initial marking, and transitions add orientation and delay.
                string extra = n is Place ? " m" + ((Place)n).InitialTokenCount : n is Transition ? " " + ((Transition)n).Orientation + " d" + ((Transition)n).Delay : "";
                return string.Format("{0} {1} {2} {3} {4} {5}{6}", n.GetType().Name, n.Id, n.Name, n.Coordinate, n.NameVisible, n.TextAlign, extra);
            }).OrderBy(s => s);
            // Visual edges get new identifiers on loading.
            return net.Name + "\n" + string.Join("\n", lines) + "\n" + string.Join("\n", net.Subnets.Select(Describe));
        }

        [Theory]
        [InlineData(".pnml")]
        [InlineData(".pn")]
        public void ASavedNetOpensTheSame(string extension)
        {
            PetriNet net = SampleNet();
            PetriNet opened = SaveAndOpen(net, extension);

            Assert.Equal(Describe(net), Describe(opened));
            ReferencePlace reference = opened.Subnets[0].Elements.OfType<ReferencePlace>().First();
            // The reference direction is not part of Describe, so it is checked separately.
            Assert.Equal(VisualEdge.VisualEdgeDirection.OnlyIn, reference.VisualEdge.Direction);
        }

        [Fact]
        public void ARootNetOfOnlyACoarseTransitionOpensWithItsSubnet()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            PetriNet subnet = net.AddSubnet();
            net.AddCoarseTransition(new Point(160, 200), subnet);
            subnet.AddPlace(new Point(60, 60));
            Assert.Equal(Describe(net), Describe(SaveAndOpen(net, ".pnml")));
        }

        [Fact]
        public void ANetFileOfANewerVersionIsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), "petridotnet-newer.pn");
            using (FileStream stream = File.Create(file))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The file is written as a version object followed by the net, and major version
                // 99 is what makes it newer.
                formatter.Serialize(stream, new System.Version(99, 0));
                formatter.Serialize(stream, SampleNet());
            }
            PetriNet opened = new PetriNet("n1", "Net1");
            using (AddinTests.Dialogs dialogs = new AddinTests.Dialogs())
            {
                Assert.False(FileHandlingHelper.OpenPetriNet(file, ref opened));
                // Exactly one message box reports the refusal.
                Assert.Single(dialogs.Texts);
            }
            // The refused file leaves the target net empty.
            Assert.Empty(opened.Elements);
        }

        [Fact]
        public void AnOpenedNetGetsACanvasThatHoldsTheRootNet()
        {
            PetriNet net = SampleNet();
            // A place at x 1500 makes the root net wider than the canvas.
            net.AddPlace(new Point(1500, 60));
            string file = Path.Combine(Path.GetTempPath(), "petridotnet-wide.pnml");
            Assert.True(FileHandlingHelper.SavePetriNet(net, file));
            FormMain main;
            EditingTests.ShownChild(out main);

            main.InvokeCommand(Commands.cmd_open, file);

            // The canvas of the newly opened child grew past the far place.
            Assert.True(FormsTests.Find<Control>(main.MdiChildren.Last(), "pcDesign").Width > 1500);
            main.Dispose();
        }
    }
}
