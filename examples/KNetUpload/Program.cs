using System;
using System.Linq;
using System.Threading;
using Telvilor.KNet.Connectivity;

// Uploads the web access files named on the command line to a K-Net on a serial port:
//   dotnet run --project examples/KNetUpload -- PORT FILE...
if (args.Length < 2)
{
    Console.Error.WriteLine("usage: KNetUpload PORT FILE...");
    return 2;
}

int left = args.Length - 1;
bool failed = false;
ManualResetEvent finished = new ManualResetEvent(false);
KNetHelper helper = new KNetHelper(args[0], args.Skip(1).ToList());
helper.OnSingleResponse += response => Console.WriteLine("reply: " + response.Trim());
helper.OnError += response =>
{
    Console.WriteLine("error: " + response.Trim());
    failed = true;
    finished.Set();
};
helper.OnCommandReplyArrived += name =>
{
    Console.WriteLine("loaded: " + name);
    if (Interlocked.Decrement(ref left) == 0)
        finished.Set();
};

if (!helper.LoadWebAccess())
{
    Console.Error.WriteLine("cannot open " + args[0]);
    return 1;
}
if (!finished.WaitOne(TimeSpan.FromSeconds(60)))
{
    Console.Error.WriteLine("no reply from the K-Net");
    failed = true;
}
helper.Disconnect();
return failed ? 1 : 0;
