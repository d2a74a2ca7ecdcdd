/*
 * A table row holding an index, a number and mapweight entries.
 */
using System.Collections.Generic;

public class BlockProb
{
    public int _index;
    public int _num;
    public List<mapweight> _weightList;
}
