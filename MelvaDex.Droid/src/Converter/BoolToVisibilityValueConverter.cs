namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// The same as BoolToViewStateValueConverter: true shows the view, false removes it.
    /// </summary>
    public class BoolToVisibilityValueConverter : BoolToViewStateValueConverter {
    }
}
