/*
 * Contract the plugin host exposes: menu hookup, command dispatch and the current Petri net.
 */
using System;
using PetriNetBase;

namespace PetriTool
{
    interface AppDescriptor
    {
        bool AddPluginMenuItem(String menutext, System.EventHandler method);

        bool InvokeCommand(Commands command);

        PetriNet CurrentPetriNet { get; }

    }
}
