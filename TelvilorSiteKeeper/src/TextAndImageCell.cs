/*
 * DataGridView text cell that also draws an image at its left edge. The image comes from the cell
 * itself or, when the cell has none, from its owning TextAndImageColumn, whose padding moves the
 * text clear of it. Paint draws the text first and the image over it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Telvilor.SiteKeeper
{
    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        private Image imageValue;
        private Size imageSize;

        // Constructor
        public TextAndImageCell() : base() 
        {
        }

        // Override
        public override object Clone()
        {
            // The base clone does not know these fields, and the grid builds new cells by cloning
            // the template, so they are copied here.
            TextAndImageCell cell = base.Clone() as TextAndImageCell;
            cell.imageValue = this.imageValue;
            cell.imageSize = this.imageSize;
            return cell;
        }

        public Image Image
        {
            get { 
                // The fallback applies only when the owner is a TextAndImageColumn; a detached
                // cell, or one in another column type, returns its own image, possibly null.
                if (OwningColumn != null && OwningTextAndImageColumn != null)
                { // If there is no column, there is no need in this condition. 
                  if (imageValue != null)
                  {
                      return imageValue;
                  }
                  else 
                  { // If it's null then using the image from the column.
                      return OwningTextAndImageColumn.Image;
                  }
                }
                else
                {
                    return imageValue;
                }
             }
            set { 
                if (imageValue != value)
                {
                    try
                    {
                        imageValue = value;
                        // Setting null keeps the last size.
                        if (value != null) imageSize = value.Size;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        // Override the Paint method to draw our cell.
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (this.Image != null)
            {
                // The container and clip keep the drawing inside the cell and restore the graphics
                // state afterwards.
                GraphicsContainer container = graphics.BeginContainer();

                graphics.SetClip(cellBounds);
                Rectangle imageRec = new Rectangle();
                // The image sits 3 px from the left and is centred vertically with integer
                // division: a 22 px row and a 16 px image give an offset of 3, and a 21 px row
                // gives 2; a taller image gets a negative offset and is clipped.
                imageRec.Location = new Point(cellBounds.Location.X + 3, cellBounds.Location.Y + (cellBounds.Height - Image.Height) / 2);
                imageRec.Size = new Size(Image.Width, Image.Height);
                graphics.DrawImage(this.Image, imageRec);
                graphics.EndContainer(container);
            }
        }

        private TextAndImageColumn OwningTextAndImageColumn
        {
            get
            {
                return OwningColumn as TextAndImageColumn;
            }
        }
        
    }
}
