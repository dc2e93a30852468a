/// <summary>
/// Set while a scene load is pending; both player controllers ignore touch input while it is true.
/// </summary>
public static class Flags
{
    // scene loading action on high priority
    public static bool FLAG_SCENE_LOADING = false;
}
