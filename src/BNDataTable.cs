using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A config table asset: its rows, looked up by each row's id field.
/// </summary>
public class BNDataTable<T> : ScriptableObject
{
    public List<T> records;

    public T GetRecord(int id)
    {
        FieldInfo idField = typeof(T).GetField("id");
        return records.Find(r => (int)idField.GetValue(r) == id);
    }
}
