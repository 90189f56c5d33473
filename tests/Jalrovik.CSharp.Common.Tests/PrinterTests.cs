using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using Xunit;

namespace Jalrovik.CSharp.Common.Tests
{
    // Needs the printer stand-in (stubs/printer.sh start): snmpd on 127.0.0.2.
    public class PrinterTests
    {
        /// <summary>
        /// OID of the agent value that the elite-mode test sets and restores.
        /// </summary>
        private const string EliteModeOid = "1.3.6.1.4.1.1347.40.38.1.1.1.1";

        private static DeviceInfo Printer(string address)
        {
            // A DeviceInfo built from a table that holds only the address.
            return new DeviceInfo(new Hashtable { { "address", address } });
        }

        private static void SetEliteMode(int value)
        {
            // Sets the value as an SNMP integer ("i"). WaitForExit makes sure the agent has the
            // new value before the next check reads it.
            Process.Start("snmpset", "-v2c -c public 127.0.0.2 " + EliteModeOid + " i " + value).WaitForExit();
        }

        [Fact]
        public void IsActiveMFPOnlyForAnAnsweringPrinterOutOfEliteMode()
        {
            Assert.True(Printer("127.0.0.2").IsActiveMFP());
            // The test sets 4 and expects IsActiveMFP to be false. The finally block puts back 1,
            // so later tests see the agent as it was at the start.
            SetEliteMode(4);
            try
            {
                Assert.False(Printer("127.0.0.2").IsActiveMFP());
            }
            finally
            {
                SetEliteMode(1);
            }
            Assert.False(Printer("127.0.0.3").IsActiveMFP());
        }

        [Theory]
        [InlineData(DiscoveryMode.DIMODE_BY_ADDRESS)]
        [InlineData(DiscoveryMode.DIMODE_BY_RANGE)]
        public void DiscovererFindsThePrinter(DiscoveryMode mode)
        {
            DiscoveryParameters parameters = DiscoveryParameters.Default;
            parameters.Mode = mode;
            parameters.Addresses.Add("127.0.0.2");
            parameters.Ranges.Add(new IPRange("127.0.0.1", "127.0.0.3"));
            List<FoundEventArgs> found = new List<FoundEventArgs>();
            ManualResetEventSlim complete = new ManualResetEventSlim();

            Discoverer discoverer = new Discoverer(parameters);
            discoverer.AgentFound += (sender, e) => found.Add(e);
            discoverer.DiscoverComplete += (sender, e) => complete.Set();

            // Waits up to 30 seconds for DiscoverComplete.
            Assert.True(complete.Wait(30000));
            FoundEventArgs printer = Assert.Single(found);
            Assert.Equal("127.0.0.2", printer.IP);
            Assert.Equal("MA2000 GX", printer.Model);
            Assert.Equal("JLRV-MA2000", printer.Hostname);
            Assert.False(discoverer.IsDiscoveryActive);
        }

        // Completions posted to a thread that runs them later, as a window's thread does.
        private class PostedLater : SynchronizationContext
        {
            public readonly BlockingCollection<Action> Posted = new BlockingCollection<Action>();

            /// <summary>
            /// Queues the callback instead of running it. The test then runs each one on its own
            /// thread, so it can choose when they happen.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                Posted.Add(() => callback(state));
            }
        }

        [Fact]
        public void DiscovererCancelledWhilePreparingFindsNothing()
        {
            DiscoveryParameters parameters = DiscoveryParameters.Default;
            parameters.Mode = DiscoveryMode.DIMODE_BY_ADDRESS;
            parameters.Addresses.Add("127.0.0.2");
            List<FoundEventArgs> found = new List<FoundEventArgs>();
            bool complete = false;
            PostedLater later = new PostedLater();

            Thread window = new Thread(() =>
            {
                // A Discoverer created on this thread finds later as its current synchronization
                // context.
                SynchronizationContext.SetSynchronizationContext(later);
                Discoverer discoverer = new Discoverer(parameters);
                discoverer.AgentFound += (sender, e) => found.Add(e);
                discoverer.DiscoverComplete += (sender, e) => complete = true;
                // Cancel is called at once after construction, before discovery has had any chance
                // to run.
                discoverer.Cancel();
            });
            window.Start();
            window.Join();
            // Take blocks until a callback has been posted. The test runs exactly two, in the
            // order they were posted, and a third would stay queued.
            later.Posted.Take()();
            later.Posted.Take()();
            // The pause leaves time for a late AgentFound, which would make found non-empty.
            Thread.Sleep(3000);

            Assert.True(complete);
            Assert.Empty(found);
        }
    }
}
