/*
 * Tests of the net model without any window: deleting nodes, cloning a subnet, keeping identifiers
 * unique, editing edge bend points and hit-testing. Each test either builds its net from
 * FileTests.SampleNet, which holds a subnet, a coarse transition and reference places, or builds a
 * small flat net by hand.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PetriNetBase;
using Xunit;

namespace PetriDotNet.Tests
{
    public class ModelTests
    {
        [Fact]
        public void DeletingANodeTakesWhatDependsOnIt()
        {
            PetriNet net = FileTests.SampleNet();
            Place p1 = (Place)net.Elements[0];
            PetriNet subnet = net.Subnets[0];

            // Killing p1 removes every edge of the root net that touches it, yet the subnet keeps
            // one reference place and one edge and the root keeps one visual edge.
            p1.Kill();
            Assert.DoesNotContain(net.Elements, e => e is Edge && (((Edge)e).Source == p1 || ((Edge)e).Target == p1));
            Assert.Single(subnet.Elements.OfType<ReferencePlace>());
            Assert.Single(subnet.Elements.OfType<Edge>());
            Assert.Single(net.Elements.OfType<VisualEdge>());

            // Killing the coarse transition then removes the subnet and the remaining visual edge
            // along with it.
            net.Elements.OfType<CoarseTransition>().Single().Kill();
            Assert.Empty(net.Subnets);
            Assert.Empty(net.Elements.OfType<VisualEdge>());
        }

        [Fact]
        public void ACloneIsIndependentAndKeepsTheHierarchy()
        {
            PetriNet net = FileTests.SampleNet();
            // The clone's root net is a new object with the same GuID, so a change to the clone's
            // p1 must not reach the original, which keeps 2 tokens.
            PetriNet subnetClone = (PetriNet)net.Subnets[0].Clone();

            Assert.Equal(net.Subnets[0].Id, subnetClone.Id);
            Assert.NotSame(net, subnetClone.GetRootNet());
            Assert.Equal(net.GuID, subnetClone.GetRootNet().GuID);
            ((Place)subnetClone.GetRootNet().Elements[0]).InitialTokenCount = 9;
            Assert.Equal(2, ((Place)net.Elements[0]).InitialTokenCount);
            // The clone's reference place for p1 reports the 9 set on the cloned root place, so it
            // reads through to the cloned parent and not the original.
            Assert.Equal(9, subnetClone.Elements.OfType<ReferencePlace>().Single(r => r.ReferenceParent.Id == "p1").InitialTokenCount);
        }

        [Fact]
        public void IdentifiersAreUniqueInTheHierarchy()
        {
            PetriNet net = FileTests.SampleNet();
            // The place is added inside the subnet, yet a lookup from the root must find that same
            // object.
            Place added = net.Subnets[0].AddPlace(new Point(300, 300));
            Node found;
            net.GetNodeById(added.Id, out found);

            List<string> ids = net.AllElements().Select(e => e.Id).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
            Assert.Same(added, found);
        }

        [Fact]
        public void BendPointsAreEditedOnTheSectionUnderTheMouse()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            Place p = net.AddPlace(new Point(50, 50));
            Transition t = net.AddTransition(new Point(250, 50), TransitionOrientation.Vertical);
            // The edge runs (50,50) to (150,150) to (250,50), and (200,100) lies on the second
            // section.
            net.AddEdge(p, t, new List<Point> { new Point(150, 150) });
            Edge edge = (Edge)net.Elements[2];

            Point onSecondSection = new Point(200, 100);
            Assert.Same(edge, net.GetElement(onSecondSection));
            int index = edge.GetSegmentIndex(onSecondSection);
            edge.InsertEdgePoint(index, onSecondSection);
            Assert.Equal(new[] { new Point(150, 150), onSecondSection }, edge.Points);
            int found;
            Assert.True(edge.IsEdgePoint(new Point(201, 99), out found));
            // The move is an offset: (200,100) plus (10,0) gives (210,100), and deleting index 0
            // then drops (150,150).
            edge.MoveEdgePoint(found, new Point(10, 0));
            edge.DeleteEdgePoint(0);
            Assert.Equal(new[] { new Point(210, 100) }, edge.Points);
        }

        [Fact]
        public void NodesAreHitBeforeEdgesAndKeepOthersOff()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            Place p = net.AddPlace(new Point(50, 50));
            Transition t = net.AddTransition(new Point(150, 50), TransitionOrientation.Vertical);
            net.AddEdge(p, t, new List<Point>());

            // The place is centred at (50,50) and the edge runs along y = 50: (100,60) is 10 off
            // the edge and misses it, while (100,51) hits it.
            Assert.Same(p, net.GetElement(new Point(60, 50)));
            Assert.Null(net.GetElement(new Point(100, 60)));
            Assert.IsType<Edge>(net.GetElement(new Point(100, 51)));
            // GetElementArea reaches 25 below the place centre but not 30.
            Assert.Same(p, net.GetElementArea(new Point(50, 75)));
            Assert.Null(net.GetElementArea(new Point(50, 80)));
            // The place border lies 12 from its centre and the vertical transition's border lies 4
            // from its centre.
            Assert.Equal(new Point(62, 50), p.GetIntersection(new Point(150, 50)));
            Assert.Equal(new Point(146, 50), t.GetIntersection(new Point(50, 50)));
        }
    }
}
