/*
 * A table row holding an index and a list of blockweight entries.
 */
using System.Collections.Generic;

public class BlockData
{
    public int _index;
    public List<blockweight> _weightList;
}
