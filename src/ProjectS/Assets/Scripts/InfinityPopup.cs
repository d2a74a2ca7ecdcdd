using UnityEngine;

// The infinite run's result: the miles driven and the keys earned.
public class InfinityPopup : MonoBehaviour
{
    public UILabel _MileText;
    public Transform _MileUnitObj;
    public UILabel _KeyText;

    public int _KeyValue;
    public int _AddKey = -1;

    void OnEnable()
    {
        MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INGAME_RESULT; //back key state
    }

    // The unit after the miles moves right as the number widens, as InfinitePage places its best miles.
    public void SetMileTxt_PosSetting(string mile, float miles)
    {
        _MileText.text = mile;

        Vector3 temp_pos = _MileUnitObj.localPosition;
        if (miles >= 1000)
            temp_pos.x = 115.8f;
        else if (miles >= 100)
            temp_pos.x = 70.3f;
        else if (miles >= 10)
            temp_pos.x = 39.2f;
        else
            temp_pos.x = 15.1f;

        _MileUnitObj.localPosition = temp_pos;
    }

    public void SetKeyTxt(string key)
    {
        _KeyText.text = key;
    }
}
