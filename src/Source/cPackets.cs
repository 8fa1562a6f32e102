/*
 * Builds outgoing packets as '|'-joined strings encoded as UTF-8. Incoming client data is split on
 * '|' and dispatched by its first block to a shared handler from a fixed table. A handler reads
 * the remaining blocks in order through getBlock on the per-packet object. ISC data is only
 * logged.
 */
using System.Collections.Generic;
using System.Text;

namespace LoginServer
{
    // Gesendetes Datenpaket: UTF-8, Bloecke mit '|' getrennt, der erste Block ist der Name
    class cServerPacketHandler
    {
        string sPacket;
        public cServerPacketHandler(string sBlocks) { sPacket = sBlocks; }
        public byte[] getPacket() { return Encoding.UTF8.GetBytes(sPacket); }
    }

    class SP_ISC_LOGIN_PACKET : cServerPacketHandler
    {
        public SP_ISC_LOGIN_PACKET() : base("ISC_LOGIN|LoginServer") { }
    }

    class SP_SERVER_LIST : cServerPacketHandler
    {
        public enum errorCodes { Nickname = 1, Login = 2 };
        /// <summary>
        /// The success form is code 0, then the stored nickname, then the configured list, for
        /// example SERVER_LIST|0|Hero| followed by SERVER_CFG_LIST.
        /// </summary>
        public SP_SERVER_LIST(cClient Client) : base("SERVER_LIST|0|" + Client.getNickname() + "|" + cMain.Config.SERVER_CFG_LIST) { }
        /// <summary>
        /// The error form carries only the numeric code: Login gives SERVER_LIST|2 and Nickname
        /// gives SERVER_LIST|1.
        /// </summary>
        public SP_SERVER_LIST(errorCodes Code) : base("SERVER_LIST|" + (int)Code) { }
    }

    // Client-Paket und Basis der Client-Paket-Handler
    class cClientPacketHandler
    {
        /// <summary>
        /// One instance per packet name is shared by every client thread. CP_LOGIN holds no fields
        /// and reads its blocks from the Packet argument instead.
        /// </summary>
        static Dictionary<string, cClientPacketHandler> Handlers = new Dictionary<string, cClientPacketHandler>
        {
            { "LOGIN", new CP_LOGIN() }, { "SET_NICKNAME", new CP_SET_NICKNAME() }
        };
        string[] Blocks;
        /// <summary>
        /// This is the cursor into Blocks. Index 0 is the packet name, which HandlePacket consumes
        /// before the handler runs.
        /// </summary>
        int iBlock = 0;

        // naechster Block des Pakets
        public string getBlock() { return Blocks[iBlock++]; }

        public virtual void Handle(cClientPacketHandler Packet, cClient Client) { }

        // an den Handler des Paketnamens, unbekannte ignorieren
        public static void HandlePacket(byte[] Data, cClient Client)
        {
            // Split keeps empty blocks, so "LOGIN||" yields the name and two empty strings. An
            // unknown name is dropped without a reply.
            cClientPacketHandler Packet = new cClientPacketHandler { Blocks = Encoding.UTF8.GetString(Data).Split('|') };
            if (Handlers.TryGetValue(Packet.getBlock(), out cClientPacketHandler Handler))
                Handler.Handle(Packet, Client);
        }
    }

    // Datenpakete vom ISC
    class cISCPacketHandler
    {
        public void HandlePacket(byte[] Data) { new cLog(C.MSG_ISC, Encoding.UTF8.GetString(Data)); }
    }
}
