/*
 * Subclasses InvalidOperationException with the usual four constructors, so code that catches
 * InvalidOperationException also catches it.
 */
using System;
using System.Runtime.Serialization;

namespace WcfRawDataReaderClient {
    internal class RemoteServerFaileToStartException : InvalidOperationException {
        public RemoteServerFaileToStartException () {
        }

        public RemoteServerFaileToStartException ( string message ) : base ( message ) {
        }

        public RemoteServerFaileToStartException (string message, Exception inner )
            : base ( message, inner ) {
        }

        /// <summary>
        /// Used when deserializing.
        /// </summary>
        protected RemoteServerFaileToStartException ( SerializationInfo info, StreamingContext context ) : base ( info, context ) {
        }
    }
}
