using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiteKeeper.Tests
{
    /// <summary>
    /// Starts each test on an empty Manager configuration with one site, records what Manager
    /// raises, and stops the stand-ins and rooms afterwards.
    /// </summary>
    public abstract class ManagerFixture : IDisposable
    {
        public const string SITE = "Site A";

        protected readonly Manager manager = Manager.Instance;
        protected readonly BlockingCollection<LogException> errors = new BlockingCollection<LogException>();
        protected readonly BlockingCollection<string> alerts = new BlockingCollection<string>();
        protected readonly AutoResetEvent pollComplete = new AutoResetEvent(false);
        protected readonly List<IDisposable> devices = new List<IDisposable>();

        protected ManagerFixture()
        {
            // Room workers report completion through the current context; a Windows Forms one
            // left by another test would wait for a message loop.
            SynchronizationContext.SetSynchronizationContext(null);
            manager.ClearConfiguration();
            manager.AddSite(SITE);
            manager.DeviceRequestErrorEvent += OnError;
            manager.DeviceRequestCompleteEvent += OnComplete;
            manager.DeviceAlertResponseEvent += OnAlert;
        }

        protected KNetStandIn StartDevice(string address, string options = "")
        {
            KNetStandIn device = new KNetStandIn(address, options);
            devices.Add(device);
            return device;
        }

        /// <summary>
        /// Adds a room and polls it once through Manager, waiting for the poll to end.
        /// </summary>
        protected Room AddAndPoll(string ip, string password = "")
        {
            Room room = manager.AddRoom(SITE, ip, "Description", "Room " + ip, password);
            manager.PollRoom(ip, true);
            Assert.True(pollComplete.WaitOne(30000), "The poll did not end.");
            return room;
        }

        protected LogException NextError(int seconds = 20)
        {
            LogException error;
            Assert.True(errors.TryTake(out error, seconds * 1000), "No DeviceRequestErrorEvent.");
            return error;
        }

        private void OnError(LogException exc)
        {
            errors.Add(exc);
        }

        private void OnComplete()
        {
            pollComplete.Set();
        }

        private void OnAlert(string ip, string alertGroup, StatusInfo alertType, int severity)
        {
            alerts.Add(string.Join("|", ip, alertGroup, alertType.Status, alertType.Description, alertType.Port, severity));
        }

        public virtual void Dispose()
        {
            manager.DeviceRequestErrorEvent -= OnError;
            manager.DeviceRequestCompleteEvent -= OnComplete;
            manager.DeviceAlertResponseEvent -= OnAlert;
            manager.ClearConfiguration();
            foreach (IDisposable device in devices)
                device.Dispose();
        }
    }
}
