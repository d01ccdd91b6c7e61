/*
 * Plugins implement Initialize and receive the host's descriptor to register with.
 */
namespace PetriTool
{
    public interface IPDNPlugin
    {

        void Initialize(PDNAppDescriptor appDescriptor);
    }
}
