// One infinite run's result.
public class UserInfiInfo
{
    public bool _IsSaved;
    public float _Miles;
    public int _KeyValue;
}
