// Saves the player's progress to the game server. The server takes it only from a signed-in player; otherwise
// there is nothing to sync and the request fails.
public class RYGameSyncManager
{
    static RYGameSyncManager mGlobalRef;

    public static RYGameSyncManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYGameSyncManager();
        }
        return mGlobalRef;
    }

    public void PostUserProgressToServer()
    {
        RYServerInterface.SharedInstance().SaveProgressToServer((RYServerResponse resp) =>
        {
            RYUtilities.LogText("Game sync: progress saved " + resp.m_status);
        });
    }

    // Level results are part of the progress the server keeps.
    public void SaveLevelDataToServer()
    {
        PostUserProgressToServer();
    }
}
