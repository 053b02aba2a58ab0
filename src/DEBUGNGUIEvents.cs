/*
 * Declares empty handlers under NGUI's event message names, such as OnClick, OnDrag and OnKey, so
 * an object with this component receives these messages and ignores them.
 */
using UnityEngine;

public class DEBUGNGUIEvents : MonoBehaviour
{
    void OnHover(bool isOver) { }
    void OnPress(bool isDown) { }
    void OnSelect(GameObject selected) { }

    void OnClick() { }
    void OnDoubleClick() { }
    void OnDragStart() { }
    void OnDrag(Vector2 delta) { }
    void OnDragOver(GameObject draggedObject) { }
    void OnDragOut(GameObject draggedObject) { }
    void OnDragEnd() { }
    void OnInput(string text) { }
    void OnScroll(float delta) { }
    void OnKey(KeyCode key) { }
}
