namespace PetriNetBase
{
    /// <summary>
    /// Direction of a transition's bar. FormSettings lists the names and the settings store the
    /// index, so the order is part of the saved settings.
    /// </summary>
    public enum TransitionOrientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Side of a node where its name is drawn. PNML files store the names.
    /// </summary>
    public enum Directions
    {
        North,
        East,
        South,
        West
    }
}
