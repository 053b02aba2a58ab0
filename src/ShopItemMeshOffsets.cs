/*
 * A MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class ShopItemMeshOffsets : MonoBehaviour 
{
    void Start () 
    {
    }
    
    void Update () 
    {
    }
}
