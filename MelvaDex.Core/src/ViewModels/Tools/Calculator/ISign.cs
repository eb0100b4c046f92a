namespace MelvaDex.Core.ViewModels.Tools.Calculator
{
    /// <summary>
    /// Marks the signs Add and Sub, which may follow another operator.
    /// </summary>
    public interface ISign
    {
    }
}
