/*
 * Answers a LOGIN packet. It reads the username and password blocks and looks up a matching
 * account row. It then stores that row's user ID and nickname on the client. Finally it replies
 * with a SERVER_LIST packet that carries either an error code or the server list.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace LoginServer
{
    internal class CP_LOGIN : cClientPacketHandler
    {
        public override void Handle(cClientPacketHandler Packet, cClient Client)
        {
            try
            {
                // The two getBlock calls run left to right, so the first block after the name is
                // the username and the second is the password. A missing block throws, and the
                // catch then sends nothing.
                DataRowCollection Account = cMain.DBClass.conn.ExecuteQuery("SELECT * FROM account WHERE username='" + MySqlHelper.EscapeString(Packet.getBlock()) + "' AND password='" + MySqlHelper.EscapeString(Packet.getBlock()) + "'").Rows;
                if (Account.Count == 0)
                {
                    // With no matching row the reply is SERVER_LIST|2, and the client's stored ID
                    // and nickname stay unchanged.
                    Client.Send(new SP_SERVER_LIST(SP_SERVER_LIST.errorCodes.Login));
                    return;
                }
                Client.setUserID(Convert.ToInt32(Account[0]["userID"]));
                Client.setNickname(Account[0]["nickname"].ToString());
                // Login1 '1': noch kein Nickname
                if (Account[0]["Login1"].ToString() == "1")
                    Client.Send(new SP_SERVER_LIST(SP_SERVER_LIST.errorCodes.Nickname));
                else
                    Client.Send(new SP_SERVER_LIST(Client));
            }
            catch
            {
                return;
            }
        }
    }
}
