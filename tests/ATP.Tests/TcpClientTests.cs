/*
 * Tests Client against a loopback listener on port 0, so the system picks a free port. Bytes sent
 * by the client are read on the accepted socket. Received data and error messages come back
 * through the callbacks into blocking collections, which lets the test wait for them with a
 * timeout. After the listener stops, starting the client again must fail.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using TCP_CLIENT;
using Xunit;

public class TcpClientTests
{
    [Fact]
    public void SendsAndReceivesThroughItsCallbacks()
    {
        var peer = new TcpListener(IPAddress.Loopback, 0);
        peer.Start();
        int port = ((IPEndPoint)peer.LocalEndpoint).Port;
        var got = new BlockingCollection<byte[]>();
        var errors = new BlockingCollection<string>();
        var client = new Client("127.0.0.1", "127.0.0.1", 0, port);
        client.DataReceivedCallback = d => got.Add(d);
        client.ErrorMessageCallback = e => errors.Add(e);

        client.StartClient();
        using (Socket far = peer.AcceptSocket())
        {
            client.Send(new byte[] { 1, 2, 3 });
            var buf = new byte[3];
            far.Receive(buf);
            Assert.Equal(new byte[] { 1, 2, 3 }, buf);
            far.Send(new byte[] { 0xAA, 0x55 });
            // Blocks for up to 2000 ms until the data callback hands over the peer's two bytes.
            Assert.True(got.TryTake(out byte[] data, 2000));
            Assert.Equal(new byte[] { 0xAA, 0x55 }, data);
            client.StopClient();
        }

        // harmless mistake: connecting to a port nobody listens on
        peer.Stop();
        // StartClient must both throw the refusal and pass an error message to
        // ErrorMessageCallback, which the next lines check.
        Assert.Equal(SocketError.ConnectionRefused, Assert.Throws<SocketException>(() => client.StartClient()).SocketErrorCode);
        Assert.True(errors.TryTake(out string refused, 2000));
        Assert.StartsWith("Connection error :", refused);
    }
}
