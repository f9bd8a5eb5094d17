/*
 * Holds keys for the log messages about the update manager's own locks, mutexes and version
 * parsing. Each value repeats its constant's name, so the constant and the key it names always
 * read the same.
 */
namespace Torlalor.UpdateManager.UpdateModel
{
    /// <summary>Keys of the INSITE product's log messages in LogMessages.resx.</summary>
    internal static class UpdateModelLogMessages
    {
        public const string IM_CHECKING_IF_UPDATEMANAGER_IS_ALREADY_RUNNING = "IM_CHECKING_IF_UPDATEMANAGER_IS_ALREADY_RUNNING";
        public const string IM_CHECKING_IF_UPDATEMANAGER_LOCKED = "IM_CHECKING_IF_UPDATEMANAGER_LOCKED";
        public const string IM_CLEANING_UP_MUTEXES = "IM_CLEANING_UP_MUTEXES";
        public const string IM_ERR_PARSING_INSITE_VERSION = "IM_ERR_PARSING_INSITE_VERSION";
        public const string IM_FEATUREPACK_UNLOCKING_UPDATE_MANAGER = "IM_FEATUREPACK_UNLOCKING_UPDATE_MANAGER";
        public const string IM_LOCKING_UPDATEMANAGER = "IM_LOCKING_UPDATEMANAGER";
    }
}
