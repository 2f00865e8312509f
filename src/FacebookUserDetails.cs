/// <summary>
/// The logged-in Facebook user as RYFacebookManager reads it: id, first name and gender.
/// </summary>
public class FacebookUserDetails
{
	public string mFbID;
	public string mFirstName;
	public string mGender;
}
