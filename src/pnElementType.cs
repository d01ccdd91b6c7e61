namespace PetriTool
{
    public enum pnElementType
    {
        /// <summary>
        /// Kinds of net element; etNothing stands for no element.
        /// </summary>
        etNothing, etPlace, etTransition, etEdge, etEdgePoint, etCoarseTransition, etColouredPlace, etColouredTransition
    }
}
