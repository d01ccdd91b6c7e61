/*
 * Sets which element kinds a selection covers, from all of them down to none.
 */
namespace PetriTool
{
    public enum SelectionType
    {
        All, Transitions, Places, Edges, None
    }
}
