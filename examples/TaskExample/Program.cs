// Example: a client task keeps an RX_task's counters and acknowledges over an RSConnection to a listener.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using RSWinConnection;
using RSWinTask;
using RSWinUtil;
using RSWinXml;

class Program
{
    static void Main()
    {
        Properties props = PropertyFileHelper.Load("task.properties");
        var xml = new RSXmlHelper("task.xml");
        // The task_id property is put between the single quotes of the XPath predicate, so the
        // query picks the task element whose task_id attribute equals that value.
        string taskXml = xml.getSingleNode("task[@task_id='" + props.GetProperty("task_id") + "']").OuterXml;

        // Only the first task parsed out of that element is wrapped.
        var task = new RSWinClientTask(RX_task.fromXml2List(taskXml)[0]);
        // long.Parse throws FormatException unless the property value is an integer.
        task.addProcessedObjects(long.Parse(props.GetProperty("processed_objects")));
        task.addTransmitSize(long.Parse(props.GetProperty("transmit_size")));
        task.addNewSize(1024);
        Console.WriteLine("task {0} of dataset {1}: processed objects {2}, transmitted {3}, new size {4}, total size {5}, thruput {6}",
            task.getTaskID(), task.getDataSetID(), task.getProcessedObjects(), task.getTransmitSize(), task.getNewSize(), task.getTotalSize(),
            task.getTask().GetAttribute(RX_task.AttributeKey.task_expected_thruput.ToString()));
        // The task is serialized twice, and the count given is the UTF-8 byte count of the same
        // text, so it equals the array's length.
        Console.WriteLine("SHA1 of the task: " + new RSHashing().getSHA1(Encoding.UTF8.GetBytes(task.ToXml()), Encoding.UTF8.GetByteCount(task.ToXml())));

        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint before
        // connecting.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The accept is begun before connecting and is waited on through Result only after the ack
        // has been sent.
        var accepted = listener.AcceptTcpClientAsync();
        RSConnection conn = new RSConnectionClient().connect("localhost", ((IPEndPoint)listener.LocalEndpoint).Port);
        task.sendGenericAck(conn, 0);
        var server = new RSConnection(accepted.Result);
        var received = server.readCommandMessage();
        Console.WriteLine("listener received message {0}: {1}", received.getMessageID(), received.getMessage());
        server.close();
        conn.close();
        listener.Stop();
    }
}
