/*
 * Runs a scripted client session through a ConnectorClass. It creates the log and stores its path
 * in the shared settings, then subscribes console printers to the connector's attach, connection
 * and call events. Next it drives the connector's Skype object through attaching, coming online
 * and a call that rings and then finishes. Finally it prints where the log was written.
 */
using System;
using nsLogger;
using nsSkypeConnector;
using SkypeSoho.Properties;
using SKYPE4COMLib;

namespace Example
{
    /// <summary>
    /// Drives a ConnectorClass, playing the client through the SKYPE4COMLib stand-in.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Settings.Default.LogPath = Logging.GenerateLog();

            ConnectorClass connector = new ConnectorClass();
            connector.Connector_AttachStatus += status => Console.WriteLine("Attach: " + status + ", Attached " + connector.Attached);
            connector.Connector_ChangeStatus += status => Console.WriteLine("Connection: " + status);
            connector.Connector_CallStatus += changed => Console.WriteLine("Call: " + changed.Status);

            // Available and then Success is the sequence after which the connector tests expect
            // Attached to be true.
            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachAvailable);
            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachSuccess);
            connector.o_Skype.ReportConnection(TConnectionStatus.conConnecting);
            connector.o_Skype.ReportConnection(TConnectionStatus.conOnline);
            Call call = new Call();
            // ReportCall sets the call's Status before raising the event, so the handler's
            // changed.Status already shows the new state.
            connector.o_Skype.ReportCall(call, TCallStatus.clsRinging);
            connector.o_Skype.ReportCall(call, TCallStatus.clsFinished);

            Console.WriteLine("Log: " + Settings.Default.LogPath);
        }
    }
}
