/*
 * Checks that typing into two of the four octet boxes of the log filter's address control yields
 * those octets, with blanks for the untouched two. It also checks the pattern the filter builds
 * from them, where every octet gets a trailing `%` and a blank octet becomes just `%`.
 */
using System.Linq;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Controls;
using Xunit;

namespace SiteKeeper.Tests
{
    public class IPAddressControlTests
    {
        [Fact]
        public void LogFilterTakesTheOctetsTyped()
        {
            using (LogFilterControl control = new LogFilterControl())
            {
                control.OnFilterChange += () => { };
                IPAddressControl address = control.Controls.OfType<IPAddressControl>().Single();
                IPOctetMaskedTextBox[] octets = address.Controls.OfType<IPOctetMaskedTextBox>().ToArray();
                Assert.Equal(4, octets.Length);
                // Only the fourth box is flagged as the last octet.
                Assert.True(octets[3].LastOctet);

                octets[0].Text = "127";
                octets[3].Text = "5";

                Assert.Equal(new[] { "127", "", "", "5" }, address.IPOctets);
                Assert.Equal("127%.%.%.5%", control.GetFilter().IP);
            }
        }
    }
}
