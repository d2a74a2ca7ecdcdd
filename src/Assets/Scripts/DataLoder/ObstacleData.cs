/*
 * A table row holding an index, a number and integer weights.
 */
using System.Collections.Generic;

public class ObstacleData
{
    public int _index;
    public int _num;
    public List<int> _weightList;
}
