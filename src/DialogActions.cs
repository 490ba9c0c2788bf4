/// <summary>
/// Lists five dialog action kinds; none is the zero default value.
/// </summary>
public enum DialogActions
{
    none,
    AddFailurePoints,
    AddSuccessPoints,
    ResetSuccesPoints,
    CheckGetMask,
}
