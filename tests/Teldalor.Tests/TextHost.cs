using System;
using System.IO;

namespace Teldalor.Tests
{
    static class TextHost
    {
        /// <summary>
        /// Runs a text host's start with the lines as its standard input and returns what it
        /// printed.
        /// </summary>
        public static string Run(Action start, string input)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                start();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return (output.ToString());
        }
    }
}
