/*
 * Gives each scene's build index as a static integer.
 */
using UnityEngine;

public class SceneIndex
{
    public static int BootScene = 0;
    public static int EmptyScene = 1;
    public static int MainScene = 2;
    public static int Battle = 3;
}
