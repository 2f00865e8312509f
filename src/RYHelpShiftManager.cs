// The game's Helpshift support desk. It answers in place of that outside service, which has no stand-in in stubs/:
// the help button opens nothing.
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
