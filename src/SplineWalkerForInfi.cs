using UnityEngine;
using System.Collections.Generic;

// The player's car on the infinite page: the car chosen in the garage, with its upgraded parts, driving round the
// page's road.
public class SplineWalkerForInfi : MonoBehaviour
{
    public BezierSpline spline;
    public List<Testrotation> _CarList;
    public float duration = 10f;
    public float progress;

    void Update()
    {
        progress += Time.smoothDeltaTime / duration;
        if (progress > 1f)
        {
            progress -= 1f;
        }

        Vector3 position = spline.GetPoint(progress);
        transform.localPosition = position;
        transform.LookAt(position + spline.GetDirection(progress));
    }

    public void SetCostomParts()
    {
        for (int i = 0; i < _CarList.Count; i++)
        {
            _CarList[i].SetCostomParts();
        }
    }

    public void SetInfinityLobbyCar(CarNum num)
    {
        for (int i = 0; i < _CarList.Count; i++)
        {
            _CarList[i].gameObject.SetActive(i == (int)num);
        }
    }
}
