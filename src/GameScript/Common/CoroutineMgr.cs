/*
 * Runs coroutines on this singleton and groups them by KIND, each group holding a list of
 * CoroutineInfo records in the order they were added. RunCoroutine appends a record, then either
 * stops the older entries (REMOVE) or queues behind them (WAIT). Callers report a finished
 * coroutine through resultCoroutine, which drops its record and starts the next entry if that
 * entry was queued with WAIT. removeCoroutine and GetRemainCountOrRemove stop and discard a whole
 * group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoroutineMgr : MonoSingleton<CoroutineMgr>
{
    public enum KIND
    {
        /// <summary>
        /// Smooth2 has the same value as Smooth, so both names share one list and cancel or queue
        /// against each other.
        /// </summary>
        co_UIDraggablePanel2_Smooth, co_UIDraggablePanel2_Smooth2 = co_UIDraggablePanel2_Smooth,
        co_UIDraggablePanel2_Alpha,

        SIZE
    }

    public enum RUN_KIND
    {
        REMOVE, WAIT,

        SIZE
    }

    Dictionary<KIND, List<CoroutineInfo>> m_Dic = new Dictionary<KIND, List<CoroutineInfo>>();

    /// <summary>
    /// Static counter that gives every record its own Index, which resultCoroutine matches on; it
    /// only grows.
    /// </summary>
    static int m_Index = 0;
 
    public CoroutineInfo RunCoroutine(KIND kind, IEnumerator Coroutine, RUN_KIND runKind = RUN_KIND.REMOVE)
    {
        if(m_Dic.ContainsKey(kind))
        {
            CoroutineInfo info = new CoroutineInfo();
            info.coroutine = Coroutine;
            info.Index = m_Index++;
            info.runKind = runKind;
            info.keyKind = kind;
            m_Dic[kind].Add(info);
        } 
        else
        {
            List<CoroutineInfo> list = new List<CoroutineInfo>();
            CoroutineInfo info = new CoroutineInfo();
            info.coroutine = Coroutine;
            info.Index = m_Index++;
            info.runKind = runKind;
            info.keyKind = kind;
            list.Add(info);
            m_Dic.Add(kind, list);
        }


        switch(runKind)
        {
        // REMOVE stops and drops entries from the front until only the record just added is left,
        // then starts it. For example, with #3 and #4 already listed, adding #5 stops #3 and #4
        // and runs #5.
        case RUN_KIND.REMOVE:
            while(m_Dic[kind].Count > 1)
            {
                CoroutineInfo info = m_Dic[kind][0];
                StopCoroutine(info.coroutine);
                m_Dic[kind].Remove(m_Dic[kind][0]);
                
            }
            CoroutineInfo runInfo = m_Dic[kind][0];
            StartCoroutine(runInfo.coroutine);
            return m_Dic[kind][0];

        // WAIT starts the new coroutine only when it is alone in its group; otherwise its record
        // is returned unstarted and stays queued for resultCoroutine.
        case RUN_KIND.WAIT:
            if(m_Dic[kind].Count <= 1)
            {
                CoroutineInfo info = m_Dic[kind][0];
                StartCoroutine(info.coroutine);
                return m_Dic[kind][0];
            }
            else
            {
                return m_Dic[kind][m_Dic[kind].Count - 1];
            }
        }


        // Reached only for a runKind other than REMOVE or WAIT; the record has still been added to
        // the list, but nothing is started.
        return new CoroutineInfo();
    }

    /// <summary>
    /// A WAIT queue advances only through this call, so it must be made when a coroutine from this
    /// class finishes; after the matching record is removed, the new head is started only if it was
    /// queued with WAIT.
    /// </summary>
    public CoroutineInfo resultCoroutine(CoroutineInfo coroutineInfo)
    {
        KIND key = coroutineInfo.keyKind;
        if(m_Dic.ContainsKey(key))
        {
            for(int i = 0; i < m_Dic[key].Count; i++)
            {
                if(coroutineInfo.Index == m_Dic[key][i].Index)
                {
                    m_Dic[key].RemoveAt(i);
                    break;
                }

            }
            if (m_Dic[key].Count > 0)
            {
                if (m_Dic[key][0].runKind == RUN_KIND.WAIT)
                {
                    StartCoroutine(m_Dic[key][0].coroutine);
                    return m_Dic[key][0];
                }
            }
        }
        return new CoroutineInfo(); 
    }

    public bool removeCoroutine( KIND key)
    {
        if(m_Dic.ContainsKey(key))
        {
            for(int i = 0; i < m_Dic[key].Count; i++)
            {
                StopCoroutine(m_Dic[key][i].coroutine);
            }
            m_Dic[key].Clear();
            m_Dic.Remove(key);
            return true;
        }
        

        return false;

    }

    /// <summary>
    /// The count returned is the one taken before any removal; with isRemove set, the whole group
    /// is stopped and dropped when it holds more than limitCount entries.
    /// </summary>
    public int GetRemainCountOrRemove(KIND key, bool isRemove = false, int limitCount = 0)
    {
        if(m_Dic.ContainsKey(key))
        {
            int temp_count = m_Dic[key].Count;
            
            if(isRemove && temp_count > limitCount)
            {
                removeCoroutine(key);
            }

            return temp_count;
        }
        
        return 0;
    }
}
