namespace FifaLibrary11
{
    /// <summary>What a commentary clip speaks about.</summary>
    public enum ETargetType
    {
        Undefined,
        Player,
        Team,
        Stadium,
        League
    }
}
