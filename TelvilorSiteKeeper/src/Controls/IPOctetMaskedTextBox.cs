/*
 * Makes a three-digit box for one part of an address that hands caret movement to its neighbours
 * through events. Arrow keys, Backspace at the start and separator keys raise MoveToNextOctet or
 * MoveToPreviousOctet. A digit typed into a full box is passed on with PassValueToNextOctet. The
 * control never moves focus itself: the owner of the boxes subscribes to these events to do that,
 * and a handled key is swallowed even when nobody subscribes.
 */
using System;
using System.Windows.Forms;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class IPOctetMaskedTextBox : MaskedTextBox
    {
        /// <summary>
        /// The owner sets this on the final box. Only OnKeyUp reads it, to keep the caret from
        /// sitting past the text after Right.
        /// </summary>
        private bool lastOctet;

        public bool LastOctet
        {
            get
            {
                return lastOctet;
            }
            set
            {
                lastOctet = value;
            }
        }
        public event MoveOctetDelegate MoveToNextOctet;
        public event MoveOctetDelegate MoveToPreviousOctet;
        public event PassValueToNextOctetDelegate PassValueToNextOctet;

        public IPOctetMaskedTextBox() : base()
        {
            InitializeComponent();
            // The mask gives three required digit positions with a space prompt, so an empty box
            // shows blanks and each position accepts only 0–9.
            this.Mask = "000";
            this.PromptChar = ' ';
            this.ResetOnPrompt = false;
            this.ResetOnSpace = false;
            this.AllowPromptAsInput = false;
            this.TextAlign = HorizontalAlignment.Center;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right && this.SelectionStart >= this.Text.Length)
            {
                if (MoveToNextOctet != null)
                    MoveToNextOctet();
                // Returning without calling the base keeps the key from reaching the text box,
                // whether or not there is a subscriber.
                return;
            }

            // When the box is full and the caret is at the end, a top-row digit (D0–D9) or numpad
            // digit (NumPad0–NumPad9) goes to the next octet. The value passed is the key name,
            // such as "D5" or "NumPad5", not the bare digit.
            if (this.Text.Length == 3 && this.SelectionStart == 3)
            {
                if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
                {
                    if (PassValueToNextOctet != null) PassValueToNextOctet(e.KeyData.ToString());
                        return;
                }
            }

            // At the leftmost caret position, Left always leaves the box. Backspace leaves only
            // when nothing is selected, so selected text is still deleted.
            if (this.SelectionStart == 0)
            {
                if (e.KeyCode == Keys.Left)
                {
                    if(MoveToPreviousOctet!=null)
                        MoveToPreviousOctet();
                    return;
                }
                else if (e.KeyCode == Keys.Back && this.SelectionLength == 0)
                {
                    if (MoveToPreviousOctet != null)
                        MoveToPreviousOctet();
                    return;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Space, the main period key and the numpad decimal key act as separators. They move
            // on at key-up and never reach base.OnKeyUp.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
            {
                if (MoveToNextOctet != null)
                    MoveToNextOctet();
            }
            else
            {
                if (e.KeyCode == Keys.Right && LastOctet)
                {
                    if (this.SelectionStart > this.Text.Length)
                    {
                        this.SelectionStart = this.Text.Length;
                        return;
                    }

                }
                base.OnKeyUp(e);
            }
        
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // An empty box puts the caret at the first position, so typing starts there wherever
            // the box was clicked.
            if (this.Text.Length == 0)
                this.SelectionStart = 0;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (this.Text.Length == 0)
                this.SelectionStart = 0;
            base.OnMouseUp(mevent);
        }

        public delegate void MoveOctetDelegate();
        public delegate void PassValueToNextOctetDelegate(string value);
    }
}
