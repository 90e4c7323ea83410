/// <summary>
/// A tile animation run by AnimationManager; update advances it by deltaTime and returns true once
/// it has finished.
/// </summary>
public interface Animation
{
    bool update(float deltaTime);
}
