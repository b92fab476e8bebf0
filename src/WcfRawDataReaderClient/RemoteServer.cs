/*
 * Starts a service executable with a new GUID as its first argument, then connects over a named
 * pipe whose address ends in that GUID and opens the given file with the given parameters. It
 * tries once a second until the endpoint answers. It returns the connected client. It returns null
 * if the process can't start or never answers, and in that case it kills the process if it is
 * still running.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;

namespace WcfRawDataReaderClient {
    internal static class RemoteServer {
        public static RemoteSideReaderClient Start( string fileName, byte[] parameters, string servicePath, string additionalCommandLineArguments ) {
            StringBuilder args = new StringBuilder();

            Guid pipeID = Guid.NewGuid();
            string pipeIdString = pipeID.ToString();
            args.Append( pipeIdString );
            // A null value throws here, and an empty string adds nothing after the GUID.
            if( additionalCommandLineArguments.Length > 0 ) {
                args.Append( " " );
                args.Append( additionalCommandLineArguments );
            }

            Process process;
            try {
                process = Process.Start( servicePath, args.ToString() );
            } catch( Win32Exception ) {
                // A Win32Exception from the launch, such as a missing executable, becomes a null
                // result instead of an exception.
                return null;
            }

            RemoteSideReaderClient wcfInstance = null;
            // Has no security, no timeouts and maximum size quotas, so messages and arrays of any
            // size can pass.
            NetNamedPipeBinding binding = new NetNamedPipeBinding( NetNamedPipeSecurityMode.None ) {
                SendTimeout = TimeSpan.MaxValue,
                ReceiveTimeout = TimeSpan.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,

                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                ReaderQuotas = {
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxStringContentLength = int.MaxValue
                }
            };

            // Uses the same GUID that was passed to the process, so the client reaches that one
            // instance.
            EndpointAddress endpointAddress = new EndpointAddress(
                    new Uri( string.Format( "net.pipe://localhost/wcfRawDataReaderService/{0}", pipeIdString ) ) );

            int numberOfRetries = 0;
            // The counter is compared before it increments, which allows at most 200 attempts,
            // each after a one-second sleep.
            while( wcfInstance == null && numberOfRetries++ < 200 ) {
                try {
                    Thread.Sleep( TimeSpan.FromSeconds( 1 ) );

                    wcfInstance = new RemoteSideReaderClient(
                        binding,
                        endpointAddress );

                    foreach( OperationDescription operationDescription in wcfInstance.ChannelFactory.Endpoint.Contract.Operations ) {
                        DataContractSerializerOperationBehavior dataContractSerializerOperationBehavior =
                            operationDescription.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
                        if( dataContractSerializerOperationBehavior != null )
                            dataContractSerializerOperationBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }

                    wcfInstance.Open( fileName, parameters );
                } catch( EndpointNotFoundException ) {
                    wcfInstance = null;
                } catch( FaultException e ) {
                    // The service answered but Open faulted, so this is rethrown at once and ends
                    // the retries.
                    throw new InvalidOperationException( e.Message, e );
                }
            }

            // The process is killed only when no connection was made; after a success the service
            // keeps running once the handle is disposed.
            if( wcfInstance == null && !process.HasExited ) {
                process.Kill();
            }
            process.Dispose();
            return wcfInstance;
        }
    }
}
