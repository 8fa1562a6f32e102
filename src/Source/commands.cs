/*
 * Turns a typed console command into informational log lines. Only the exact, case-sensitive
 * strings "help" and "info" produce output; any other input does nothing.
 */
using LoginServer;

public class commands
{
    public static void execute(string cmd)
    {
        switch (cmd)
        {
            case "help":
                new cLog(C.MSG_INFO, "-----All Commands-----");
                new cLog(C.MSG_INFO, " Use 'info' for info the Programm");
                new cLog(C.MSG_INFO, " Use 'help' for Help");
                break;
                                
            case "info":

                new cLog(C.MSG_INFO, "-------------------------------------------------------");
                new cLog(C.MSG_INFO, "Copyright 2010 © by Alex Sample aka Devone and Robin Example");
                new cLog(C.MSG_INFO, "-------------------------------------------------------");
                break;
                
        }
    } 
}
