/*
 * Frames messages over a connected TCP stream and opens such connections.
 * RSConnectionClient.connect resolves the host and wraps the first socket that connects in an
 * RSConnection, which owns that TcpClient until close. sendMessage builds the header and body in
 * one buffer before writing. readMessage and readCommandMessage read the header first and then
 * exactly the body length it names, both through ReadFully.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using TaldeDor;

namespace RSWinConnection
{
    /// <summary>
    /// One TCP connection carrying RSMessages: a 16-byte header in network byte order
    /// (vendorID 2, versionNumber 2, messageFlag 1, reserved2 1, messageID 2, length 4, 4 reserved)
    /// followed by length bytes of body.
    /// </summary>
    public class RSConnection
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;

        public RSConnection(TcpClient client)
        {
            this.client = client;
            this.stream = client.GetStream();
        }

        public bool sendMessage(RSMessage msg)
        {
            // A null body sends a zero length and no body bytes; otherwise the header carries
            // getLength() and that many bytes are copied from the body.
            int length = msg.getBody() == null ? 0 : msg.getLength();
            byte[] packet = new byte[RSMessage.HEADER_LENGTH + length];
            PutInt16(packet, 0, (ushort)msg.getVendorID());
            PutInt16(packet, 2, (ushort)msg.getVersionNumber());
            packet[4] = msg.getMessageFlag();
            packet[5] = msg.getReserved2();
            PutInt16(packet, 6, msg.getMessageID());
            // The 32-bit length is stored as two big-endian halves. For example, 70000 =
            // 0x00011170 writes 00 01 at offset 8 and 11 70 at offset 10. Bytes 12 to 15 are never
            // written and stay zero.
            PutInt16(packet, 8, (ushort)(length >> 16));
            PutInt16(packet, 10, (ushort)length);
            if (length > 0) Array.Copy(msg.getBody(), 0, packet, RSMessage.HEADER_LENGTH, length);
            try
            {
                // The whole frame goes out in one Write followed by Flush; an IOException is
                // reported as false rather than thrown.
                stream.Write(packet, 0, packet.Length);
                stream.Flush();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>Fills msg with the next message; at the end of the stream its id is RSMessageDef.eMessage.NULL_MESSAGE.</summary>
        public void readMessage(RSMessage msg)
        {
            // The message is marked empty first, so each early return below leaves NULL_MESSAGE as
            // the end-of-stream signal.
            msg.setMessageID(RSMessageDef.eMessage.NULL_MESSAGE);
            msg.Clear();
            byte[] header = ReadFully(RSMessage.HEADER_LENGTH);
            if (header == null) return;
            // Bytes 8 to 11 are reassembled big-endian into a signed int, so a header with its top
            // bit set comes out negative and is rejected below.
            int length = (header[8] << 24) | (header[9] << 16) | (header[10] << 8) | header[11];
            if (length < 0) throw new IOException("Negative message length " + length);
            // A zero length yields an empty body without reading. A stream that ends partway
            // through the body returns with NULL_MESSAGE, and the partial body is dropped.
            byte[] body = ReadFully(length);
            if (body == null) return;
            msg.setVendorID((short)((header[0] << 8) | header[1]));
            msg.setVersionNumber((short)((header[2] << 8) | header[3]));
            msg.setMessageFlag(header[4]);
            msg.setReserved2(header[5]);
            msg.setMessageID((ushort)((header[6] << 8) | header[7]));
            msg.setBody(length, body);
        }

        public RSCommandMessage readCommandMessage()
        {
            var msg = new RSMessage();
            readMessage(msg);
            // End of stream is turned into an IOException that names the peer.
            if (msg.getMessageID() == RSMessageDef.eMessage.NULL_MESSAGE)
                throw new IOException("Connection closed by " + getHostName());
            return msg.toRSCommandMessage();
        }

        public string getHostName()
        {
            var peer = client.Client.RemoteEndPoint as IPEndPoint;
            // Returns an empty string when the remote end point is not an IPEndPoint.
            return peer == null ? "" : peer.Address.ToString();
        }

        public void close()
        {
            client.Close();
        }

        private static void PutInt16(byte[] b, int offset, ushort value)
        {
            b[offset] = (byte)(value >> 8);
            b[offset + 1] = (byte)value;
        }

        /// <summary>Reads count bytes, or returns null when the stream ends first.</summary>
        private byte[] ReadFully(int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                // Read may return fewer bytes than asked for, so the loop keeps reading until
                // count bytes have arrived. A return of 0 means the peer closed, and any bytes
                // already read are discarded.
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0) return null;
                done += n;
            }
            return buffer;
        }
    }

    public class RSConnectionClient
    {
        /// <summary>Connects to host:port ("localhost" is tried as 127.0.0.1 first); throws when no address answers.</summary>
        public RSConnection connect(string host, int port)
        {
            // For localhost, DNS is skipped and the IPv4 loopback is tried before the IPv6
            // loopback; other hosts are tried in the order DNS returns.
            IPAddress[] addresses = host == "localhost" ? new[] { IPAddress.Loopback, IPAddress.IPv6Loopback } : Dns.GetHostAddresses(host);
            SocketException last = null;
            foreach (IPAddress address in addresses)
            {
                // Each attempt uses a client of the address's own family, and a failed client is
                // closed before the next address is tried.
                var client = new TcpClient(address.AddressFamily);
                try
                {
                    client.Connect(address, port);
                    return new RSConnection(client);
                }
                catch (SocketException ex)
                {
                    client.Close();
                    last = ex;
                }
            }
            // Rethrows the last connect failure, or HostNotFound when the address list was empty.
            throw last ?? new SocketException((int)SocketError.HostNotFound);
        }
    }
}
