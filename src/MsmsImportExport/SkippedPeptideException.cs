/*
 * Exception type with the usual constructor set, including the protected serialization constructor
 * that lets a [Serializable] exception be rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace MsmsImportExport
{
    [Serializable]
    class SkippedPeptideException : Exception
    {
        public SkippedPeptideException()
            : base()
        {
        }

        public SkippedPeptideException(string message)
            : base(message)
        {
        }

        public SkippedPeptideException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected SkippedPeptideException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }
}
