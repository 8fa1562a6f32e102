/*
 * Stores a client's requested nickname on its account row and replies with the server list, or
 * replies with the nickname error code when the name is three characters or shorter.
 */
using MySql.Data.MySqlClient;

namespace LoginServer
{
    internal class CP_SET_NICKNAME : cClientPacketHandler
    {
        public override void Handle(cClientPacketHandler Packet, cClient Client)
        {
            try
            {
                string sNickname = Packet.getBlock();
                // A length of at least 4 is needed, so "abcd" passes and "abc" fails.
                if (sNickname.Length > 3)
                {
                    // Login1 is reset to '0' in its own query, before the nickname update.
                    cMain.DBClass.conn.ExecuteQuery("UPDATE account SET Login1='0' WHERE userID='" + Client.getUserID() + "'");
                    cMain.DBClass.conn.ExecuteQuery("UPDATE account SET nickname='" + MySqlHelper.EscapeString(sNickname) + "' WHERE userID='" + Client.getUserID() + "'");
                    Client.setNickname(sNickname);
                    Client.Send(new SP_SERVER_LIST(Client));
                    new cLog(C.MSG_INFO, "User ID: " + Client.getUserID() + "setted he nickname to: " + Client.getNickname());

                }
                else
                {
                    Client.Send(new SP_SERVER_LIST(SP_SERVER_LIST.errorCodes.Nickname));
                }
            }
            catch
            {
                // Any exception ends handling without sending a reply.
                return;
            }
        }
    }
}
