namespace Telvilor.SiteKeeper
{
    /// <summary>
    /// A window or control that sets its texts from LocalizationSiteKeeper.
    /// </summary>
    public interface ILocalazible
    {
        void Localize();
    }
}
