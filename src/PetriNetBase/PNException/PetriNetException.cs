using System;
using System.Runtime.Serialization;

namespace PetriNetBase.PNException
{
    /// <summary>
    /// An error of the Petri net model, with a code and a message for the user.
    /// </summary>
    [Serializable]
    public class PetriNetException : Exception
    {
        private readonly int errorCode;
        private readonly string errorMessage;

        public PetriNetException(int errorCode, string errorMessage)
            : base(errorMessage)
        {
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
        }

        protected PetriNetException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            errorCode = info.GetInt32("errorCode");
            errorMessage = info.GetString("errorMessage");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("errorCode", errorCode);
            info.AddValue("errorMessage", errorMessage);
        }

        public int ErrorCode { get { return errorCode; } }

        public string ErrorMessage { get { return errorMessage; } }

        /// <summary>
        /// The technical details: exception type, message and stack trace.
        /// </summary>
        public string InternalErrorMessage { get { return ToString(); } }
    }

    /// <summary>
    /// A notice for the user rather than a failure.
    /// </summary>
    [Serializable]
    public class PNInfoException : PetriNetException
    {
        public PNInfoException(int errorCode, string errorMessage)
            : base(errorCode, errorMessage)
        {
        }

        protected PNInfoException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown by PetriNet.ResetNet when the net cannot start from its initial marking.
    /// </summary>
    [Serializable]
    public class PNResetException : PetriNetException
    {
        public const int ResetErrorCode = 2;

        public PNResetException(string errorMessage)
            : base(ResetErrorCode, errorMessage)
        {
        }

        protected PNResetException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
