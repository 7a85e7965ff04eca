/*
 * Holds three values of any types in mutable properties named _1, _2, _3.
 */
using UnityEngine;

public class Triple<A, B, C>
{
    public A _1 { get; set; }
    public B _2 { get; set; }
    public C _3 { get; set; }

    public Triple(A first, B second, C third)
    {
        _1 = first;
        _2 = second;
        _3 = third;
    }
}
