/// <summary>
/// Asks the player to rate the app when its trigger's condition is met.
/// </summary>
public class RateApp
{
    private string appID = string.Empty;

    private static RateApp s_instance;

    public static RateApp instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new RateApp();
            }
            return s_instance;
        }
    }

    public void SetAppID(string appID)
    {
        this.appID = appID;
    }

    // The prompt shows on every count-th occurrence of the trigger (only the first when repeat is
    // false); the count is saved across launches.
    public void SetPromptCondition(string trigger, int count, bool repeat)
    {
        EventTrigger.instance.SetTriggerCondition(trigger, 0, count, repeat, true, () => {
            NativeBridge.instance.RateApp(appID);
        });
    }
}
