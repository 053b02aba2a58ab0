/*
 * Wraps the world-map camera horizontally. Each late update, the Left and Right child cameras take
 * its orthographic size, and once it passes ±5000 on x it jumps to the position of one of them.
 * Nothing happens while the region map is open.
 */
using UnityEngine;

public class InfiniteScrollOnWorldMap : MonoBehaviour
{
    protected float m_HalfWorldMapWidth = 0;
    protected Camera m_LeftCamera = null;
    protected Camera m_RightCamera = null;

    private void Start()
    {
        m_HalfWorldMapWidth = 5000f;
        m_LeftCamera = transform.Find("Left Camera").GetComponent<Camera>();
        m_RightCamera = transform.Find("Right Camera").GetComponent<Camera>();
    }

    private void LateUpdate()
    {
        if (UICameraAnimator.Instance.InRegionMap)
            return;

        TransferMainSettingsToSecondaries();

        // For example, at x = 5001 the camera moves to the Left Camera's position, and at x =
        // -5001 it moves to the Right Camera's.
        if (transform.position.x > m_HalfWorldMapWidth)
            transform.position = m_LeftCamera.transform.position;
        else if (transform.position.x < -m_HalfWorldMapWidth)
            transform.position = m_RightCamera.transform.position;

    }

    private void TransferMainSettingsToSecondaries()
    {
        m_LeftCamera.orthographicSize = camera.orthographicSize;
        m_RightCamera.orthographicSize = camera.orthographicSize;
    }
}
