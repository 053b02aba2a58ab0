/*
 * Declares a static method that takes a list of friend ID strings and iterates over it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendPicturesManager : MonoBehaviour 
{
    public static void InitializeFriendPictures(List<string> friendsFBIDs)
    {
        foreach(string s in friendsFBIDs)
        {
        }
    }
}
