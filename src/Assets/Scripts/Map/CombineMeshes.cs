using UnityEngine;

/// <summary>
/// Start is empty, so attaching this does nothing at runtime.
/// </summary>
public class CombineMeshes : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
}
