// One VS race's result.
public class MultiUserInfo
{
    public bool _IsSaved;
    public int _Score;
    public int _KeyMoney;
}
