// Starts the SQL Server stand-in (see SqlServerStandIn.cs): SqlServer.exe <seed.xml> <port>
using System;
using System.Threading;
using System.Xml.Linq;

namespace SqlServer
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServer.exe <seed.xml> <port>");
                return 2;
            }
            var server = new SqlServerStandIn(XElement.Load(args[0]));
            server.Start(int.Parse(args[1]));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
