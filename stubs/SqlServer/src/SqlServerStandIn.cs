// Stand-in for Microsoft SQL Server, which Debian cannot have, for RSWinAgent.exe -adusers: a TDS 7.4 endpoint on
// 127.0.0.1 (no encryption) that SqlClient logs in to with SQL authentication, holding the tables users and
// community_domain from a seed file (<sqlserver><login name password/><users .../><community_domain .../></sqlserver>)
// and answering the three statements the command sends, each computed from those tables:
//   select id, username from users where community_id = @community and (email is null or len(email) <= 0) and (attr&2) = 0 and charindex('\', username) > 0
//   select top 1 * from community_domain where community_id = @community
//   update users set email=@email, expire=<number>, notes=@notes where id=@id
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace SqlServer
{
    public class SqlServerStandIn
    {
        public readonly XElement State;
        private TcpListener listener;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public SqlServerStandIn(XElement seed)
        {
            State = seed;
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        int type;
                        byte[] message = Read(stream, out type);
                        if (message == null) return;
                        var reply = new MemoryStream();
                        lock (State)
                        {
                            // Any other packet type, such as an attention (cancel) request, only
                            // gets an error reply in this stub, where SQL Server would act on it.
                            if (type == 0x12) PreLogin(reply);
                            else if (type == 0x10) Login(message, reply);
                            else if (type == 0x03) Rpc(message, reply);
                            else if (type == 0x01) Execute(Encoding.Unicode.GetString(message, Headers(message), message.Length - Headers(message)), new Dictionary<string, string>(), reply, false);
                            else Error(reply, "Unsupported request " + type, false);
                        }
                        Write(stream, reply.ToArray());
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        // ---- packets: 8-byte header (type, status, length, spid, packet id, window), the last one of a message has status 1

        private static byte[] Read(Stream stream, out int type)
        {
            var message = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = ReadFully(stream, 8);
                if (header == null) return null;
                type = header[0];
                byte[] body = ReadFully(stream, ((header[2] << 8) | header[3]) - 8);
                message.Write(body, 0, body.Length);
                if ((header[1] & 1) == 1) return message.ToArray();
            }
        }

        private static byte[] ReadFully(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int done = 0; done < count;)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0) return null;
                done += n;
            }
            return buffer;
        }

        private static void Write(Stream stream, byte[] message)
        {
            int offset = 0, packet = 1;
            do
            {
                int size = Math.Min(4088, message.Length - offset);
                bool last = offset + size == message.Length;
                // Replies are cut into packets of at most 4096 bytes with header, whatever packet
                // size the client asked for at login. SQL Server would use the negotiated size.
                stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, (byte)packet++, 0 }, 0, 8);
                stream.Write(message, offset, size);
                offset += size;
            } while (offset < message.Length);
            stream.Flush();
        }

        // ---- login

        private static void PreLogin(MemoryStream reply)
        {
            // options: version (6 bytes), encryption (1: not supported), terminator
            byte[] options = { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF, 0x10, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02 };
            // The client's prelogin options are never read: every client gets this same reply,
            // whereas SQL Server answers according to what the client offers.
            reply.Write(options, 0, options.Length);
        }

        private void Login(byte[] login, MemoryStream reply)
        {
            string user = LoginString(login, 40, false), password = LoginString(login, 44, true), database = LoginString(login, 68, false);
            bool known = State.Elements("login").Any(l => (string)l.Attribute("name") == user && (string)l.Attribute("password") == password);
            if (!known)
            {
                Error(reply, "Login failed for user '" + user + "'.", false, 18456);
                return;
            }
            // The database named at login is accepted without any check and reported as changed
            // from master. SQL Server fails the login for a database that does not exist.
            EnvChange(reply, 1, database, "master");
            var collation = new MemoryStream();
            collation.WriteByte(7);
            collation.WriteByte(5);
            collation.Write(Collation, 0, 5);
            collation.WriteByte(0);
            Token(reply, 0xE3, collation.ToArray());
            var ack = new MemoryStream();
            ack.WriteByte(1);
            ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            BVarChar(ack, "SQL Server stand-in");
            ack.Write(new byte[] { 11, 0, 0, 0 }, 0, 4);
            Token(reply, 0xAD, ack.ToArray());
            Done(reply, 0xFD, 0);
        }

        private static string LoginString(byte[] login, int at, bool password)
        {
            int offset = login[at] | (login[at + 1] << 8), chars = login[at + 2] | (login[at + 3] << 8);
            byte[] text = new byte[chars * 2];
            Array.Copy(login, offset, text, 0, text.Length);
            if (password)
                for (int i = 0; i < text.Length; i++)
                {
                    int b = text[i] ^ 0xA5;
                    text[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
                }
            return Encoding.Unicode.GetString(text);
        }

        // ---- requests

        /// <summary>The length of the ALL_HEADERS block that starts a batch or RPC.</summary>
        private static int Headers(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        /// <summary>sp_executesql: the statement, the declarations, then the parameters by name.</summary>
        private void Rpc(byte[] message, MemoryStream reply)
        {
            int at = Headers(message);
            int nameLength = BitConverter.ToUInt16(message, at);
            // The procedure name or id is skipped unread, so any RPC is run as if it were
            // sp_executesql.
            at += nameLength == 0xFFFF ? 4 : 2 + nameLength * 2;
            at += 2;
            var values = new List<KeyValuePair<string, string>>();
            while (at < message.Length)
            {
                int chars = message[at++];
                string name = Encoding.Unicode.GetString(message, at, chars * 2);
                at += chars * 2 + 1;
                byte type = message[at++];
                // An int or any other type that SQL Server accepts throws IOException here. Serve
                // then closes the connection without sending a reply.
                if (type != 0xE7 && type != 0xEF) throw new IOException("Unsupported parameter type " + type);
                int max = BitConverter.ToUInt16(message, at);
                at += 2 + 5;
                string value;
                if (max == 0xFFFF)
                {
                    ulong total = BitConverter.ToUInt64(message, at);
                    at += 8;
                    var text = new MemoryStream();
                    while (total != ulong.MaxValue)
                    {
                        int chunk = BitConverter.ToInt32(message, at);
                        at += 4;
                        if (chunk == 0) break;
                        text.Write(message, at, chunk);
                        at += chunk;
                    }
                    value = total == ulong.MaxValue ? null : Encoding.Unicode.GetString(text.ToArray());
                }
                else
                {
                    int length = BitConverter.ToUInt16(message, at);
                    at += 2;
                    value = length == 0xFFFF ? null : Encoding.Unicode.GetString(message, at, length);
                    if (length != 0xFFFF) at += length;
                }
                values.Add(new KeyValuePair<string, string>(name, value));
            }
            // The second value, the parameter declarations, is dropped, so parameters are not
            // checked against it as SQL Server does.
            var parameters = values.Skip(2).ToDictionary(p => p.Key, p => p.Value);
            Execute(values[0].Value, parameters, reply, true);
        }

        private void Execute(string sql, Dictionary<string, string> parameters, MemoryStream reply, bool rpc)
        {
            string statement = Regex.Replace(sql.Trim(), @"\s+", " ").ToLowerInvariant();
            string community;
            parameters.TryGetValue("@community", out community);
            if (statement.StartsWith("select id, username from users where community_id = @community"))
            {
                // IsNullOrEmpty stands for len(email) <= 0, but an email of only spaces counts as
                // set here. In SQL Server, LEN ignores trailing spaces and gives 0 for such a
                // value.
                var rows = State.Elements("users").Where(u => (string)u.Attribute("community_id") == community && string.IsNullOrEmpty((string)u.Attribute("email"))
                    && (((int?)u.Attribute("attr") ?? 0) & 2) == 0 && ((string)u.Attribute("username") ?? "").Contains("\\"));
                Rows(reply, new[] { "id", "username" }, rows, rpc);
            }
            else if (statement.StartsWith("select top 1 * from community_domain where community_id = @community"))
            {
                Rows(reply, new[] { "community_id", "username", "pwd", "orgunit", "domain" },
                    State.Elements("community_domain").Where(d => (string)d.Attribute("community_id") == community).Take(1), rpc);
            }
            else
            {
                Match update = Regex.Match(statement, @"^update users set email=@email, expire=(-?\d+), notes=@notes where id=@id$");
                if (!update.Success || !parameters.ContainsKey("@notes") || parameters["@notes"] == null)
                {
                    // SQL Server reports a missing parameter with error 8178 and a fuller text.
                    // Here it goes out with the default number 50000.
                    Error(reply, update.Success ? "The parameterized query expects the parameter '@notes', which was not supplied." : "Statement not supported: " + sql, rpc);
                    return;
                }
                var users = State.Elements("users").Where(u => (string)u.Attribute("id") == parameters["@id"]).ToList();
                foreach (XElement user in users)
                {
                    user.SetAttributeValue("email", parameters["@email"]);
                    user.SetAttributeValue("expire", update.Groups[1].Value);
                    user.SetAttributeValue("notes", parameters["@notes"]);
                }
                Done(reply, rpc ? 0xFF : 0xFD, users.Count);
                if (rpc) Procedure(reply);
            }
        }

        // ---- replies

        private static void Rows(MemoryStream reply, string[] columns, IEnumerable<XElement> rows, bool rpc)
        {
            var meta = new MemoryStream();
            meta.WriteByte((byte)columns.Length);
            meta.WriteByte(0);
            foreach (string column in columns)
            {
                // Every column is described with the same fixed type bytes and its value is sent
                // as UTF-16 text, whereas SQL Server describes each column by its own type.
                meta.Write(new byte[] { 0, 0, 0, 0, 0x09, 0x00, 0xE7, 0x40, 0x1F }, 0, 9);
                meta.Write(Collation, 0, 5);
                BVarChar(meta, column);
            }
            reply.WriteByte(0x81);
            meta.WriteTo(reply);
            int count = 0;
            foreach (XElement row in rows)
            {
                reply.WriteByte(0xD1);
                foreach (string column in columns)
                {
                    string value = (string)row.Attribute(column);
                    byte[] text = value == null ? null : Encoding.Unicode.GetBytes(value);
                    reply.Write(BitConverter.GetBytes((ushort)(text == null ? 0xFFFF : text.Length)), 0, 2);
                    if (text != null) reply.Write(text, 0, text.Length);
                }
                count++;
            }
            Done(reply, rpc ? 0xFF : 0xFD, count);
            if (rpc) Procedure(reply);
        }

        private static void Procedure(MemoryStream reply)
        {
            reply.WriteByte(0x79);
            reply.Write(BitConverter.GetBytes(0), 0, 4);
            Done(reply, 0xFE, 0);
        }

        private static void Error(MemoryStream reply, string text, bool rpc, int number = 50000)
        {
            var error = new MemoryStream();
            error.Write(BitConverter.GetBytes(number), 0, 4);
            error.WriteByte(1);
            error.WriteByte(16);
            byte[] message = Encoding.Unicode.GetBytes(text);
            error.Write(BitConverter.GetBytes((ushort)text.Length), 0, 2);
            error.Write(message, 0, message.Length);
            BVarChar(error, "stand-in");
            BVarChar(error, "");
            error.Write(BitConverter.GetBytes(1), 0, 4);
            Token(reply, 0xAA, error.ToArray());
            Done(reply, rpc ? 0xFE : 0xFD, 0, 0x0002);
        }

        private static void EnvChange(MemoryStream reply, byte type, string value, string old)
        {
            var change = new MemoryStream();
            change.WriteByte(type);
            BVarChar(change, value ?? "");
            BVarChar(change, old);
            Token(reply, 0xE3, change.ToArray());
        }

        private static void Token(MemoryStream reply, byte token, byte[] data)
        {
            reply.WriteByte(token);
            reply.Write(BitConverter.GetBytes((ushort)data.Length), 0, 2);
            reply.Write(data, 0, data.Length);
        }

        private static void Done(MemoryStream reply, int token, long count, int status = 0)
        {
            reply.WriteByte((byte)token);
            reply.Write(BitConverter.GetBytes((ushort)(status | 0x0010)), 0, 2);
            reply.Write(BitConverter.GetBytes((ushort)0xE0), 0, 2);
            reply.Write(BitConverter.GetBytes(count), 0, 8);
        }

        private static void BVarChar(MemoryStream stream, string text)
        {
            stream.WriteByte((byte)text.Length);
            byte[] bytes = Encoding.Unicode.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
