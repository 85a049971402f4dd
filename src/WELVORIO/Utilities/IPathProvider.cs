namespace WELVORIO.Utilities
{
    /// <summary>
    /// Folders the device gives the app: images (the company logo, photos) and log files.
    /// </summary>
    public interface IPathProvider
    {
        string AppImageFolderPath { get; }
        string LogFolderPath { get; }
    }
}
