/*
 * Sets how toolbox buttons behave on resize, either centered or extended.
 */
namespace PetriTool
{
    public enum ToolboxButtonsResizeStyle
    {
        Center,
        Extend
    }
}
