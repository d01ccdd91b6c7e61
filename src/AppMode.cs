/*
 * Separates editing a net from simulating it with the token game.
 */
namespace PetriTool
{
    public enum AppMode
    {
        DesignMode,
        TokenGameSimulationMode
    }
}
