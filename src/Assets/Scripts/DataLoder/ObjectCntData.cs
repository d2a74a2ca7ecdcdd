/*
 * A table row holding an index, a name and objectweight entries.
 */
using System.Collections.Generic;

public class ObjectCntData
{
    public int _index;
    public string _name;
    public List<objectweight> _weightList;
}
