using UnityEngine;
using System.Collections.Generic;

// The player's car on the infinite page: the car chosen in the garage, with its upgraded parts.
public class SplineWalkerForInfi : MonoBehaviour
{
    public List<Testrotation> _CarList;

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
