/*
 * Nodes for a doubly linked list of scroll-list items, each tying a data index to a GameObject
 * whose cUIScrollListBase points back at the item.
 */
using UnityEngine;

public class ListItemBase
{
    public ListItemBase Prev;
    public ListItemBase Next;
    public ListItemBase()
    {
        Prev = Next = null;
    }
}

public class UIListItem : ListItemBase
{
    public int Index;
    public GameObject Target;
    public UIListItem()
    {
        Index = -1;
        Target = null;
    }
    public void SetIndex(int index)
    {
        // Passing the current index does nothing; a new index also re-links the target's component
        // to this item.
        if (Index != index)
        {
            Index = index;
            if (Target != null)
            {
                cUIScrollListBase cbase = Target.GetComponent<cUIScrollListBase>();
                cbase.ListItem = this;
            }
        }
    }
};

public class cUIScrollListBase : MonoBehaviour
{
    public UIListItem ListItem;
}
