// Stand-in for the company's material-library server: runs it on 127.0.0.1 until killed.
using System;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        var server = new StandInServer(args.Length > 0 ? int.Parse(args[0]) : 8090);
        Console.WriteLine("listening on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
        GC.KeepAlive(server);
    }
}
