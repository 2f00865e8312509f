namespace Almevia.UserInterface
{
	/// <summary>
	/// What every screen offers the interface manager: its content update and its close and back
	/// actions.
	/// </summary>
	public interface IUserInterface
	{
		void UpdateDetails(object data);
		void OnCloseButtonClick();
		void OnBackButtonClick();
	}
}
