/*
 * Sets whether the designer's background grid is drawn as lines or dots.
 */
namespace PetriTool
{
    public enum DesignerGridStyle
    {
        Lines,
        Dots
    }
}
