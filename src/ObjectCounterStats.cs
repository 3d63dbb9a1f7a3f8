/*
 * Holder for a total counter plus per-name instance counts, kept both as a dictionary and as a
 * sorted pair list.
 */
using System.Collections.Generic;

public class ObjectCounterStats {
    public int allCounters;
    /// <summary>
    /// With no initializers, both collections stay null until code assigns them.
    /// </summary>
    public Dictionary<string, int> objectInstances;
    public List<KeyValuePair<string, int>> sortedObjectInstances;
}
