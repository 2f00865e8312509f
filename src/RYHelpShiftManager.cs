// The game's Helpshift support desk. This device has no such service, so the help button opens nothing.
public class RYHelpShiftManager
{
    static RYHelpShiftManager mGlobalRef;

    public static RYHelpShiftManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYHelpShiftManager();
        }
        return mGlobalRef;
    }

    public void OnClickHelpButton()
    {
        RYUtilities.LogText("Helpshift: no support service on this device");
    }
}
