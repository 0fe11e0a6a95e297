/*
 * Grid column that uses DisplayStatusCell as its template, so its cells paint StatusInfo values as
 * status icons.
 */
namespace Telvilor.SiteKeeper.Controls
{
    public class DisplayStatusColumn : TextAndImageColumn
    {
        public DisplayStatusColumn()
        {
            this.CellTemplate = new DisplayStatusCell();
        }

        public override object Clone()
        {
            return base.Clone();
        }
    }
}
