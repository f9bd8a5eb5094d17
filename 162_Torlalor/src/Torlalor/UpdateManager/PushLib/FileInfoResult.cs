namespace Torlalor.UpdateManager.PushLib
{
    /// <summary>
    /// The result of checking a downloaded file against its expected size and hash. Valid is 0: a
    /// file list that checks out is reported as a single 0.
    /// </summary>
    internal enum FileInfoResult
    {
        FileInfoResultValid = 0,
        FileInfoResultDoesNotExist = 1,
        FileInfoResultIncorrectSize = 2,
        FileInfoResultIncorrectMD5 = 3
    }
}
