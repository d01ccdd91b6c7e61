/*
 * Adapts any Exception for the error dialog, using code -1 and the exception's message.
 */
using System;
using PetriNetBase.PNException;

namespace PetriTool.InfoMessage
{
    public class ExceptionWrapper : PetriNetException
    {
        public ExceptionWrapper(Exception ex)
            : base(-1, ex.Message)
        {

        }
    }
}
