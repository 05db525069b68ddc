// Stand-in for the Skype desktop client and its COM library SKYPE4COMLib, which need Windows, COM
// and a running client. It holds only what the connector uses; the Report methods play the client.
using System;

namespace SKYPE4COMLib
{
    /// <summary>
    /// The client's attachment states.
    /// </summary>
    public enum TAttachmentStatus
    {
        apiAttachSuccess,
        apiAttachNotAvailable,
        apiAttachAvailable
    }

    /// <summary>
    /// The client's connection states.
    /// </summary>
    public enum TConnectionStatus
    {
        conUnknown,
        conOffline,
        conConnecting,
        conPausing,
        conOnline
    }

    /// <summary>
    /// The states of a call.
    /// </summary>
    public enum TCallStatus
    {
        clsRinging,
        clsInProgress,
        clsFinished
    }

    /// <summary>
    /// Raised when the attachment status changes.
    /// </summary>
    public delegate void AttachmentStatusEventHandler(TAttachmentStatus Status);

    /// <summary>
    /// Raised when the connection status changes.
    /// </summary>
    public delegate void ConnectionStatusEventHandler(TConnectionStatus Status);

    /// <summary>
    /// Raised when a call changes status.
    /// </summary>
    public delegate void CallStatusEventHandler(Call pCall, TCallStatus Status);

    /// <summary>
    /// A call of the client.
    /// </summary>
    public class Call
    {
        /// <summary>
        /// The call's current status.
        /// </summary>
        public TCallStatus Status;
    }

    /// <summary>
    /// Turns statuses into text.
    /// </summary>
    public class Conversion
    {
        /// <summary>
        /// Gives the attachment status's name.
        /// </summary>
        public string AttachmentStatusToText(TAttachmentStatus Status)
        {
            return Status.ToString();
        }

        /// <summary>
        /// Gives the connection status's name.
        /// </summary>
        public string ConnectionStatusToText(TConnectionStatus Status)
        {
            return Status.ToString();
        }

        /// <summary>
        /// Gives the call status's name.
        /// </summary>
        public string CallStatusToText(TCallStatus Status)
        {
            return Status.ToString();
        }
    }

    /// <summary>
    /// The client as its COM library shows it.
    /// </summary>
    public class Skype
    {
        /// <summary>
        /// Turns statuses into text.
        /// </summary>
        public Conversion Convert = new Conversion();

        /// <summary>
        /// Whether a client is running; Attach fails when it is not.
        /// </summary>
        public bool Running = true;

        /// <summary>
        /// Raised when the attachment status changes.
        /// </summary>
        public event AttachmentStatusEventHandler AttachmentStatus;

        /// <summary>
        /// Raised when the connection status changes.
        /// </summary>
        public event ConnectionStatusEventHandler ConnectionStatus;

        /// <summary>
        /// Raised when a call changes status.
        /// </summary>
        public event CallStatusEventHandler CallStatus;

        /// <summary>
        /// Attaches to the running client.
        /// </summary>
        public void Attach(int Protocol, bool Wait)
        {
            if (!Running)
            {
                throw new InvalidOperationException("No client is running.");
            }
        }

        /// <summary>
        /// Plays the client: reports a new attachment status.
        /// </summary>
        public void ReportAttachment(TAttachmentStatus Status)
        {
            if (AttachmentStatus != null)
            {
                AttachmentStatus(Status);
            }
        }

        /// <summary>
        /// Plays the client: reports a new connection status.
        /// </summary>
        public void ReportConnection(TConnectionStatus Status)
        {
            if (ConnectionStatus != null)
            {
                ConnectionStatus(Status);
            }
        }

        /// <summary>
        /// Plays the client: sets the call's status and reports it.
        /// </summary>
        public void ReportCall(Call pCall, TCallStatus Status)
        {
            pCall.Status = Status;
            if (CallStatus != null)
            {
                CallStatus(pCall, Status);
            }
        }
    }
}
