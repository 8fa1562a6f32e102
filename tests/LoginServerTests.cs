/*
 * Starts the whole server once in the static constructor, with console output captured in a
 * StringWriter and console input scripted. The tests then check console messages, the ISC
 * handshake over a local listener, and login plus nickname change against the database. Results
 * are read by polling the captured log.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LoginServer;
using Xunit;

public class LoginServerTests
{
    static StringWriter Log = new StringWriter();

    // Start ohne ISC, dann "help" und "info" an der Konsole
    static LoginServerTests()
    {
        Console.SetOut(Log);
        // The input is an empty line, then help and info. After that ReadLine returns null, so
        // Main returns and the tests can proceed.
        Console.SetIn(new StringReader("\nhelp\ninfo\n"));
        cMain.Main();
    }

    static void waitLog(string sText)
    {
        // Polls up to 50 times at 100 ms, about 5 seconds in total, before the final assertion.
        for (int i = 0; i < 50 && !log().Contains(sText); i++) Thread.Sleep(100);
        Assert.Contains(sText, log());
    }

    static string log()
    {
        // Takes cMain.threadLock while reading the shared writer.
        lock (cMain.threadLock) return Log.ToString();
    }

    static string send(Socket Client, string sPacket)
    {
        Byte[] buffer = new Byte[1024];
        Client.Send(Encoding.UTF8.GetBytes(sPacket));
        // A single Receive is taken as the full reply, matching how the server reads packets.
        return Encoding.UTF8.GetString(buffer, 0, Client.Receive(buffer));
    }

    [Fact]
    public void HelpAndInfoPrintTheirLines()
    {
        waitLog("[INFO]-----All Commands-----");
        waitLog("[INFO]Copyright 2010");
    }

    [Fact]
    public void IscLoginAnswerAndLostConnectionAreLogged()
    {
        // Expects the connect made at startup to have failed before the port is pointed at a local
        // listener.
        waitLog("[ERROR]Error Connecting to ISC Server");
        TcpListener ISC = new TcpListener(IPAddress.Loopback, 0);
        ISC.Start();
        // Port 0 lets the OS pick a free port, and storing it in the config makes the next
        // connectISC use it.
        cMain.Config.ISC_CFG_PORT = ((IPEndPoint)ISC.LocalEndpoint).Port;
        new cISC().connectISC();
        using (Socket Server = ISC.AcceptSocket())
        {
            Assert.Equal("ISC_LOGIN|LoginServer", send(Server, "ISC_LOGIN_OK|LoginServer"));
            waitLog("[ISC]ISC_LOGIN_OK|LoginServer");
        }
        // Disposing the accepted socket closes the connection, which is expected to log the
        // lost-connection message.
        waitLog("[ERROR]Lost ISC-Server Connection");
    }

    [Fact]
    public void LoginAndSetNickname()
    {
        // Both statements run in one query string, so each run starts from a fresh row. The test
        // then relies on that row reporting Login1 as "1".
        cMain.DBClass.conn.ExecuteQuery("DELETE FROM account WHERE username='test'; INSERT INTO account (username, password) VALUES ('test', 'pw')");
        using Socket Client = new Socket(SocketType.Stream, ProtocolType.Tcp);
        Client.Connect(IPAddress.Loopback, cMain.Config.LOGIN_CFG_PORT);
        string sServerList = "SERVER_LIST|0|Hero|" + cMain.Config.SERVER_CFG_LIST;
        Assert.Equal("SERVER_LIST|2", send(Client, "LOGIN|test|wrong"));
        Assert.Equal("SERVER_LIST|1", send(Client, "LOGIN|test|pw"));
        Assert.Equal("SERVER_LIST|1", send(Client, "SET_NICKNAME|abc"));
        Assert.Equal(sServerList, send(Client, "SET_NICKNAME|Hero"));
        // Logging in again now returns the list with Hero, which shows that SET_NICKNAME updated
        // the stored row.
        Assert.Equal(sServerList, send(Client, "LOGIN|test|pw"));
        var Account = cMain.DBClass.conn.ExecuteQuery("SELECT nickname, Login1 FROM account WHERE username='test'").Rows[0];
        Assert.Equal("Hero", Account["nickname"]);
        Assert.Equal("0", Account["Login1"]);
    }
}
