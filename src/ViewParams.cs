/// <summary>
/// Base type for what a view is opened with.
/// </summary>
public class ViewParams
{
}
