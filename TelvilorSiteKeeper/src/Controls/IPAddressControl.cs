using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    /// <summary>
    /// Four IPOctetMaskedTextBox octets joined into one address box: the caret moves between
    /// octets as they fill, and any change raises IPChanged.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        public delegate void IPChangedDelegate();

        public event IPChangedDelegate IPChanged;

        private readonly IPOctetMaskedTextBox[] octets = new IPOctetMaskedTextBox[4];

        /// <summary>
        /// The four octets' texts, an empty octet as an empty string.
        /// </summary>
        public List<string> IPOctets
        {
            get { return octets.Select(x => x.Text.Trim()).ToList(); }
        }

        public IPAddressControl()
        {
            for (int i = 0; i < octets.Length; i++)
            {
                int index = i;
                IPOctetMaskedTextBox octet = new IPOctetMaskedTextBox();
                octet.BorderStyle = BorderStyle.None;
                octet.Location = new Point(4 + i * 36, 2);
                octet.Size = new Size(28, 16);
                octet.LastOctet = i == octets.Length - 1;
                octet.MoveToNextOctet += () => MoveTo(index + 1, 0);
                octet.MoveToPreviousOctet += () => MoveTo(index - 1, -1);
                octet.PassValueToNextOctet += value => PassValue(index + 1, value);
                octet.TextChanged += (sender, e) => { if (IPChanged != null) IPChanged(); };
                octets[i] = octet;
                Controls.Add(octet);
                if (i > 0)
                    Controls.Add(new Label { Text = ".", Location = new Point(i * 36 - 4, 2), Size = new Size(6, 16) });
            }
            BackColor = SystemColors.Window;
            Size = new Size(152, 20);
        }

        /// <summary>
        /// Puts the caret into octet index at caret, -1 meaning the octet's end.
        /// </summary>
        private void MoveTo(int index, int caret)
        {
            if (index < 0 || index >= octets.Length)
                return;
            octets[index].Focus();
            octets[index].SelectionStart = caret < 0 ? octets[index].Text.Length : caret;
            octets[index].SelectionLength = 0;
        }

        /// <summary>
        /// The value is the key's name ("D5", "NumPad5"): its digit starts the next octet.
        /// </summary>
        private void PassValue(int index, string value)
        {
            if (index >= octets.Length || string.IsNullOrEmpty(value))
                return;
            octets[index].Text = value.Substring(value.Length - 1);
            MoveTo(index, -1);
        }
    }
}
