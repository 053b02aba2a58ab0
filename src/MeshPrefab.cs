using System;
using UnityEngine;
using Object = UnityEngine.Object;

/* =============================================================================================== */
public abstract class MeshPrefab : MonoBehaviour
{
    /* =============================================================================================== */
    public Texture m_MeshTexture;

    /* =============================================================================================== */
    public abstract void SetTexture(Texture texture);
}
