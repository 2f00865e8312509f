/*
 * Counts down to a starter pack end time stored in PlayerPrefs under "starterpack_end_time" as the
 * string form of a DateTime.ToBinary value. StartUpdateTimer must run first; TimerUpdate is then
 * called repeatedly, sends the remaining time each tick and raises the completion event once.
 */
using System ;
using Almevia.UserInterface;

public class RYStarterPackLocalManager : IDisposable
{
	private static RYStarterPackLocalManager m_manger;
	private DateTime endDate;
	private TimeSpan remainingDays;
	private bool updateOfferPackTimer;
    
	public static RYStarterPackLocalManager SharedInstance() 
	{ 
		if (m_manger == null) 
		{ 
			m_manger = new RYStarterPackLocalManager(); 
		} 
		return m_manger; 
	} 

    public void StartUpdateTimer()
    {
        // Does not reread while running; an end time already in the past leaves the timer off.
        if (updateOfferPackTimer == false)
        {
            // A stored value that is not an integer makes Convert.ToInt64 throw.
            var getEndDate = Convert.ToInt64(UnityEngine.PlayerPrefs.GetString("starterpack_end_time"));
            endDate = DateTime.FromBinary(getEndDate);
            remainingDays = endDate.Subtract(System.DateTime.Now);
            if (remainingDays.TotalSeconds > 0)
            {
                updateOfferPackTimer = true;
            }
        }
       
    }
	public void TimerUpdate()
	{
		if(updateOfferPackTimer == true)
		{
			remainingDays = endDate.Subtract(System.DateTime.Now);
			if(remainingDays.TotalSeconds > 0)
			{
				GameEventManager.Instance.onEventUpdateLocalStarterPackTimer(RYUtilities.timeDisplay(remainingDays));
			}
			else
			{
				GameEventManager.Instance.onEventCompleateLocalStarterPackTimer();
				updateOfferPackTimer = false;
			}
		}
	}

	public void Dispose()
	{
	}

}
