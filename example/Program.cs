// Stands in for AME (ATE Management Execute), the test executive that loads this plug-in:
// hands its first argument to AME_Function as AME would and prints the string that comes back.
using System;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // Needs at least one argument, and the whole request must arrive as that single
            // argument.
            Console.WriteLine(new PictureSplit.PictureSplit().AME_Function(args[0]));
        }
    }
}
