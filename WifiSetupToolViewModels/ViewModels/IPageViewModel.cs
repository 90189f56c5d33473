namespace Jalrovik.CSharp.Common.ViewModels
{
    /// <summary>
    /// A page of the wizard: the main window and the discovery window show one at a time.
    /// </summary>
    public interface IPageViewModel
    {
        /// <summary>
        /// Fixed display name identifying the page.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Hook to reset page state; may do nothing.
        /// </summary>
        void Reinitialize();
    }
}
