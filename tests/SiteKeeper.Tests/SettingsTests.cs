/*
 * Checks configuration settings and e-mail notifications. The settings dialog writes into Manager,
 * a saved configuration loads back unchanged, notifications filter alerts by IP, alert group and
 * alert type, and mail goes out through a local SMTP server. Edits in the recipient grid show up
 * in Manager at once, before Apply or Cancel. The last test starts a Python aiosmtpd server on
 * port 25 and reads the messages it prints.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Dialogs;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.Settings;
using Telvilor.SiteKeeper.Settings.Exceptions;
using Xunit;

namespace SiteKeeper.Tests
{
    public class SettingsTests : ManagerFixture
    {
        public SettingsTests()
        {
            // Creating the dialog would otherwise install a Windows Forms synchronization context
            // on the test thread, which the fixture clears because room workers report completion
            // through the current context.
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        private static SMTPSettings LocalSmtp()
        {
            return new SMTPSettings { Server = "127.0.0.1", FromAddress = "sitekeeper@localhost" };
        }

        [Fact]
        public void SettingsHoldAfterSaveAndOpen()
        {
            using (SettingsDialog dialog = new SettingsDialog())
            {
                dialog.Show();
                dialog.tabSettings.SelectedTab = dialog.tabEmail;
                dialog.nudHandshakeInterval.Value = 7;
                dialog.nudReceiveTimeout.Value = 20;
                dialog.nudDevicePort.Value = 50001;
                dialog.cbxMinimizeToTray.Checked = false;
                dialog.smtpSettings.Refresh(LocalSmtp());
                dialog.btnAddEmail.PerformClick();
                dialog.EditRecipient(0, dialog.colEmail.Index, "admin@localhost");
                dialog.EditRecipient(0, dialog.colIPs.Index, "127.0.0.2, 127.0.0.3");
                dialog.EditRecipient(0, dialog.colSeverity.Index, "High");
                dialog.Apply();
            }
            MemoryStream file = new MemoryStream();
            // Saving to a MemoryStream keeps the round trip in memory. Position is reset before
            // each load so that every load reads the file from its start.
            manager.SaveConfiguration(file);
            manager.ClearConfiguration();
            file.Position = 0;
            manager.LoadConfiguration(file);
            // Loaded again, the file's one recipient stays one.
            file.Position = 0;
            manager.LoadConfiguration(file);

            Assert.Equal(7, manager.ConfigurationHandshakeInterval);
            Assert.Equal(20, manager.ConfigurationReceiveTimeout);
            Assert.Equal(50001, manager.ConfigurationDevicePort);
            Assert.False(manager.ConfigurationMinimizeToSysTry);
            // Assert.Equal compares a fresh LocalSmtp() with the loaded settings, so the test
            // expects SMTPSettings to compare by value.
            Assert.Equal(LocalSmtp(), manager.ConfigurationSMTPSettings);
            EmailNotification notification = manager.GetEmailNotification().Single();
            Assert.Equal("admin@localhost", notification.EMail);
            Assert.Equal("127.0.0.2, 127.0.0.3", notification.IpsGridBinding);
            Assert.Equal(SeverityType.High, notification.Severity);
        }

        [Fact]
        public void AllSetsTheFlagAndCancelDropsTheEdits()
        {
            manager.AddEmailNotification("saved@localhost");
            // The test expects Cancel to return to the list as it stands after this call: one
            // recipient with all alert types.
            manager.SetEmailConfiguration();
            using (SettingsDialog dialog = new SettingsDialog())
            {
                dialog.Show();
                dialog.tabSettings.SelectedTab = dialog.tabEmail;
                dialog.EditRecipient(0, dialog.colAlertGroups.Index, "POWER");
                Assert.False(manager.GetEmailNotification()[0].AllAlertGroups);
                Assert.Equal("POWER", manager.GetEmailNotification()[0].AlertGroupBinding);
                // Typing "all" sets AllAlertGroups rather than storing the word as a group.
                dialog.EditRecipient(0, dialog.colAlertGroups.Index, "all");
                Assert.True(manager.GetEmailNotification()[0].AllAlertGroups);
                dialog.EditRecipient(0, dialog.colAlertTypes.Index, "WARNING");
                dialog.btnAddEmail.PerformClick();
                // The added row reaches Manager at once, before Apply or Cancel.
                Assert.Equal(2, manager.GetEmailNotification().Count);

                dialog.btnCancel.PerformClick();
            }
            EmailNotification notification = manager.GetEmailNotification().Single();
            Assert.True(notification.AllAlertTypes);
        }

        [Fact]
        public void NotificationsMatchByIPGroupAndTypeAndGiveTheHighestSeverity()
        {
            EmailNotification notification = new EmailNotification("a@localhost");
            Assert.True(notification.ContainsAlert("WARNING", "POWER", "127.0.0.2"));
            notification.AllIps = false;
            notification.IPs.Add("127.0.0.2");
            notification.AllAlertGroups = false;
            notification.AlertGroups.Add("POWER");
            notification.AllAlertTypes = false;
            notification.AlertTypes.Add("WARNING");
            // A new notification matches any IP, group and type. Once restricted, an alert matches
            // only when its IP, group and type are all in their lists; each check below changes
            // just one of them.
            Assert.True(notification.ContainsAlert("WARNING", "POWER", "127.0.0.2"));
            Assert.False(notification.ContainsAlert("WARNING", "POWER", "127.0.0.3"));
            Assert.False(notification.ContainsAlert("WARNING", "LAMPHOUR", "127.0.0.2"));
            Assert.False(notification.ContainsAlert("ERROR", "POWER", "127.0.0.2"));

            StatusInfo alert = new StatusInfo();
            alert.SetValue("WARNING,Lamp hot");
            Assert.Equal(SeverityType.Information, manager.SendMails(alert, "127.0.0.2", "POWER"));
            manager.AddEmailNotification("normal@localhost");
            manager.SetNotificationSeverity(SeverityType.Normal, 0);
            manager.AddEmailNotification("high@localhost");
            manager.SetNotificationSeverity(SeverityType.High, 1);
            manager.SetNotificationIPs(false, new[] { "127.0.0.3" }.ToList(), 1);
            manager.SetEmailConfiguration();
            Assert.Equal(SeverityType.Normal, manager.SendMails(alert, "127.0.0.2", "POWER"));
            Assert.Equal(SeverityType.High, manager.SendMails(alert, "127.0.0.3", "POWER"));
        }

        [Fact]
        public void MailThatCannotGoOutThrows()
        {
            EmailNotification notification = new EmailNotification("a@localhost");
            // The fifth argument is the SMTP server and the sixth the sender address. This call
            // leaves the server empty, and the next leaves the sender empty.
            Assert.Throws<EmailNotificationException>(() => notification.Send("WARNING", "Hall", "127.0.0.2", "POWER", "", "sitekeeper@localhost", false, "", "", false));
            Assert.Throws<EmailNotificationException>(() => notification.Send("WARNING", "Hall", "127.0.0.2", "POWER", "127.0.0.1", "", false, "", "", false));
            // No SMTP server listens on 127.0.0.5.
            Assert.Throws<EmailNotificationException>(() => notification.Send("WARNING", "Hall", "127.0.0.2", "POWER", "127.0.0.5", "sitekeeper@localhost", true, "admin", "secret", false));
        }

        [Fact]
        public void AlertOfTheStandInIsMailedThroughTheLocalSmtpServer()
        {
            BlockingCollection<string> mail = new BlockingCollection<string>();
            // -u keeps Python's output unbuffered, so each printed mail line arrives at once. -n
            // stops aiosmtpd from switching user, and -l sets the listen address.
            Process smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:25")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            smtp.OutputDataReceived += (sender, e) => { if (e.Data != null) mail.Add(e.Data); };
            smtp.BeginOutputReadLine();
            try
            {
                KNetStandIn device = StartDevice("127.0.0.2", "--power on");
                // The SMTP settings point at the server started above, and the one recipient
                // matches every alert by default.
                manager.ConfigurationSMTPSettings = LocalSmtp();
                manager.AddEmailNotification("admin@localhost");
                manager.SetEmailConfiguration();
                AddAndPoll("127.0.0.2");
                System.Threading.Thread.Sleep(1000);

                device.Type("PROJECTOR,POWER,WARNING,Lamp hot");

                string text = string.Empty, line;
                DateTime end = DateTime.Now.AddSeconds(20);
                // Lines are read until the HTML body closes or 20 s pass. Math.Max keeps the
                // timeout at zero or above once the deadline is past, since TryTake rejects
                // negative values other than -1.
                while (!text.Contains("</html>") && mail.TryTake(out line, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                    text += line.TrimEnd('=') + "\n";
                Assert.Contains("admin@localhost", text);
                Assert.Contains("WARNING (Lamp hot)", text);
                Assert.Contains("127.0.0.2", text);
                Assert.Contains("POWER", text);
                // The room name comes from AddAndPoll, which names each room "Room " plus its IP.
                Assert.Contains("Room 127.0.0.2", text);
            }
            finally
            {
                // The server is stopped even when an assertion fails, so port 25 is free again
                // afterwards.
                smtp.Kill();
                smtp.WaitForExit();
            }
        }
    }
}
