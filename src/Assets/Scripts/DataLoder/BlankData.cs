/*
 * A table row holding an index and a list of integers.
 */
using System.Collections.Generic;

public class BlankData
{
    public int _index;
    public List<int> _probabilityList;
}
