/*
 * Shows an icon beside the severity text in a grid column. The column uses AlertSeverityCell as
 * its cell template. Each time a cell paints, it parses its value into SeverityType and picks a
 * resource image, and then the base cell draws the text and the image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Telvilor.SiteKeeper.Settings;
using Telvilor.SiteKeeper.Properties;

namespace Telvilor.SiteKeeper.Controls
{
    public class AlertSeverityColumn : TextAndImageColumn
    {
        public AlertSeverityColumn()
        {
            this.CellTemplate = new AlertSeverityCell();
        }

        public override object Clone()
        {
            return base.Clone();
        }
    }

    public class AlertSeverityCell : TextAndImageCell
    {
        public override object Clone()
        {
            return base.Clone();
        }

        protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            try
            {
                // A null value throws on ToString, and the catch turns that into no image instead
                // of a failed paint.
                this.Image = GetSeverityCellImage(value.ToString());
            }
            catch
            {
                this.Image = null;
            }

            base.Paint(graphics,clipBounds,cellBounds,rowIndex, cellState,value,formattedValue, errorText, cellStyle,advancedBorderStyle,paintParts);

        }

        private Image GetSeverityCellImage(string severity)
        {
            Image result;
            SeverityType result_sev = SeverityType.Unknown;
            try
            {
                // Enum.Parse matches by name, case-sensitively, or by number. Text that fails to
                // parse, such as "normal" in lower case, leaves Unknown and so falls to the
                // default image.
                result_sev = (SeverityType)Enum.Parse(typeof(SeverityType), severity);
            }
            catch { }

            switch (result_sev)
            {
                case SeverityType.Normal:
                    result = Resources.normal;
                    break;
                case SeverityType.High:
                    result = Resources.High;
                    break;
                // Unknown and every severity other than Normal and High share this image.
                default:
                    result = Resources.Any;
                    break;
            }
            return result;
        }
    }
}
