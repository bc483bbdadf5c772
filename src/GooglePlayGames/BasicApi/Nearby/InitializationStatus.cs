/*
 * Nearby initialization results, with Success as 0.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public enum InitializationStatus
    {
        Success = 0,

        VersionUpdateRequired = 1,

        InternalError = 2
    }
}
