/*
 * Plain record of one coroutine: its two kinds, an index and the enumerator.
 */
using System.Collections;

public class CoroutineInfo
{
    public CoroutineMgr.KIND keyKind;
    public CoroutineMgr.RUN_KIND runKind;
    public int Index;
    public IEnumerator coroutine;
}
