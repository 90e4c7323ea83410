/// <summary>
/// One player action per frame, as InputManager reads it.
/// </summary>
public enum UserInput
{
    None,
    Undo,
    Left,
    Right,
    Up,
    Down
}
