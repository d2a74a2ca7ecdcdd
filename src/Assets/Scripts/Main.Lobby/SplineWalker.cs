using UnityEngine;
using System.Collections.Generic;

// The player's car on the stage map: the car chosen in the garage, with its upgraded parts, standing on the road where
// the player's last stage is (StageMapPos).
public class SplineWalker : MonoBehaviour
{
    public BezierSpline spline;
    public List<Testrotation> _CarList;
    public float progress;

    public void SetCostomParts()
    {
        for (int i = 0; i < _CarList.Count; i++)
        {
            _CarList[i].SetCostomParts();
        }
    }

    public void SetStageLobbyCar(CarNum num)
    {
        for (int i = 0; i < _CarList.Count; i++)
        {
            _CarList[i].gameObject.SetActive(i == (int)num);
        }

        progress = MonoSingleton<GameDataManager>.instance._StageMapPosData[MonoSingleton<UserDataManager>.instance.GetUserLastStage()]._progressvalue;

        Vector3 position = spline.GetPoint(progress);
        transform.localPosition = position;
        transform.LookAt(position + spline.GetDirection(progress));
    }
}
