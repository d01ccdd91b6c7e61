/*
 * Runs the token game either one step at a time or continuously.
 */
namespace PetriTool
{
  public enum TokenGameMode
  {
    StepByStep,
    Run
  }
}
