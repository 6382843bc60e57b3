/*
 * Plain request bodies: email and password for login, email for a password reset.
 */
using UnityEngine;

using UnityEngine.Networking;
using SimpleJSON;
using ElvoNix;

public class LoginListRequest{
   public string email;
   public string password;
}

public class ResetPasswordRequest{
   public string email;
}
