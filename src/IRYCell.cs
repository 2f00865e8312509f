using Almevia;

/// <summary>
/// The display states of a grid cell: sorting order, pressed, normal and disabled looks, fading,
/// and the connectors drawn toward its neighbours.
/// </summary>
public interface IRYCell
{
	void changeSortingOrder(int order);
	void enteredPressedState();
	void enteredNormalState();
	void enteredDisabledState();
	void animateAlpha(float from, float to, float inTime);
	void enableConnector(Positions p);
	void disableConnector(Positions p);
	void disableAllConnectors();
}
