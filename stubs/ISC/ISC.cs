// Stand-in fuer den ISC, der nicht Teil dieses Projekts ist: wartet auf 127.0.0.1 am Port
// args[0], gibt jedes Paket aus und beantwortet ISC_LOGIN|name mit ISC_LOGIN_OK|name.
using System.Net;
using System.Net.Sockets;
using System.Text;

TcpListener Listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
Listener.Start();
while (true)
{
    using Socket Server = Listener.AcceptSocket();
    Byte[] buffer = new Byte[1024];
    int rByte;
    try
    {
        while ((rByte = Server.Receive(buffer)) > 0)
        {
            string sPacket = Encoding.UTF8.GetString(buffer, 0, rByte);
            Console.WriteLine(sPacket);
            if (sPacket.StartsWith("ISC_LOGIN|"))
                Server.Send(Encoding.UTF8.GetBytes("ISC_LOGIN_OK|" + sPacket.Substring(10)));
        }
    }
    catch { }
}
