/*
 * Connects to the ISC server over TCP using the IP and port in cMain.Config, and on success starts
 * a background thread for that connection. The thread sends a login packet first, then loops
 * receiving up to 1024 bytes at a time and passing each chunk to a cISCPacketHandler. ISCSend
 * writes to the same socket that the receive thread reads from.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LoginServer
{
    class cISC
    {
        /// <summary>
        /// One IPv4 TCP socket per instance, shared by the receive thread and ISCSend.
        /// </summary>
        Socket ISCSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        cISCPacketHandler pHandler = new cISCPacketHandler();

        /// <summary>
        /// Verbindung mit dem Server Aufbauen
        /// </summary>
        public void connectISC()
        {
            try
            {
                // IPAddress.Parse throws on a malformed address, so a bad config value ends up in
                // the catch below just like a refused connection.
                ISCSocket.Connect(new IPEndPoint(IPAddress.Parse(cMain.Config.ISC_CFG_IP), cMain.Config.ISC_CFG_PORT));
            }
            catch
            {
                new cLog(C.MSG_ERROR, "Error Connecting to ISC Server");
                // Waits for console input so the error stays visible, then returns without
                // starting a receive thread.
                Console.Read();
                return;
            }

            if (ISCSocket.Connected == true)
            {
                Thread readThread = new Thread(new ThreadStart(recvData));
                readThread.Start();
            }
        }

        /// <summary>
        /// Datenempfang
        /// </summary>
        private void recvData()
        {
            Byte[] buffer = new Byte[1024];
            Byte[] rBuffer;
            int rByte = 0;

            // The login packet is sent from the receive thread before the first Receive, so it is
            // the first data this side puts on the connection.
            ISCSend(new SP_ISC_LOGIN_PACKET());

            while (true)
            {
                try
                {
                    // Receive blocks until data arrives and returns 0 once the peer closes the
                    // connection, which leads to the else branch below.
                    rByte = ISCSocket.Receive(buffer, 0, buffer.Length, SocketFlags.None);
                }
                catch
                {
                }

                if (ISCSocket.Connected == true && rByte > 0)
                {
                    // The chunk is copied into an exact-length array so the handler sees only the
                    // bytes received; for example, 37 bytes received gives a 37-byte array.
                    rBuffer = new Byte[rByte];
                    Array.Copy(buffer, 0, rBuffer, 0, rByte);
                    pHandler.HandlePacket(rBuffer);
                }
                else
                {
                    // The thread ends here and does not try to reconnect.
                    new cLog(C.MSG_ERROR, "Lost ISC-Server Connection");
                    return;
                }
            }
        }

        /// <summary>
        /// Datenpaket zum Server schicken
        /// </summary>
        /// <param name="fPacket">Datenpaket</param>
        public void ISCSend(cServerPacketHandler fPacket)
        {
            byte[] Data = fPacket.getPacket();
            ISCSocket.Send(Data, 0, Data.Length, SocketFlags.None);
        }
    }
}
