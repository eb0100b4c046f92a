namespace MelvaDex.Core.ViewModels.Start.Intro
{
    /// <summary>
    /// Marks the pages of the intro pager.
    /// </summary>
    public interface IIntroPageViewModel
    {
    }
}
