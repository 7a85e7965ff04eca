/*
 * Holds a pair of values of any types in mutable properties.
 */
using UnityEngine;

public class Tuple<A, B>
{
    public A _1 { get; set; }
    public B _2 { get; set; }

    public Tuple(A first, B second)
    {
        _1 = first;
        _2 = second;
    }
}
