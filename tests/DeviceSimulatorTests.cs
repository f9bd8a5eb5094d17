using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using Briridex;
using DDLWrapper;
using Disposal;
using PCLWrapper;
using TorroVia;
using Xunit;

namespace Torlalor.Tests
{
    /// <summary>
    /// The device and simulator libraries: the RP1210 and serial mock servers (reached over .NET
    /// remoting on 127.0.0.1, as their factories publish them), the PCL wrapper over native PCL
    /// records and its RP1210 driver.
    /// </summary>
    public class DeviceSimulatorTests
    {
        [Fact]
        public void Rp1210MockServerPassesAPacketBetweenTwoClients()
        {
            RP1210MockServer local = Nemesis.RP1210MockServerFactory.Instance;
            // The object URI is the factory's hidden string, here its placeholder.
            var server = (IRP1210MockServer)Activator.GetObject(typeof(IRP1210MockServer), "http://127.0.0.1:1210/diEE97sja0");
            short sender = server.ClientConnect(1, null, null, 0, 0, 0);
            // A client of the factory's instance (the simulator's) is on the same server.
            short receiver = local.ClientConnect(1, Encoding.UTF8.GetBytes("UDS"), null, 0, 0, 0);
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

        [Fact]
        public void Rp1210MockServerListensOnLoopbackOnly()
        {
            Assert.NotNull(Nemesis.RP1210MockServerFactory.Instance);
            Assert.Equal(new[] { IPAddress.Loopback }, ListenersOn(1210));
        }

        /// <summary>The addresses the TCP listeners on a port are bound to.</summary>
        private static IPAddress[] ListenersOn(int port)
        {
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Where(e => e.Port == port).Select(e => e.Address).Distinct().ToArray();
        }

        /// <summary>Starts the server and connects a client of the factory's instance.</summary>
        private static void StartSerialMockServer()
        {
            AppDomain.CurrentDomain.SetData("reader", SerialMockServerFactory.Instance.SerialClientConnect(0));
        }

        // Both factories register a channel named "http": the serial server runs in a domain of its own,
        // started once for the tests that use it.
        private static readonly Lazy<AppDomain> SerialDomain = new Lazy<AppDomain>(() =>
        {
            AppDomain domain = AppDomain.CreateDomain("SerialMockServer", null, new AppDomainSetup { ApplicationBase = System.IO.Path.GetDirectoryName(typeof(DeviceSimulatorTests).Assembly.Location) });
            domain.DoCallBack(StartSerialMockServer);
            return domain;
        });

        [Fact]
        public void SerialMockServerListensOnLoopbackOnly()
        {
            Assert.NotNull(SerialDomain.Value);
            Assert.Equal(new[] { IPAddress.Loopback }, ListenersOn(1220));
        }

        [Fact]
        public void SerialMockServerCopiesAWriteToTheOtherClient()
        {
            AppDomain domain = SerialDomain.Value;
            var server = (ISerialMockServer)Activator.GetObject(typeof(ISerialMockServer), "http://127.0.0.1:1220/SerialMockServer");
            short writer = server.SerialClientConnect(0);
            short reader = (short)domain.GetData("reader");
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
    
        [Fact]
        public unsafe void PclWrapperDescribesAndReadsAValue()
        {
            // A native unsigned-integer description: min 0, max 3000, display format 1, units "rpm".
            IntPtr description = Marshal.AllocHGlobal(44);
            try
            {
                Marshal.WriteInt32(description, 8, 0);
                Marshal.WriteInt32(description, 12, 3000);
                Marshal.WriteInt32(description, 16, 1);
                Marshal.Copy(new byte[] { (byte)'r', (byte)'p', (byte)'m', 0 }, 0, description + 20, 4);
                Marshal.WriteInt32(description, 36, 3);
                Marshal.WriteInt32(description, 40, 15);
                var units = new PCLUnsignedIntegerDescription((NativeUnsignedIntegerDescription*)description);
                Assert.Equal(3000u, units.getMaxValue());
                Assert.Equal(1, (int)units.getDisplayFormat());
                Assert.Equal("rpm", units.getUnits());
            }
            finally
            {
                Marshal.FreeHGlobal(description);
            }

            IntPtr native = Marshal.AllocHGlobal(12);
            Marshal.WriteInt32(native, 8, -1);
            var value = new PCLUnsignedInteger((xJ*)native, true);
            Assert.Equal(4294967295u, value.getUnsignedIntValue());
            // A value whose native record is released cannot be read.
            value.Dispose();
            Assert.Equal("PCLValue", Assert.Throws<ObjectDisposedException>(() => value.getUnsignedIntValue()).ObjectName);
        }

        [Fact]
        public void Rp1210DriverSendsAPduToTheMockServer()
        {
            RP1210MockServer server = Nemesis.RP1210MockServerFactory.Instance;
            short tool = server.ClientConnect(1, Encoding.ASCII.GetBytes("J1939"), null, 0, 0, 0);
            short ecm = server.ClientConnect(1, Encoding.ASCII.GetBytes("J1939"), null, 0, 0, 0);
            try
            {
                using (var driver = new DLRp1210Driver())
                {
                    Assert.True(driver.sendMessage((sbyte)tool, new List<byte> { 0x00, 0xEA, 0x00, 0x06, 0xF9, 0x00, 0xEE, 0x00 }, 7));
                    Assert.Equal(11, server.ReadMessage(ecm, out byte[] packet, 100, false));
                    Assert.Equal(new byte[] { 0x00, 0xEA, 0x00, 0x06, 0xF9, 0x00, 0xEE }, new ArraySegment<byte>(packet, 4, 7));
                    // A client id that is not connected: the mock refuses the send.
                    Assert.False(driver.sendMessage(100, new List<byte> { 1, 2, 3 }, 3));
                }
            }
            finally
            {
                server.ClientDisconnect(tool);
                server.ClientDisconnect(ecm);
            }
        }
    }
}
