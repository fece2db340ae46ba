// A plain stand-in for the game's server, not the server itself: it listens on 127.0.0.1:PORT and
// sends each message it gets back to its sender in the same framing (a 4-byte little-endian length,
// then that many bytes), for several clients at once, until it is stopped.
//   dotnet run --project stubs/GameServer -- PORT
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("GameServer stand-in on " + listener.LocalEndpoint);
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(async () =>
    {
        using (client)
        {
            // The bytes go back as they came, so each framed message returns whole.
            NetworkStream stream = client.GetStream();
            await stream.CopyToAsync(stream);
        }
    });
}
