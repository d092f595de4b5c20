// Starts the data agent stand-in (see DataAgentStandIn.cs):
//   DataAgent.exe <seed.xml> <dataagent.properties | port>
// It listens on 127.0.0.1 at the port= of the console's dataagent.properties (or the port given) until it is stopped.
using System;
using System.Threading;
using System.Xml.Linq;
using RSWinUtil;

namespace DataAgent
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: DataAgent.exe <seed.xml> <dataagent.properties | port>");
                return 2;
            }
            int port;
            if (!int.TryParse(args[1], out port))
                port = int.Parse(PropertyFileHelper.Load(args[1]).GetProperty("port"));
            var agent = new DataAgentStandIn(XElement.Load(args[0]));
            agent.Start(port);
            Console.WriteLine("data agent stand-in listening on 127.0.0.1:" + agent.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
