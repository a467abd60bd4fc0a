// The start: plays the engine's part for one script of src/ and prints its scene (see README).
using System;
using System.Linq;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- SCRIPT TOKEN…");
                return 2;
            }
            try
            {
                new Scene(args[0], args.Skip(1).ToArray()).Print();
                return 0;
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
