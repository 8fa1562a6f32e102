/*
 * Writes colour-coded console log entries. Constructing a cLog does all the work: it prints a
 * bracketed tag in the category's colour, then the text in white on the same line. Callers use new
 * cLog(...) only for this side effect. Holding cMain.threadLock keeps the tag and text of
 * concurrent entries together, as long as every writer takes that lock.
 */
using System;

namespace LoginServer
{
    /// <summary>
    /// Each value selects a tag and colour; any other integer cast to C matches no case and prints
    /// no tag.
    /// </summary>
    public enum C : int
    {
        MSG_SUCCESS = 0,
        MSG_ERROR = 1,
        MSG_ISC = 2,
        MSG_NETWORK = 3,
        MSG_DEBUG = 4,
        MSG_INFO = 5
    };

    /// <summary>
    /// Serverlog's
    /// </summary>
    class cLog
    {
        public cLog(C c, string sText = "")
        {
            lock (cMain.threadLock)
            {
                switch (c)
                {
                    case C.MSG_SUCCESS:
                        Console.ForegroundColor = ConsoleColor.Green;
                        Console.Write("[SUCCESS]");
                        break;
                    case C.MSG_ERROR:
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.Write("[ERROR]");
                        break;
                    case C.MSG_ISC:
                        Console.ForegroundColor = ConsoleColor.Cyan;
                        Console.Write("[ISC]");
                        break;
                    case C.MSG_NETWORK:
                        Console.ForegroundColor = ConsoleColor.Yellow;
                        Console.Write("[NETWORK]");
                        break;
                    case C.MSG_DEBUG:
                        Console.ForegroundColor = ConsoleColor.Gray;
                        Console.Write("[DEBUG]");
                        break;
                    case C.MSG_INFO:
                        Console.ForegroundColor = ConsoleColor.DarkMagenta;
                        Console.Write("[INFO]");
                        break;
                }
                // With empty text nothing follows the tag, not even a newline, so later output
                // continues on that line. For example, new cLog(C.MSG_ERROR) prints a red
                // "[ERROR]" and leaves the console foreground red.
                if (sText != "")
                {
                    // White stays the console colour after the call, until something else changes
                    // it.
                    Console.ForegroundColor = ConsoleColor.White;
                    Console.WriteLine(sText);
                }
            }
        }
    }
}
