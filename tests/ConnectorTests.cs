/*
 * Checks how a ConnectorClass turns the reports of its Skype object into its own events and log
 * entries. The Report methods of o_Skype play the client. Every connector event is appended to one
 * list, so each test can compare the exact order of what was heard. Each test's log is a fresh
 * temp file whose path sits in the shared settings, and Dispose deletes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using nsSkypeConnector;
using SkypeSoho.Properties;
using SKYPE4COMLib;
using Xunit;

namespace SkypeConnector.Tests
{
    public class ConnectorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the connector and the list start fresh
        /// every time. This initializer runs before the constructor body sets LogPath.
        /// </summary>
        private readonly ConnectorClass connector = new ConnectorClass();
        private readonly List<object> heard = new List<object>();

        public ConnectorTests()
        {
            // GetTempFileName creates an empty file, so each test reads back only its own entries.
            Settings.Default.LogPath = Path.GetTempFileName();
            connector.Connector_AttachStatus += status => heard.Add(status);
            connector.Connector_ChangeStatus += status => heard.Add(status);
            connector.Connector_CallStatus += call => heard.Add(call);
        }

        public void Dispose()
        {
            File.Delete(Settings.Default.LogPath);
        }

        [Fact]
        public void AttachSetsAttachedOnlyOnTheFirstSuccess()
        {
            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachAvailable);
            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachSuccess);

            Assert.Equal(new object[] { TAttachmentStatus.apiAttachAvailable, TAttachmentStatus.apiAttachSuccess }, heard);
            Assert.True(connector.Attached);
            string log = File.ReadAllText(Settings.Default.LogPath);
            // The two logged entries end in 1 and 2, one for each of the two reports.
            Assert.Contains("Connected o_Skype to skype 1", log);
            Assert.Contains("Connected o_Skype to skype 2", log);

            // A second round of NotAvailable, Available and Success must leave Attached false, so
            // only the first success sets it.
            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachNotAvailable);
            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachAvailable);
            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachSuccess);
            Assert.False(connector.Attached);
        }

        [Fact]
        public void FailedAttachIsLoggedAndThrownToTheClient()
        {
            // With Running false, the Skype object's Attach throws InvalidOperationException. The
            // test expects the connector to log the failure and let the exception reach whoever
            // called ReportAttachment.
            connector.o_Skype.Running = false;

            Assert.Throws<InvalidOperationException>(() => connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachAvailable));
            Assert.Contains("Failed to connect o_Skype to skype", File.ReadAllText(Settings.Default.LogPath));
        }

        [Fact]
        public void EachConnectionStateReachesListeners()
        {
            connector.o_Skype.ReportConnection(TConnectionStatus.conUnknown);
            connector.o_Skype.ReportConnection(TConnectionStatus.conOffline);
            connector.o_Skype.ReportConnection(TConnectionStatus.conConnecting);
            connector.o_Skype.ReportConnection(TConnectionStatus.conPausing);
            connector.o_Skype.ReportConnection(TConnectionStatus.conOnline);

            // Two states change their names: conPausing arrives as Paused and conOnline as
            // Connected. The rest keep theirs.
            Assert.Equal(new object[]
            {
                Connector_ConnectionStatus.Unknown, Connector_ConnectionStatus.Offline, Connector_ConnectionStatus.Connecting,
                Connector_ConnectionStatus.Paused, Connector_ConnectionStatus.Connected
            }, heard);
        }

        [Fact]
        public void CallReachesListenersWithItsNewStatus()
        {
            Call call = new Call();

            connector.o_Skype.ReportCall(call, TCallStatus.clsFinished);

            // Assert.Single fails unless exactly one event was heard. It returns that event, so
            // Assert.Same can check it is the very call object that was passed in.
            Assert.Same(call, Assert.Single(heard));
            Assert.Equal(TCallStatus.clsFinished, call.Status);
        }

        [Fact]
        public void DisposedConnectorHearsNothing()
        {
            // After Dispose, none of the three kinds of report may reach a listener.
            connector.Dispose();

            connector.o_Skype.ReportAttachment(TAttachmentStatus.apiAttachAvailable);
            connector.o_Skype.ReportConnection(TConnectionStatus.conOnline);
            connector.o_Skype.ReportCall(new Call(), TCallStatus.clsRinging);

            Assert.Empty(heard);
        }
    }
}
