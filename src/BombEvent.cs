/// <summary>
/// A data-free event; BombFlash listens for it on Game.GameObject to start its flash.
/// </summary>
public class BombEvent
{
}
