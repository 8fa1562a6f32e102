/*
 * Loads settings from LoginServer.json next to the executable when cMain is first used. It then
 * opens the login port, accepts clients on a background thread and connects to the ISC. After that
 * it passes console lines to commands.execute until input ends. Each database query runs through a
 * new MySqlDataAdapter on the configured connection string.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using MySql.Data.MySqlClient;

namespace LoginServer
{
    // Einstellungen aus LoginServer.json
    class cConfig
    {
        public string ISC_CFG_IP;
        public int ISC_CFG_PORT;
        public int LOGIN_CFG_PORT;
        public string DB_CFG_CONN;
        public string SERVER_CFG_LIST;
    }

    class cMain
    {
        public static object threadLock = new object();
        /// <summary>
        /// IncludeFields is needed because cConfig uses public fields, which System.Text.Json skips
        /// by default. A missing file or bad JSON makes the static initializer throw, so cMain
        /// becomes unusable.
        /// </summary>
        public static cConfig Config = JsonSerializer.Deserialize<cConfig>(File.ReadAllText(AppContext.BaseDirectory + "LoginServer.json"), new JsonSerializerOptions { IncludeFields = true });

        // Datenbank (MariaDB)
        public static class DBClass
        {
            public static class conn
            {
                // gibt die gelesenen Zeilen zurueck
                public static DataTable ExecuteQuery(string sQuery)
                {
                    DataTable Table = new DataTable();
                    // Fill opens and closes the connection itself. Statements that return no rows,
                    // such as the tests' DELETE and INSERT, leave the table empty.
                    new MySqlDataAdapter(sQuery, Config.DB_CFG_CONN).Fill(Table);
                    return Table;
                }
            }
        }

        public static void Main()
        {
            TcpListener Listener = new TcpListener(IPAddress.Any, Config.LOGIN_CFG_PORT);
            Listener.Start();
            // Each accepted socket gets a cClient whose own thread serves it, and the object is
            // not kept here.
            new Thread(() => { while (true) new cClient(Listener.AcceptSocket()); }) { IsBackground = true }.Start();
            new cISC().connectISC();

            string cmd;
            // ReadLine returns null at end of input, which makes Main return while the background
            // threads keep running.
            while ((cmd = Console.ReadLine()) != null)
                commands.execute(cmd);
        }
    }
}
