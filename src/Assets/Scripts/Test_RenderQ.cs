/*
 * Makes the first renderer draw one queue slot after the second, once at startup.
 */
using UnityEngine;

public class Test_RenderQ : MonoBehaviour
{
    public Renderer _one;
    public Renderer _Two;
	
	void Start () 
    {
        _one.material.renderQueue = _Two.material.renderQueue + 1;
    }
}
