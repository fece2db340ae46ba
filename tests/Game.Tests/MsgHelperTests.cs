/*
 * Drives LibMqsy.MsgHelper and NetClient from Lua against an EchoServer on loopback. A script
 * connects, writes typed values into a buffer and sends it, and the echoed bytes come back through
 * ReceiveDel once Update polls the client. The tests check the round trip of each integer width
 * and a string, per-client registration and send callbacks, the drop callback when the server
 * closes, and errors surfacing in Lua as pcall failures.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    public class MsgHelperTests
    {
        [Fact]
        public void BuildsAMessageAndReadsItBack()
        {
            // The using disposes the server at the end, which closes the listener and each
            // accepted connection.
            using var server = new EchoServer();
            // WriteUInt16(-1) should read back as 65535 and 2^40 + 1 as 1099511627777, which
            // checks the wraparound and the 64-bit path; received data is handed to ReceiveDel
            // only while Update calls client:Update.
            GameMain game = TestGame.Start(@"
local h = CS.LibMqsy.MsgHelper()
local client = CS.LibMqsy.NetClient()
client:Connect('127.0.0.1', " + server.Port + @")
h.ReceiveDel = function(c, data, len)
    h:InitReadBuf(data, len)
    out(h:ReadInt8(), h:ReadUInt8(), h:ReadInt16(), h:ReadUInt16(), h:ReadInt32(), h:ReadUInt32(), h:ReadInt64(), h:ReadStr())
end
h:RegNetClient(client, nil)
h:InitWriteBuf()
h:WriteInt8(-5) h:WriteUInt8(200) h:WriteInt16(-300) h:WriteUInt16(-1)
h:WriteInt32(-70000) h:WriteUInt32(4000000000) h:WriteInt64(2^40 + 1) h:WriteStr('你好')
h:SendMsg(client)
function Update() client:Update() end
function Stop() end");
            // Runs frames until the first echo has been written out.
            TestGame.FramesUntil(game, () => TestGame.Lines().Length > 0);
            game.SendMessage("OnDestroy");
            Assert.Equal(new[] { "-5 200 -300 65535 -70000 4000000000 1099511627777 你好" }, TestGame.Lines());
        }

        [Fact]
        public void SendsReceivesUnregistersAndNoticesTheDrop()
        {
            // No using here, because the test disposes the server partway through to cause the
            // drop.
            var server = new EchoServer();
            // Client b is unregistered before anything is sent, so its echo of 3 prints nothing
            // and its drop handler never runs.
            GameMain game = TestGame.Start(@"
local h = CS.LibMqsy.MsgHelper()
local a, b = CS.LibMqsy.NetClient(), CS.LibMqsy.NetClient()
a:Connect('127.0.0.1', " + server.Port + @")
b:Connect('127.0.0.1', " + server.Port + @")
h.ReceiveDel = function(c, data, len)
    h:InitReadBuf(data, len)
    out(c == a and 'a' or 'b', h:ReadInt32())
end
h:RegNetClient(a, function(c) out('drop', tostring(c == a)) end)
h:RegNetClient(b, function(c) out('drop b') end)
h:UnRegNetClient(b)
local function send(c, n, callback) h:InitWriteBuf() h:WriteInt32(n) h:SendMsg(c, callback) end
send(a, 1, function(c) out('sent', tostring(c == a)) end)
send(a, 2)
send(b, 3)
function Update() a:Update() b:Update() end
function Stop() end");
            // Waits for a's second echo and for both connections to be accepted.
            TestGame.FramesUntil(game, () => TestGame.Lines().Contains("a 2") && server.Clients == 2);
            // Time for b's message to come back too.
            TestGame.FramesUntil(game, () => false, 10);
            // The send callback fires before either echo arrives, and nothing from b appears.
            Assert.Equal(new[] { "sent true", "a 1", "a 2" }, TestGame.Lines());

            // Closing every accepted connection makes a's next Update see the drop.
            server.Dispose();
            TestGame.FramesUntil(game, () => TestGame.Lines().Length > 3);
            // Five more frames make sure no further line follows, such as a drop for b.
            TestGame.FramesUntil(game, () => false, 5);
            game.SendMessage("OnDestroy");
            Assert.Equal(new[] { "sent true", "a 1", "a 2", "drop true" }, TestGame.Lines());
        }

        [Fact]
        public void ErrorsReachLua()
        {
            // Binds port 0 to get a free port and then stops, so connecting to it is refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            // try prints pcall's ok flag and only the first line of the error.
            GameMain game = TestGame.Start(@"
local h = CS.LibMqsy.MsgHelper()
local client = CS.LibMqsy.NetClient()
local function try(f) local ok, e = pcall(f) out(tostring(ok), (tostring(e):gsub('\n.*', ''))) end
try(function() h:SendMsg(5) end)
try(function() h:SendMsg(client, 5) end)
try(function() client:Connect('127.0.0.1', " + port + @") end)
try(function() h:InitReadBuf('abc', 3) h:ReadInt32() end)
function Stop() end");
            game.SendMessage("OnDestroy");
            string[] lines = TestGame.Lines();
            Assert.Equal(4, lines.Length);
            // A number where the client is expected, whether with or without a callback, fails the
            // same argument check.
            Assert.Equal("false invalid arguments to LibMqsy.MsgHelper.SendMsg!", lines[0]);
            Assert.Equal(lines[0], lines[1]);
            // A refused connect reaches Lua as the SocketException, prefixed with c# exception:.
            Assert.StartsWith("false c# exception:System.Net.Sockets.SocketException", lines[2]);
            // Reading four bytes for ReadInt32 from a three-byte buffer throws
            // EndOfStreamException.
            Assert.StartsWith("false c# exception:System.IO.EndOfStreamException", lines[3]);
        }
    }
}
