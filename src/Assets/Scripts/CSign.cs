/*
 * After each frame's updates, returns the sign to the map pool once its z reaches -10 or below.
 */
using UnityEngine;

public class CSign : MonoBehaviour 
{
    Transform Trans;

    // Use this for initialization
    void Awake () 
    {
        Trans = gameObject.transform;
    }

    void LateUpdate()
    {
        //remove map
        if (Trans.position.z <= -10f)
        {
            MapPoolManager.instance.Remove(gameObject, this.name);
        }
    }
}
