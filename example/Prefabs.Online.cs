// The prefabs only the VS race asks for: its traffic cars and the finish line.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterOnline()
    {
        GamePools["CarMulti"] = new[] { Car("Taxi_Slip", typeof(AI_Slip)), Car("Army_Destroy", typeof(AI_Slow)) };
        foreach (GameObject car in GamePools["CarMulti"]) FillAsset(car);
        Make("Prefabs/UI/finish_line");
    }
}
