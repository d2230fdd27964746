// Stand-in for the Maps host program's log: writes to the console. Not the host's code.
namespace Maps.Logging
{
    using System;

    public static class Log
    {
        public static void WriteException(string message, string author, string category, Exception exception)
        {
            Console.Error.WriteLine("{0} [{1}, {2}]: {3}", message, category, author, exception);
        }
    }
}
