/*
 * ApplyAllItem runs an action on every item of a collection, optionally with the item's index.
 */
using System;
using System.Collections.Generic;

public static class EnumerableExtension
{
    public static void ApplyAllItem<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (T item in items)
        {
            action(item);
        }
    }

    public static void ApplyAllItem<T>(this IEnumerable<T> items, Action<T, int> action)
    {
        int index = 0;
        foreach (T item in items)
        {
            action(item, index++);
        }
    }
}
