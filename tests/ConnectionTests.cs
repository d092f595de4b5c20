/*
 * Checks RSConnection over a real loopback TCP socket. RSConnectionClient connects to a listener,
 * and the socket the listener accepts is wrapped as the server side. One test sends a command
 * message and a 70000-byte data message and reads both back in order, then checks what the server
 * reads after the client closes. The other checks that connecting to a port with no listener
 * raises a SocketException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using RSWinConnection;
using TaldeDor;
using Xunit;

namespace DraneVel.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void CommandAndDataMessagesArriveWholeOverLoopback()
        {
            // Port 0 lets the OS choose a free port, and the real port is read back from
            // LocalEndpoint after Start.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The accept is begun before connecting, and accept.Result then blocks until the
                // client's connection has arrived.
                var accept = listener.AcceptTcpClientAsync();
                RSConnection client = new RSConnectionClient().connect("localhost", port);
                var server = new RSConnection(accept.Result);

                Assert.True(client.sendMessage(new RSCommandMessage((ushort)RSCommand.rs_cmd_dataagent_getProperty, "<dataagent dataagent_id=\"1\"/>")));
                // A seeded Random gives the same 70000 bytes on every run, so a failure can be
                // repeated.
                byte[] data = new byte[70000];
                new Random(1).NextBytes(data);
                Assert.True(client.sendMessage(new RSDataMessage(RSMessageDef.eMessage.REQUEST_V_AGENT_LICENSE_APPLY, data)));

                RSCommandMessage cmd = server.readCommandMessage();
                Assert.Equal(310, cmd.getMessageID());
                Assert.Equal(1, cmd.getVersionNumber());
                Assert.Equal(58, cmd.getLength());
                Assert.Equal("<dataagent dataagent_id=\"1\"/>", cmd.getMessage());

                var msg = new RSMessage();
                server.readMessage(msg);
                Assert.Equal(20007, msg.getMessageID());
                Assert.Equal(data, msg.getBody());

                // After the client closes, readMessage leaves NULL_MESSAGE as the message ID,
                // while readCommandMessage throws IOException.
                client.close();
                var end = new RSCommandMessage(1, "<ack/>");
                server.readMessage(end);
                Assert.Equal(RSMessageDef.eMessage.NULL_MESSAGE, end.getMessageID());
                Assert.Throws<System.IO.IOException>(() => server.readCommandMessage());
                server.close();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ConnectingToAClosedPortThrows()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The port is freed by stopping the listener, so nothing listens there when connect is
            // tried.
            listener.Stop();
            Assert.ThrowsAny<SocketException>(() => new RSConnectionClient().connect("127.0.0.1", port));
        }
    }
}
