/// <summary>
/// Lists the mask kinds; None is the zero default value.
/// </summary>
[System.Serializable]
public enum MaskEnum
{
    None,
    Blank,
    Virtue,
    Jester,
    Corporate
}
