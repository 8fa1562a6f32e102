/*
 * Holds one accepted socket and the user ID and nickname that packet handlers set and read.
 * Construction starts a background thread that reads up to 1024 bytes per Receive and passes each
 * chunk to cClientPacketHandler.HandlePacket.
 */
using System.Net.Sockets;
using System.Threading;

namespace LoginServer
{
    // Ein verbundener Spiel-Client
    class cClient
    {
        Socket ClientSocket;
        /// <summary>
        /// Stays 0 until CP_LOGIN sets it from a matching account row.
        /// </summary>
        int iUserID = 0;
        string sNickname = "";

        public cClient(Socket Socket)
        {
            ClientSocket = Socket;
            new Thread(new ThreadStart(recvData)) { IsBackground = true }.Start();
        }

        // Datenempfang, bis der Client die Verbindung trennt
        private void recvData()
        {
            byte[] buffer = new byte[1024];
            int rByte;
            try
            {
                // Each Receive result is treated as one whole packet. A return of 0 (peer closed)
                // or an exception ends the loop, and the socket is then closed.
                while ((rByte = ClientSocket.Receive(buffer)) > 0)
                    cClientPacketHandler.HandlePacket(buffer[..rByte], this);
            }
            catch
            {
            }
            ClientSocket.Close();
        }

        public void Send(cServerPacketHandler fPacket) { ClientSocket.Send(fPacket.getPacket()); }
        public int getUserID() { return iUserID; }
        public void setUserID(int ID) { iUserID = ID; }
        public string getNickname() { return sNickname; }
        public void setNickname(string Nickname) { sNickname = Nickname; }
    }
}
