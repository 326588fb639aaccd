/*
 * Builds the fixed DateTime on first read, caches it in a nullable field and returns that value
 * afterwards; its Kind is Unspecified.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

public class DateTimeRef
{

    private static DateTime? _DateTime19700101 = null;

    public static DateTime DateTime19700101
    {
        get
        {
            if (!_DateTime19700101.HasValue)
                _DateTime19700101 = new DateTime(1970, 1, 1);
            return _DateTime19700101.Value;
        }
    }
}
