/*
 * Designer drawing and interaction states, ranging from selecting to placing coloured elements.
 */
namespace PetriTool
{
    public enum pnDrawState
    {
        dsSelect, dsPlace, dsTransition, dsEdge, dsEdgeDrawing, dsToken, dsMove, dsSelectionRectangle, dsCoarseTransition, dsColouredPlace, dsColouredTransition
    }
}
