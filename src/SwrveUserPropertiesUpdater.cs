/*
 * Empty MonoBehaviour with no fields or methods; attaching it has no effect.
 */
using Swrve.Messaging;
using UnityEngine;

public class SwrveUserPropertiesUpdater : MonoBehaviour
{
}
