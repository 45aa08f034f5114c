namespace FifaLibrary11
{
    /// <summary>Where a formation role runs when attacking or defending.</summary>
    public enum EPlayingDirection
    {
        Standing,
        Forward,
        Backward,
        Left,
        Right,
        ForwardLeft,
        ForwardRight,
        BackwardLeft,
        BackwardRight
    }
}
