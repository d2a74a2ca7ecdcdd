using System.Collections.Generic;
using UnityEngine;

// The player's car in the VS lobby: the model of the car in use.
public class MultiLobbyMyCar : MonoBehaviour
{
    public List<GameObject> _CarList; // by CarNum

    public void SetMultiLobbyCar(CarNum num)
    {
        for (int i = 0; i < _CarList.Count; i++)
        {
            // Only the car whose index equals the CarNum value is active. A value outside the list
            // hides all of them.
            _CarList[i].SetActive(i == (int)num);
        }
    }
}
