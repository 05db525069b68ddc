using System;
using System.Windows.Forms;
using nsLogger;
using SkypeSoho.Properties;
using SKYPE4COMLib;

namespace nsSkypeConnector
{
    /// <summary>
    /// Delegate used for letting all receivers know that connection status has changed.
    /// </summary>
    /// <param name="Status">The new connection status for Skype.</param>
    public delegate void Connector_ChangeStatusEventHandler(Connector_ConnectionStatus Status);

    /// <summary>
    /// Delegate used for letting all receivers know that a call has changed status.
    /// </summary>
    /// <param name="call">The call that has changed status.</param>
    public delegate void Connector_CallStatusEventHandler(Call call);

    /// <summary>
    /// Delegate used for letting all receivers know that the skype client has been attached or dettached.
    /// </summary>
    /// <param name="status">The new status of the attachment.</param>
    public delegate void Connector_AttachStatusEventHandler(TAttachmentStatus status);

    /// <summary>
    /// Enum for alle the possible states skype can be in.
    /// </summary>
    public enum Connector_ConnectionStatus
    {
        Connected,
        Offline,
        NoConnection,
        Unknown,
        Paused,
        Connecting
    };

    /// <summary>
    /// Class that representes a connection to skype.
    /// </summary>
    public class ConnectorClass
    {
        public Skype o_Skype;
        private const int protocol = 9;
        public bool Attached;
        public bool WasAttached;

        public event Connector_ChangeStatusEventHandler Connector_ChangeStatus;

        public event Connector_CallStatusEventHandler Connector_CallStatus;

        public event Connector_AttachStatusEventHandler Connector_AttachStatus;

        /// <summary>
        /// Creates the connection to Skype and listens to its attachment, connection and call events.
        /// </summary>
        public ConnectorClass()
        {
            o_Skype = new Skype();
            o_Skype.AttachmentStatus += AttachmentStatusChange;
            o_Skype.ConnectionStatus += ConnectionStatusChange;
            o_Skype.CallStatus += CallStatusChange;
        }

        /// <summary>
        /// Called when Skype has changes the attachment status
        /// </summary>
        /// <param name="status">The TAttachmentStatus of the new state.</param>
        private void AttachmentStatusChange(TAttachmentStatus status)
        {
            // Every status change is logged before it is handled, so the log shows the sequence
            // even when the attach below throws.
            Logging.WriteToLog(Settings.Default.LogPath, "AttachmentStatusToText  " + o_Skype.Convert.AttachmentStatusToText(status));

            // Attached is true only for the one success event that is the first attach; every
            // other event clears it, so listeners read it as a one-time signal.
            Attached = false;
            if (status == TAttachmentStatus.apiAttachAvailable)
            {               
                try
                {
                    Application.DoEvents();
                    // The client reports itself available but not yet attached, so an attach is
                    // requested here. A failure is logged and rethrown to the event source.
                    o_Skype.Attach(protocol, true);
                    Logging.WriteToLog(Settings.Default.LogPath, "Connected o_Skype to skype 1");
                  
                }
                catch (Exception E)
                {
                    Logging.WriteToLog(Settings.Default.LogPath,
                                               "Failed to connect o_Skype to skype " + E.Source + " " + E.Message);
                    throw;
                }
            }
            else if (status == TAttachmentStatus.apiAttachSuccess)
            {
                try
                {
                    Application.DoEvents();
                    // Attach is called again even on success. A failure is logged and rethrown, so
                    // the AttachStatus event below is skipped.
                    o_Skype.Attach(protocol, false);
                    Logging.WriteToLog(Settings.Default.LogPath, "Connected o_Skype to skype 2");
                }
                catch (Exception E)
                {
                    Logging.WriteToLog(Settings.Default.LogPath,
                                              "Failed to connect o_Skype to skype " + E.Source + " " + E.Message);
                    throw;
                }

                // WasAttached is never cleared here, so only the first success after the object is
                // created sets Attached.
                if (!WasAttached)
                {
                    Attached = true;
                    WasAttached = true;
                }
            }
            // Raised without a null check, so at least one listener must be subscribed before any
            // attachment event arrives, or this throws.
            Connector_AttachStatus(status);
        }

        /// <summary>
        /// Called when the connectionstatus in skype changes.
        /// </summary>
        /// <param name="status">The TConnectionStatus of the new state</param>
        private void ConnectionStatusChange(TConnectionStatus status)
        {
            Logging.WriteToLog(Settings.Default.LogPath, "ConnectionStatusToText  " + o_Skype.Convert.ConnectionStatusToText(status));
            // Maps each client connection state onto the connector's own enum; any state not
            // listed falls back to Unknown. No handled case maps to NoConnection.
            switch (status)
            {
                case TConnectionStatus.conUnknown:
                    // As with the attach event, at least one listener must be subscribed or the
                    // call throws.
                    Connector_ChangeStatus(Connector_ConnectionStatus.Unknown);
                    break;
                case TConnectionStatus.conOffline:
                    Connector_ChangeStatus(Connector_ConnectionStatus.Offline);
                    break;
                case TConnectionStatus.conConnecting:
                    Connector_ChangeStatus(Connector_ConnectionStatus.Connecting);
                    break;
                case TConnectionStatus.conPausing:
                    Connector_ChangeStatus(Connector_ConnectionStatus.Paused);
                    break;
                case TConnectionStatus.conOnline:
                    Connector_ChangeStatus(Connector_ConnectionStatus.Connected);
                    break;
                default:
                    Connector_ChangeStatus(Connector_ConnectionStatus.Unknown);
                    break;
            }
        }

        private void CallStatusChange(Call call, TCallStatus status)
        {
            Logging.WriteToLog(Settings.Default.LogPath, "CallStatusToText  " + o_Skype.Convert.CallStatusToText(status));
            // Listeners get only the call object; they read its status from the call, since the
            // status argument here is only logged.
            Connector_CallStatus(call);
        }

        /// <summary>
        /// Stops listening to Skype's events.
        /// </summary>
        public virtual void Dispose()
        {
            o_Skype.AttachmentStatus -= AttachmentStatusChange;
            o_Skype.ConnectionStatus -= ConnectionStatusChange;
            o_Skype.CallStatus -= CallStatusChange;
        }

    }
}
