/*
 * Picks the storage format for a net file, either binary or XML.
 */
namespace PetriTool
{
    public enum FileType { Binary, XML };
}
