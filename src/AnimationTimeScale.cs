/// <summary>
/// Play speeds of animations; a clip of one second lasts 1 / speed seconds.
/// </summary>
public static class AnimationTimeScale
{
    public const float SHOW_UP = 1f;
}
