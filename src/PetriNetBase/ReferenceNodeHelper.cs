using System.Collections.Generic;

namespace PetriNetBase
{
    /// <summary>
    /// For the selected node, the nodes of the neighbouring nets (parent and subnets) that no
    /// reference stands for yet, keyed by net. FormChild refills it on every selection change.
    /// </summary>
    public static class ReferenceNodeHelper
    {
        private static readonly Dictionary<PetriNet, List<Node>> referenceNodes = new Dictionary<PetriNet, List<Node>>();

        public static Dictionary<PetriNet, List<Node>> ReferenceNodes
        {
            get { return referenceNodes; }
        }
    }
}
