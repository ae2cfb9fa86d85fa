/*
 * Starts a social platform login when the scene object starts.
 */
using UnityEngine;
using SYMETRO.Social;

public class SocialSignIn : MonoBehaviour
{
    void Start()
    {
        SocialAccess access = SocialAccess.Instance;
        access.Login();
    }
}
