using System;

namespace PetriNetBase
{
    /// <summary>
    /// A node that stands for a part of the hierarchy rather than for a place or a transition of
    /// its own net. Pasting recreates such nodes instead of adding the copies.
    /// </summary>
    [Serializable]
    public abstract class VisualNode : Node
    {
        protected VisualNode(PetriNet containingNet)
            : base(containingNet)
        {
        }
    }
}
