/*
 * Exception type carrying a message and optional inner exception; the protected constructor lets
 * standard serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace MsmsImportExport
{
    [Serializable]
    class MS2FileCreationException : Exception
    {
        public MS2FileCreationException()
        {
        }

        public MS2FileCreationException(string message)
            : base(message)
        {
        }

        public MS2FileCreationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected MS2FileCreationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
