namespace Telvilor.SiteKeeper.RoomManagement
{
    /// <summary>
    /// The main display's lamp use, e.g. "75 % 1500H", with its status.
    /// </summary>
    public class LampHourInfo
    {
        public Status Status { get; set; }

        public string Description { get; set; }

        public void SetValue(Status status, string description)
        {
            Status = status;
            Description = description;
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
