/*
 * Grid cell that shows a room status as an icon: each paint maps the cell's StatusInfo value to a
 * resource image, stores it in the inherited Image property, and then lets TextAndImageCell draw
 * the text and that image.
 */
using System.Drawing;
using System.Windows.Forms;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.Properties;

namespace Telvilor.SiteKeeper.Controls
{
    public class DisplayStatusCell : TextAndImageCell
    {
        public override object Clone()
        {
            return base.Clone();
        }

        // Override the Paint method to draw our cell.
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // A null value, or one that is not a StatusInfo, throws here and the catch clears the
            // cell image; the inherited getter then falls back to the owning column's image, if it
            // has one.
            try
            {
                Image = GetRoomStatusImage((StatusInfo)value);
            }
            catch
            {
                Image = null;
            }

            // The image must be set before this call, because the base Paint reads Image to draw
            // it.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }

        private Image GetRoomStatusImage(StatusInfo value)
        {
        	Image image;
            
			// WARNING and Alert share the warning icon; UNKNOWN and any unlisted status show the
			// error icon, as ERROR does.
			switch (value.Status)
            {
                case Status.ERROR:
                    image = Resources.error;
                    break;
                case Status.Idle:
                    image = Resources.ico_idle;
                    break;
                case Status.NOTICE:
                    image = Resources.Notice;                      
                    break;
                case Status.On:
                    image = Resources.ico_on;
                    break;
                case Status.WARNING:
                    image = Resources.warning;
                    break;
                case Status.Alert:
                    image = Resources.warning;
                    break;
                case Status.UNKNOWN:
                default:
                    image = Resources.error;
                    break;
            }
            
			return image;
        }
    

    }
}
