/*
 * Two coroutines animate the object's uniform scale. OnFeverSphere grows it from zero up to
 * _MaxScale, and OffFeverSphere shrinks it from its current size down to zero and then deactivates
 * the object. Each coroutine first stops the other by name, and Unity only stops coroutines that
 * way if they were started by their string name. When the sphere enters a FeverItem that has not
 * yet spawned, it has GameManager create a component item at that spot.
 */
using UnityEngine;
using System.Collections;

// The sphere around the player during fever: it grows, drops fever parts on the map's FeverItem points it
// reaches, and shrinks away when fever ends.
public class FeverCollider : MonoBehaviour
{
    public float _MaxScale = 1f;
    public float _Speed = 2f;

    IEnumerator OnFeverSphere()
    {
        StopCoroutine("OffFeverSphere");
        Transform trans = transform;
        float scale = 0f;
        while (scale < _MaxScale)
        {
            scale = Mathf.Min(scale + Time.smoothDeltaTime * _Speed, _MaxScale);
            trans.localScale = Vector3.one * scale;
            yield return null;
        }
    }

    IEnumerator OffFeverSphere()
    {
        StopCoroutine("OnFeverSphere");
        Transform trans = transform;
        float scale = trans.localScale.x;
        while (scale > 0f)
        {
            scale -= Time.smoothDeltaTime * _Speed;
            if (scale < 0f) scale = 0f;
            trans.localScale = Vector3.one * scale;
            yield return null;
        }
        gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider col)
    {
        FeverItem item = col.gameObject.GetComponent<FeverItem>();
        // The _IsCreate flag lets each FeverItem spawn an item at most once, even if the sphere
        // enters it again.
        if (item != null && !item._IsCreate)
        {
            item._IsCreate = true;
            MonoSingleton<GameManager>.instance.CreateComponentItem(col.gameObject.transform.position, true);
        }
    }
}
