using System.Drawing;
using System.Windows.Forms;

namespace Telvilor.SiteKeeper
{
    public class TextAndImageColumn : DataGridViewTextBoxColumn
    {
        private Image imageValue;
        private Size imageSize;

        // Constructor
        public TextAndImageColumn() : base()
        {
            // Create the cell that we can type in
            // a string and include an image too.
            this.CellTemplate = new TextAndImageCell();
        }

        // Override
        public override object Clone()
        {
            TextAndImageColumn c = base.Clone() as TextAndImageColumn;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        public Image Image
        {
            get { return imageValue; }
            set {
                if (Image != value)
                {
                    imageValue = value;
                    imageSize = value != null ? value.Size : Size.Empty;
                    // The padding is the image width plus 6, leaving 3 px before and after the
                    // image, e.g. 16 px gives 22; no image gives 6.
                    this.DefaultCellStyle.Padding = new Padding(imageSize.Width + 6, 0, 0, 0);
                }
            }

        }

        private TextAndImageCell TextAndImageCellTemplate
        {
            get
            {
                return this.CellTemplate as TextAndImageCell;
            }
        }

        internal Size ImageSize
        {
            get
            {
                return imageSize;
            }
        }
    }
}
