// Keys won or spent, waiting for UserDataManager to add them to the player.
public class UserKeyInfo
{
    public bool _IsSaved;
    public int _KeyMoney;
}
