namespace PetriNetBase
{
    /// <summary>
    /// What kinds of nodes a net hierarchy holds.
    /// </summary>
    public class NetType
    {
        public NetType(bool hasColouredNode)
        {
            HasColouredNode = hasColouredNode;
        }

        public bool HasColouredNode { get; private set; }
    }
}
