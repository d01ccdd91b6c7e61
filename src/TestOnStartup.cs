/*
 * Test has an empty body, so calling it has no effect.
 */
namespace PetriTool
{
    internal static class TestOnStartup
    {
        internal static void Test()
        {
        }
    }
}
