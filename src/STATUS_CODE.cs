/// <summary>
/// The codes REST_SignUp's code activation hands to its callback (WaitForRequest_AddCalbenixCode_UWR).
/// </summary>
public static class STATUS_CODE
{
    public const int ERROR_0 = 0;              // server error, or an unknown answer
    public const int OKAY_2 = 2;               // the code was activated
    public const int ERROR_CALBENIX_11 = 11;   // the code does not exist
    public const int ERROR_CALBENIX_12 = 12;   // the code is used by someone else
    public const int ERROR_CALBENIX_13 = 13;   // the product is already activated
    public const int ERROR_503 = 503;          // server in maintenance
}
