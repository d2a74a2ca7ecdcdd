/*
 * One text entry, with strings indexed by LANGUAGE's integer value.
 */
using System.Collections.Generic;

public class GameTextData
{
    public int _index;
    public List<string> _LTexts;
}
