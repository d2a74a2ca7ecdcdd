/*
 * A table row holding an index, a type name and integer values.
 */
using System.Collections.Generic;

public class CarTypeData
{
    public int _index;
    public string _typename;
    public List<int> _probabilityList;
}
