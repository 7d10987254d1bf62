using System;
using System.Collections.Generic;

namespace POAutoTranslate
{
    class Program
    {
        /// <summary>
        /// Translates each text argument from one language to another, one result a line.
        /// </summary>
        /// <param name="args">From language, to language (display names), then the texts</param>
        /// <returns>0 on success, 1 on a usage error or an unknown language</returns>
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: POAutoTranslate <from language> <to language> <text>...");
                return 1;
            }

            // Both names are converted before any request is made.
            string[] sCodes = new string[2];
            for (Int32 iCounter = 0; iCounter < 2; iCounter++)
            {
                try
                {
                    sCodes[iCounter] = TranslateClient.GetShortLanguageString(args[iCounter]);
                }
                catch (KeyNotFoundException)
                {
                    Console.Error.WriteLine("Unknown language: " + args[iCounter]);
                    return 1;
                }
            }

            TranslateClient client = new TranslateClient("");
            for (Int32 iCounter = 2; iCounter < args.Length; iCounter++)
            {
                Console.WriteLine(client.Translate(args[iCounter], sCodes[0], sCodes[1]));
            }
            return 0;
        }
    }
}
