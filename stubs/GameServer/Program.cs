// Stand-in for the game's servers: `dotnet run --project stubs/GameServer [address]` (127.0.0.1 by default).
using System;
using System.IO;
using System.Threading;

string address = args.Length > 0 ? args[0] : "127.0.0.1";
GameServer.Start(address, Path.Combine(AppContext.BaseDirectory, "data"));
Console.WriteLine("GameServer on " + address + ": HTTP port 80, UDP matches 9100 to 9111");
Thread.Sleep(Timeout.Infinite);
