/*
 * Yes, no or ask-the-user choice for an operation on orphan edges.
 */
namespace PetriTool
{
    public enum OrphanEdgesOperationExecute
    {
        Yes, No, Ask
    }
}
