using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// For tests that run the game's classes in this process: an empty engine and an empty save folder,
/// with a script's exception failing the test.
/// </summary>
public static class TestEngine
{
    public static string Fresh(string folder = null)
    {
        folder = folder ?? PlayerRun.NewDataFolder();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
        Restart();
        EngineLoop.RethrowExceptions = true;
        return folder;
    }

    /// <summary>A new process reads the save again: forget the singletons' objects and the prefs read.</summary>
    public static void Restart()
    {
        EngineLoop.Reset();
        PlayerPrefs.Reload();
        ResetGameStatics();
    }

    /// <summary>The game's static fields as a new process has them (plain singletons included).</summary>
    static void ResetGameStatics()
    {
        Assembly game = typeof(View).Assembly;
        foreach (Type type in game.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.IsEnum || type.IsInterface) continue;
            ResetType(type);
            if (type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                try { ResetType(typeof(Singleton<>).MakeGenericType(type)); }
                catch (ArgumentException) { }
            }
        }
    }

    static void ResetType(Type type)
    {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        if (type.TypeInitializer == null) return;
        // Invoking a type initializer through reflection does nothing once it has run: call it from IL.
        var rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
        ILGenerator il = rerun.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        rerun.Invoke(null, null);
    }
}
