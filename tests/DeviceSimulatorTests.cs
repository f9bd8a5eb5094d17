using System;
using System.Text;
using Briridex;
using TorroVia;
using Xunit;

namespace Torlalor.Tests
{
    /// <summary>
    /// The device and simulator libraries: the RP1210 and serial mock servers (reached over .NET
    /// remoting on 127.0.0.1, as their factories publish them).
    /// </summary>
    public class DeviceSimulatorTests
    {
        [Fact]
        public void Rp1210MockServerPassesAPacketBetweenTwoClients()
        {
            Assert.NotNull(Nemesis.RP1210MockServerFactory.Instance);
            // The object URI is the factory's hidden string, here its placeholder.
            var server = (IRP1210MockServer)Activator.GetObject(typeof(IRP1210MockServer), "http://127.0.0.1:1210/diEE97sja0");
            short sender = server.ClientConnect(1, null, null, 0, 0, 0);
            short receiver = server.ClientConnect(1, Encoding.UTF8.GetBytes("UDS"), null, 0, 0, 0);
            try
            {
                Assert.Equal(0, server.SendMessage(sender, new byte[] { 0x18, 0xEA, 0x00 }, 3, 0, 0));
                // A UDS client gets a 4-byte timestamp and a zero byte before the message.
                Assert.Equal(8, server.ReadMessage(receiver, out byte[] packet, 64, true));
                Assert.Equal(new byte[] { 0, 0x18, 0xEA, 0x00 }, new[] { packet[4], packet[5], packet[6], packet[7] });
                // The sender does not hear itself.
                Assert.Equal(0, server.ReadMessage(sender, out byte[] none, 64, false));
                Assert.Null(none);
            }
            finally
            {
                server.ClientDisconnect(sender);
                server.ClientDisconnect(receiver);
            }
            // A client that is gone cannot send: the server answers 129.
            Assert.Equal(129, server.SendMessage(sender, new byte[] { 1 }, 1, 0, 0));
        }

        private static void StartSerialMockServer()
        {
            Assert.NotNull(SerialMockServerFactory.Instance);
        }

        [Fact]
        public void SerialMockServerCopiesAWriteToTheOtherClient()
        {
            // Both factories register a channel named "http": the serial server runs in a domain of its own.
            AppDomain.CreateDomain("SerialMockServer", null, new AppDomainSetup { ApplicationBase = System.IO.Path.GetDirectoryName(typeof(DeviceSimulatorTests).Assembly.Location) }).DoCallBack(StartSerialMockServer);
            var server = (ISerialMockServer)Activator.GetObject(typeof(ISerialMockServer), "http://127.0.0.1:1220/SerialMockServer");
            short writer = server.SerialClientConnect(0);
            short reader = server.SerialClientConnect(0);
            try
            {
                server.SerialWriteFile(writer, new byte[] { 0x41, 0x42 }, 2);
                Assert.Equal(2, server.SerialReadFile(reader, out byte[] data, 16));
                Assert.Equal(new byte[] { 0x41, 0x42 }, data);
            }
            finally
            {
                server.ClientDisconnect(writer);
                server.ClientDisconnect(reader);
            }
            // A client that is not connected reads nothing.
            Assert.Equal(0, server.SerialReadFile(reader, out byte[] nothing, 16));
            Assert.Null(nothing);
        }
    }
}
