/*
 * Adds an in-place random shuffle to any list, using one generator shared by all calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public static class ListUtils
{
    static System.Random random = new System.Random();

    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            // k can equal n, so an element may keep its place; this gives every ordering an equal
            // chance.
            int k = random.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
