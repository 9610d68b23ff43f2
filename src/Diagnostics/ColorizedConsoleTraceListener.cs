/*
 * Console trace listener that picks the foreground colour from each message's text: red if it
 * contains " Error:", yellow for " Warning:", cyan for " Information:", and otherwise the current
 * colour. WriteLine restores the startup colour afterwards.
 */
using System;
using System.Diagnostics;

namespace Ixriren.Framework.Diagnostics
{
    public class ColorizedConsoleTraceListener : ConsoleTraceListener
    {
        /// <summary>
        /// Colour captured at construction. Only WriteLine puts it back, so text from Write keeps
        /// its colour until a later WriteLine.
        /// </summary>
        private ConsoleColor defaultColor;

        public ColorizedConsoleTraceListener()
        {
            defaultColor = System.Console.ForegroundColor;
        }

        public override void Write(string message)
        {
            SetColor(message);
            base.Write(message);
        }

        public override void WriteLine(string message)
        {
            SetColor(message);
            base.WriteLine(message);
            System.Console.ForegroundColor = defaultColor;
        }

        static void SetColor(string message)
        {
            if (message != null)
            {
                // The checks run in order, so a message containing both " Error:" and " Warning:"
                // is shown red. A null message leaves the colour unchanged.
                if (message.Contains(" Error:"))
                {
                    System.Console.ForegroundColor = ConsoleColor.Red;
                }
                else
                    if (message.Contains(" Warning:"))
                    {
                        System.Console.ForegroundColor = ConsoleColor.Yellow;
                    }
                    else
                        if (message.Contains(" Information:"))
                        {
                            System.Console.ForegroundColor = ConsoleColor.Cyan;
                        }
            }
        }
    }
}
