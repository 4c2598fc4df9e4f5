namespace Presentation.Utils
{
    public interface IRefreshListener
    {
        /// <summary>
        /// To show or hide a indicator
        /// </summary>
        /// <param name="show">true to show, false to stop showing</param>
        void ShowIndicator(bool show);
    }
}
