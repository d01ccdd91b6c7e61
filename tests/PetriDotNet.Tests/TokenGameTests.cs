using System.Drawing;
using PetriNetBase;
using Xunit;

namespace PetriDotNet.Tests
{
    public class TokenGameTests
    {
        [Fact]
        public void FiringMovesTheWeightOfTokens()
        {
            PetriNet net = new PetriNet("n1", "Net1");
            Place input = net.AddPlace(new Point(50, 50));
            Place output = net.AddPlace(new Point(150, 50));
            Transition t = net.AddTransition(new Point(100, 50), TransitionOrientation.Vertical);
            net.AddEdge(input, t, new System.Collections.Generic.List<Point>());
            net.AddEdge(t, output, new System.Collections.Generic.List<Point>());
            input.InitialTokenCount = 1;
            net.ResetNet();

            Assert.Equal(new[] { t }, net.GetEnabledTransitions());
            Assert.True(net.FireTransition(t, false));
            Assert.Equal(0, input.TokenCount);
            Assert.Equal(1, output.TokenCount);
            Assert.Empty(net.GetEnabledTransitions());
        }
    }
}
