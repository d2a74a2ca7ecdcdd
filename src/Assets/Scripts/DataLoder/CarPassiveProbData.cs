/*
 * A table row holding an index, a name and integer values.
 */
using System.Collections.Generic;

public class CarPassiveProbData
{
    public int _index;
    public string _name;
    public List<int> _probabilityList;
}
