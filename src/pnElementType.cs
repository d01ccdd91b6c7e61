/*
 * Kinds of net element that a hit or selection may refer to.
 */
namespace PetriTool
{
    public enum pnElementType
    {
        etNothing, etPlace, etTransition, etEdge, etEdgePoint, etCoarseTransition, etColouredPlace, etColouredTransition
    }
}
