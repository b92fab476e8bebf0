using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using nonlinear.wcfrawdatareaderservice;

[DebuggerStepThroughAttribute]
[GeneratedCodeAttribute ( "System.ServiceModel", "3.0.0.0" )]
internal class RemoteSideReaderClient : ClientBase<IRemoteSideReader>, IRemoteSideReader {
    public RemoteSideReaderClient () {
    }

    public RemoteSideReaderClient ( string endpointConfigurationName )
        :
            base ( endpointConfigurationName ) {
    }

    public RemoteSideReaderClient ( string endpointConfigurationName, string remoteAddress )
        :
            base ( endpointConfigurationName, remoteAddress ) {
    }

    public RemoteSideReaderClient ( string endpointConfigurationName, EndpointAddress remoteAddress )
        :
            base ( endpointConfigurationName, remoteAddress ) {
    }

    public RemoteSideReaderClient ( Binding binding, EndpointAddress remoteAddress )
        :
            base ( binding, remoteAddress ) {
    }

    public void Open ( string fileName, byte[] parameters ) {
        ( (IContextChannel)Channel ).OperationTimeout = TimeSpan.MaxValue;
        Channel.Open ( fileName, parameters );
    }

    public bool MoveNext () {
        return base.Channel.MoveNext ();
    }

    public RemoteSideScanData Current () {
        return base.Channel.Current ();
    }

    public RemoteSideProcessedMSScan PostProcessMS ( float[] masses, float[] intensities, float[] lowerAreas, float[] higherAreas, TimeSpan retentionTime ) {
        return base.Channel.PostProcessMS ( masses, intensities, lowerAreas, higherAreas, retentionTime );
    }

    public RemoteSideProcessedMsmsScan PostProcessMsms ( double[] masses, double[] intensities, TimeSpan retentionTime, int scanNumber, double precursorMZ ) {
        return base.Channel.PostProcessMsms ( masses, intensities, retentionTime, scanNumber, precursorMZ );
    }

    public FilePreviewProxy PreviewFile ( string fileName ) {
        return base.Channel.PreviewFile ( fileName );
    }

    public string GetConversionDetails () {
        return base.Channel.GetConversionDetails ();
    }
}
