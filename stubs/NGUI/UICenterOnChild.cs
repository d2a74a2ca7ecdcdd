// Stand-in for NGUI's UICenterOnChild: on a scroll view's content, brings a chosen child to the view's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    // Moves this content so that the target's local x/y land at the centre (the content's parent origin).
    public void CenterOn(Transform target)
    {
        Vector3 p = target.localPosition;
        transform.localPosition = new Vector3(-p.x, -p.y, transform.localPosition.z);
    }
}
