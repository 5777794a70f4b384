/*
 * Holds localized strings as a two-level map keyed by strings.
 */
using System;
using System.Collections.Generic;

public class DataLocalStrVO
{
    public Dictionary<String, Dictionary<String, String>> root;
}
