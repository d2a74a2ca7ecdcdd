/*
 * Plain pairing of a list index with its item's GameObject.
 */
using UnityEngine;

public class CListViewItem 
{
    public int m_Index;
    public GameObject m_GameObject;

}
