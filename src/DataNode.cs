/*
 * One node of the tree Data builds: its children by path segment, its raw text and its parsed
 * float.
 */
using System.Collections.Generic;

public class DataNode
{
    public Dictionary<string, DataNode> d = new Dictionary<string, DataNode>();
    public string s;
    public float f;
}
