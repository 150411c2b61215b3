namespace BelnoRen.Views
{
    /// <summary>
    /// Is this path ok?
    /// </summary>
    /// <param name="path">The path to validate</param>
    /// <param name="errorMsg">A possible error message that should be shown if not OK</param>
    /// <returns>True if the path is OK</returns>
    public delegate bool ValidateFolder(string path, out string errorMsg);
}
