/*
 * A table row holding an index and a list of integer weights.
 */
using System.Collections.Generic;

public class ItempropData
{
    public int _index;
    public List<int> _weightList;
}
