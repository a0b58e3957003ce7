namespace Virtual
{
    /// <summary>
    /// Marks a listener of the player's movement.
    /// </summary>
    public interface IPlayerMovementListener
    {
    }
}
