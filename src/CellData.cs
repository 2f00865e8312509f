/// <summary>
/// One cell of the in-game booster tray (ScrollView): the integer value of the unlocked booster it shows.
/// </summary>
public class CellData
{
    public int cellID;
}
