/*
 * Identifiers for application commands, which InvokeCommand on the application descriptor accepts
 * so a plugin can trigger menu actions by value.
 */
namespace PetriTool
{
    public enum Commands
    {
        /// <summary>
        /// File operations come first, followed by editing, view toggles, layout, modes and insert
        /// tools. Member order sets each integer value, so inserting a member shifts every later
        /// one.
        /// </summary>
        cmd_new,
        cmd_close,
        cmd_exit,
        cmd_save,
        cmd_saveas,
        cmd_savesvg,
        cmd_savebitmap,
        cmd_open,
        cmd_cut,
        cmd_copy,
        cmd_paste,
        cmd_delete,
        cmd_undo,
        cmd_redo,
        cmd_selectall,
        cmd_about,
        cmd_sendfeedback,
        cmd_toggleviewtoolbar,
        cmd_toggleviewselectiontoolbar,
        cmd_toggleviewstatusbar,
        cmd_toggleviewtoolbox,
        cmd_toggleviewpropertypane,
        cmd_toggleviewtokengamepane,
        cmd_toggleviewoverview,
        cmd_designareasize,
        cmd_growwidth,
        cmd_growheight,
        cmd_fittonet,
        cmd_tilehorizontally,
        cmd_tilevertically,
        cmd_tilecascade,
        cmd_showoptions,
        cmd_toggledesignmode,
        cmd_toggletokengamemode,
        cmd_showcolouredtokensform,
        cmd_showcpnvariables,
        cmd_showcpntokentypes,
        cmd_insertplacemode,
        cmd_inserttransitionmode,
        cmd_insertedgemode,
        cmd_inserttokenmode,
        cmd_insertdefaultcursor
    }
}
